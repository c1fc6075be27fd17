/*
 * Tilts the pointer every frame based on the wheel's rotation.z quaternion component. The value
 * sin((z+0.07)·24) is clamped to 0.3–1, shifted to 0–0.7 and scaled by -π/6, then passed as
 * degrees to Quaternion.Euler, so the angle stays between 0 and about -0.37.
 */
using UnityEngine;

public class WheelStopper : MonoBehaviour
{
    public Transform WheelTransform;
    private int MAX_NUMBERS = 24;
    private Transform pointer;

    // Use this for initialization
    private void Awake()
    {
        pointer = gameObject.GetComponent<Transform>();
    }

    // Update is called once per frame
    private void Update()
    {
        pointer.rotation =
            Quaternion.Euler(0.0f, 0.0f,
                -Mathf.PI / 6 *
                (constrain(
                     Mathf.Sin((WheelTransform.rotation.z + 7.0f / 100) * MAX_NUMBERS),
                     3.0f / 10, 1.0f / 1) - 3.0f / 10));
    }

    public static float constrain(float value, float lowerLimit, float upperLimit)
    {
        if (value < lowerLimit)
            return lowerLimit;
        if (value > upperLimit)
            return upperLimit;

        return value;
    }
}
