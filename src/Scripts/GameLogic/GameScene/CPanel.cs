/*
 * Shows and hides a panel by stepping its Animation clips by hand with unscaled time, so they
 * still play when the time scale is zero. Hiding deactivates the object only when the hide clip
 * ends. The static uiAnimation count rises when a clip starts and falls when one finishes.
 */
using UnityEngine;

public class CPanel : MonoBehaviour
{
	public static int uiAnimation = 0;

	private string currentClip = string.Empty;

	public string hide;
	public string show;


	public void SetActive(bool _status)
	{
		// A request matching the current state is ignored unless a hide clip is running, so
		// showing during a hide restarts the show.
		if (gameObject.activeSelf == _status && (currentClip == string.Empty || currentClip != hide))
			return;

		currentClip = string.Empty;

		if (!_status)
		{

			if (hide != string.Empty)
			{
				currentClip = hide;
			}else
			{
				gameObject.SetActive(false);
				return;
			}
		}

		if (_status)
		{
			gameObject.SetActive(true);
			if (show != string.Empty)
			{
				currentClip = show;
			}
			else
			{
				return;
			}
			Update();
		}

		if (currentClip == string.Empty)
			return;

		GetComponent<Animation>().Play(currentClip);
		GetComponent<Animation>()[currentClip].time = 0;
		uiAnimation++;
	}

	// Update is called once per frame
	void Update()
	{
		if (currentClip == string.Empty)
			return;

		// Each step is capped at Time.maximumDeltaTime, so one long frame cannot jump far ahead in
		// the clip.
		GetComponent<Animation>()[currentClip].time += Mathf.Min(Time.unscaledDeltaTime, Time.maximumDeltaTime);
		GetComponent<Animation>()[currentClip].enabled = true;
		GetComponent<Animation>().Sample();
		GetComponent<Animation>()[currentClip].enabled = false;
		// When animation Ended.
		if (GetComponent<Animation>()[currentClip].time >= GetComponent<Animation>()[currentClip].length)
		{
			if (currentClip == hide)
			{
				gameObject.SetActive(false);
			}

			currentClip = string.Empty;
			uiAnimation--;
		}
	}
}
