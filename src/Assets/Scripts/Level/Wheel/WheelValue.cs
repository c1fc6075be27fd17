/*
 * Each enable rolls Position from 0 to Sprites.Length-2, because the integer maximum is exclusive,
 * and shows Sprites[6].
 */
using UnityEngine;
using UnityEngine.UI;

public class WheelValue : MonoBehaviour
{
    public Sprite[] Sprites;
    public int Position;

    // Use this for initialization
    private void OnEnable()
    {
        Position = Random.Range(0, Sprites.Length - 1);

        gameObject.GetComponent<Image>().sprite = Sprites[6];
    }
}
