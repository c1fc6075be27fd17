using UnityEngine;

public class EmailForm : MonoBehaviour
{	
	string appStoreLink = "https://play.google.com/store/apps/details?id=com.example.minesweeper";

	public void SendEmail()
	{
		#if UNITY_IOS || UNITY_ANDROID
		Application.OpenURL ("mailto:support@mail.example?subject=Feedback%20-%20MINESWEEPER%20UNIVERSE&body=" + System.Uri.EscapeDataString (System.Uri.UnescapeDataString (MyLanguage.EmailForm())));
		#endif
	}

	public void RateUs()
	{
		#if UNITY_IOS
		#elif UNITY_ANDROID
		Application.OpenURL ("market://details?id=com.example.minesweeper");
		#endif

	}

	public void FacebookPost()
	{
	}

	public void FacebookShare()
	{
		#if UNITY_IOS || UNITY_ANDROID
		Application.OpenURL ("https://business.facebook.com/ExampleStudio/");
		#endif
	}
}
