/*
 * Holds an Inspector-assigned sprite array and contains no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelSign : MonoBehaviour
{
    public Sprite[] Sprites;
}
