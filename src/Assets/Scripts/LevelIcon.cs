/*
 * Holds an inspector-assigned array of level icon sprites and has no behaviour of its own.
 */
using UnityEngine;

public class LevelIcon : MonoBehaviour
{
    public Sprite[] LevelIcons;


}
