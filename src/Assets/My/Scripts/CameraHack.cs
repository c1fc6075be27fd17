/*
 * Moves the near clip plane of the object named CameraUI forward by 0.01 on every enable, so
 * repeated enables add up.
 */
using UnityEngine;

public class CameraHack : MonoBehaviour
{

    void OnEnable()
    {
        GameObject cam = GameObject.Find("CameraUI");
        cam.GetComponent<Camera>().nearClipPlane = cam.GetComponent<Camera>().nearClipPlane+0.01f;
    }

    void Update()
    {

    }
}
