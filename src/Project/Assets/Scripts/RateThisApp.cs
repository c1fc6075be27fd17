/*
 * Shows a native rate-this-app dialog on Android or iPhone and records in PlayerPrefs, under
 * "Rated", when the player chose to rate. Once that flag is set, RateApp returns without showing
 * anything. Every other answer, such as remind, no or close, leaves the flag at 0, so the dialog
 * can appear on a later call.
 */
using UnityEngine;

public class RateThisApp : CustomUnitySingletonPersistent<RateThisApp>
{
    #region Fields
    public string RateTitle = "Please Rate our App";
    public string RateText  = "If you have enjoyed the story so far please rate this app.";
    /// <summary>
    /// Store link the Android dialog opens; the iPhone dialog is created without a link.
    /// </summary>
    public string RateUrlAndroid = "market://details?id=com.examplestudio.sampleapp";

    #endregion

	#region Methods 	
    public void RateApp()
    {
        if (PlayerPrefs.GetInt("Rated", 0) != 0)
        {
            return;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidRateUsPopUp popUp = AndroidRateUsPopUp.Create(RateTitle, RateText, RateUrlAndroid);

            popUp.ActionComplete += (result) =>
            {
                switch (result)
                {
                    case AndroidDialogResult.CLOSED:
                        break;

                    case AndroidDialogResult.DECLINED:
                        break;

                    case AndroidDialogResult.NO:
                        break;

                    case AndroidDialogResult.RATED:
                        PlayerPrefs.SetInt("Rated", 1);
                        break;

                    case AndroidDialogResult.REMIND:
                        break;

                    case AndroidDialogResult.YES:
                        break;

                    default:
                        break;
                }

            };
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
			// The iPhone dialog takes no URL, and its handler has no CLOSED case, unlike the
			// Android one; only RATED stores the flag.
			IOSRateUsPopUp popUp = IOSRateUsPopUp.Create(RateTitle, RateText);
 
			popUp.OnComplete += (result) =>
			                        {
				switch (result)
				{

				case IOSDialogResult.DECLINED:
					break;
					
				case IOSDialogResult.NO:
					break;
					
				case IOSDialogResult.RATED:
					PlayerPrefs.SetInt("Rated", 1);
					break;

				case IOSDialogResult.REMIND:
					break;
					
				case IOSDialogResult.YES:
					break;

				default:
					break;
				}
				
				
				
			};
		}

    }   
    #endregion
}
