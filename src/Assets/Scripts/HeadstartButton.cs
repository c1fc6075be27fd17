/*
 * Each time the headstart button is enabled, shows exactly one of three cost icons: the free icon
 * until the free use is spent, then the video icon when a rewarded ad can be shown, otherwise the
 * coins icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeadstartButton : MonoBehaviour
{
    public GameObject IconFirstTime;
    public GameObject IconVideo;
    public GameObject IconCoins;
    
    void OnEnable()
    {
        if (!PersistenceManager.Instance.GameData.HeadStartFreeUsed)
        {
            IconFirstTime.SetActive(true);
            IconVideo.SetActive(false);
            IconCoins.SetActive(false);
        }
        else if (MyApptrAdds.Instance.CanShowRVA())
        {
            IconFirstTime.SetActive(false);
            IconVideo.SetActive(true);
            IconCoins.SetActive(false);
        }
        else
        {
            IconFirstTime.SetActive(false);
            IconVideo.SetActive(false);
            IconCoins.SetActive(true);
        }


    }

    void OnDisable()
    {

    }

}
