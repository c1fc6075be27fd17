/*
 * Exposes a no-argument method that plays a random clip from the ClickButton group, so it can be
 * bound to a UI button event.
 */
using UnityEngine;

public class ButtonObject : MonoBehaviour {

	public void OnClickSound()
	{
		AudioAssistant.Main.Shot("ClickButton", false);
	}
}
