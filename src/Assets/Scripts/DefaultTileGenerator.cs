/*
 * An empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class DefaultTileGenerator : MonoBehaviour
{
    private void Start () {
    }

    private void Update () {
    }
}
