/*
 * Fills the wheel's video-offer labels with localized text each time it is enabled, using the
 * double wording when Main.WheelBonus is set and the remove wording otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleVideo : MonoBehaviour
{
    public Text Double;
    public Text WatchVideo;

    // Use this for initialization
    private void OnEnable()
    {
        if (CustomUnitySingleton<Main>.Instance.WheelBonus)
            Double.text = MyLanguage.WheelDouble();
        else
            Double.text = MyLanguage.WheelRemove();

        WatchVideo.text = MyLanguage.WheelWatchVideo(); 
    }
}
