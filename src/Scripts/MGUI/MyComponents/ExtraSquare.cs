/*
 * Shows the sprite for a one-based world number, so world 1 uses index 0, and clears the sprite
 * when the object is disabled.
 */
using UnityEngine;

public class ExtraSquare : MonoBehaviour
{
	public Sprite [] ExtraSprites;

	public void Switch(int world)
	{
		GetComponent <SpriteRenderer> ().sprite = ExtraSprites [world - 1];
	}

	void OnDisable()
	{
		GetComponent <SpriteRenderer> ().sprite = null;
	}
}
