/*
 * Shows the name image for the world chosen through WorldSwitcher. A ChangeWorld event stores the
 * index and plays WorldTextAnim, and ChangeImage then leaves only the image at that index visible.
 * Enabling resets the display to image 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldName : MonoBehaviour {

	public GameObject[] TextImageArray;
	int Position;
	public Image CurrentImage;
	
	Animator MyAnimator;



	void Awake(){

		MyAnimator = gameObject.GetComponent<Animator>();
	}

	void OnEnable()
	{
		WorldSwitcher.ChangeWorld += PlayAnimation;
		TurnOffSprites ();
		TextImageArray [0].SetActive (true);

	}

	void OnDisable()
	{
		WorldSwitcher.ChangeWorld-= PlayAnimation;

	}
	void PlayAnimation(int world)
	{
		Position = world;
		MyAnimator.Play ("WorldTextAnim");
	}

	public void TurnOffSprites()
	{
		foreach (GameObject g in TextImageArray) {
			g.SetActive(false);
		}
	}
	public void ChangeImage()
	{
		TurnOffSprites();
		// Position must be a valid index into TextImageArray, since it comes straight from the
		// ChangeWorld argument.
		TextImageArray [Position].SetActive (true);
	}


}
