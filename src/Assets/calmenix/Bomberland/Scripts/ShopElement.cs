/*
 * Sells single power-ups for coins from a shop entry, grants coins for a rewarded video, and
 * animates an expandable pack panel. Each Buy method checks the balance against a fixed price and
 * jumps to shop page 0 when the player is short. Otherwise it deducts the coins through Purchase,
 * raises the matching counter on Main, refreshes Main's power-up display and logs two analytics
 * events. Purchase writes the new balance both to Main and to the persisted player progress.
 * TogglePack flips an open flag that HandleAnimation and OnDisable read, and the pack is hidden
 * once a close animation has run or the entry is disabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;

public class ShopElement : MonoBehaviour
{
    public delegate void ShopElementDelegate(GameObject go, bool value);

    /// <summary>
    /// Raised by TogglePack with this entry's GameObject and whether its pack is now open; the
    /// event is static, so every listener hears every entry.
    /// </summary>
    public static event ShopElementDelegate OnToggle;

    /// <summary>
    /// Coin prices per bundle size, with larger bundles discounted: three shields cost 16 instead
    /// of 3 × 6 = 18, and nine cost 45 instead of 54.
    /// </summary>
    private const int PRICE_SHIELD_1 = 6;
    private const int PRICE_SHIELD_3 = 16;
    private const int PRICE_SHIELD_9 = 45;

    /// <summary>
    /// Radar bundles cost 4 for one, 11 for three and 32 for nine.
    /// </summary>
    private const int PRICE_RADAR_1 = 4;
    private const int PRICE_RADAR_3 = 11;
    private const int PRICE_RADAR_9 = 32;

    /// <summary>
    /// The vertical, horizontal and square power-ups share one price scale: 5 for one, 13 for three
    /// and 30 for nine.
    /// </summary>
    private const int PRICE_VERTICAL_1 = 5;
    private const int PRICE_VERTICAL_3 = 13;
    private const int PRICE_VERTICAL_9 = 30;
    private const int PRICE_HORIZONTAL_1 = 5;
    private const int PRICE_HORIZONTAL_3 = 13;
    private const int PRICE_HORIZONTAL_9 = 30;
    private const int PRICE_SQUARE_1 = 5;
    private const int PRICE_SQUARE_3 = 13;
    private const int PRICE_SQUARE_9 = 30;

    /// <summary>
    /// Selects the "Open Small"/"Close Small" animation states instead of "Open"/"Close".
    /// </summary>
    public bool SmallPack;

    public GameObject ElementPack;
    private Animator _packAnimator;
    /// <summary>
    /// True while the pack counts as open; TogglePack flips it and HandleAnimation reads it to
    /// decide whether to hide the pack.
    /// </summary>
    private bool _toggled;
    /// <summary>
    /// Looked up by name in Start; GoCoinsPage depends on it.
    /// </summary>
    private GameObject Shop;


    /// <summary>
    /// Cleared after a rewarded video is granted and set again by EnableVideo 300 seconds later.
    /// </summary>
    private bool canWatchVideo = true;

    // Awake is called when the script instance is being loaded.
    private void Awake()
    {
        // The animator is fetched only when a pack is assigned, and TogglePack and HandleAnimation
        // use it without a check, so an entry that toggles must have ElementPack set.
        if (ElementPack)
            _packAnimator = ElementPack.GetComponent<Animator>();
    }

    // Use this for initialization
    private void Start()
    {
        // GameObject.Find only returns active objects, so the shop panel must be active when this
        // entry starts.
        Shop = GameObject.Find("Shop Panel");
    }

    private void OnEnable()
    {
        // The entry named "Video" hides itself when no rewarded video can be shown and no cooldown
        // is running.
        if (name == "Video")
            if (!CustomUnitySingleton<MyApptrAdds>.Instance.CanShowRVA() && canWatchVideo)
                gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // Disabling resets the pack to hidden and closed, so the next TogglePack opens it.
        if (ElementPack)
            ElementPack.SetActive(false);
        _toggled = false;
    }

    /// <summary>
    /// Shows the platform's rewarded ad, credits 2 coins and starts a 300 second cooldown; nothing
    /// happens during the cooldown or when no ad is available.
    /// </summary>
    public void WatchVide()
    {
        if (CustomUnitySingleton<MyApptrAdds>.Instance.CanShowRVA() && canWatchVideo)
        {
            // The ad placement id is chosen per platform; on any other platform no ad is shown,
            // but the reward and cooldown still apply.
            if(Application.platform ==RuntimePlatform.Android)
                CustomUnitySingleton<MyApptrAdds>.Instance.ShowInstertitial("MSU_RVA_a");
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                CustomUnitySingleton<MyApptrAdds>.Instance.ShowInstertitial("MSU_RVA_i");

            // Purchase subtracts its argument, so a cost of -2 adds 2 coins: a balance of 10
            // becomes 12.
            Purchase(-2);
            canWatchVideo = false;

            // Invoke calls EnableVideo by name after 300 seconds, which ends the cooldown and
            // reactivates the entry.
            Invoke("EnableVideo",300f);
        }
    }

    private void EnableVideo()
    {
        canWatchVideo = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The pack is activated before every animation, including a close, so the close clip can play;
    /// hiding happens later in HandleAnimation.
    /// </summary>
    public void TogglePack()
    {
        _toggled = !_toggled;
        ElementPack.SetActive(true);

        if (SmallPack)
            _packAnimator.Play(_toggled ? "Open Small" : "Close Small");
        else
            _packAnimator.Play(_toggled ? "Open" : "Close");

        if (OnToggle != null)
            OnToggle(gameObject, _toggled);


        // Stopping first keeps at most one hide pending; both calls use the string form, which
        // StopCoroutine needs in order to match.
        StopCoroutine("HandleAnimation");
        StartCoroutine("HandleAnimation");
    }

    private IEnumerator HandleAnimation()
    {
        // Waits for the length of the animator's current state on layer 0; if the pack was
        // reopened meanwhile, _toggled is true and the pack stays visible.
        yield return new WaitForSeconds(_packAnimator.GetCurrentAnimatorStateInfo(0).length);
        if (!_toggled)
            ElementPack.SetActive(false);
    }

    private static bool CheckPrice(int cost)
    {
        // A balance equal to the cost passes: with 6 coins one shield can be bought, leaving 0.
        return cost <= CustomUnitySingleton<Main>.Instance.TotalCoins;
    }

    /// <summary>
    /// Starts a store purchase for the product at index in MyBilling's product list, but only when
    /// Main allows buying.
    /// </summary>
    public void PurchaseCoins(int index)
    {
        if (!CustomUnitySingleton<Main>.Instance._canBuy)
            return;

        CustomUnitySingletonPersistent<MyBilling>.Instance.PurchaseAndConsume(CustomUnitySingletonPersistent<MyBilling>.Instance.Products[index].ProductId);
        CustomUnitySingleton<Main>.Instance._canBuy = true;
    }

    public void Purchase(int cost)
    {
        // The balance is kept in two places and both are updated together; then the coin display
        // is refreshed and the buy sound played.
        CustomUnitySingleton<Main>.Instance.TotalCoins -= cost;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.TotalCoins =
            CustomUnitySingleton<Main>.Instance.TotalCoins;
        CustomUnitySingleton<Main>.Instance.UpdateCoins();
        AudioAssistant.Main.Shot("ClickBuyButton");
    }

    private void GoCoinsPage()
    {
        Shop.GetComponentInChildren<ShopPageManager>().SetPage(0);
    }

    /// <summary>
    /// Sends a Unity Analytics custom event whose name includes the current level, e.g.
    /// "Purchase_5" on level 5, with the power-up name and bundle size as parameters.
    /// </summary>
    private void AnalyticsBuy(string Powerup, int Count)
    {
        const string key = "Purchase_";
        var eventName = key + CustomUnitySingleton<Main>.Instance.CurrentLevel;

        var parameters =
            new System.Collections.Generic.Dictionary
                <string, object> { { "Powerup", Powerup }, { "Powerup Count", Count } };

        Analytics.CustomEvent(eventName, parameters);
    }

    /// <summary>
    /// Only counts of 1, 3 and 9 have prices. Any other count matches no case, so no coins or
    /// shields change, but the analytics events and the display refresh still run.
    /// </summary>
    public void BuyShield(int count)
    {
        switch (count)
        {
            case 1:
                // When the player has too few coins, the shop switches to page 0 and the method
                // returns before anything is deducted or logged.
                if (!CheckPrice(PRICE_SHIELD_1))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(PRICE_SHIELD_1);
                CustomUnitySingleton<Main>.Instance.ShieldCount += 1;
                break;
            case 3:
                if (!CheckPrice(PRICE_SHIELD_3))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(PRICE_SHIELD_3);
                CustomUnitySingleton<Main>.Instance.ShieldCount += 3;
                break;
            case 9:
                if (!CheckPrice(PRICE_SHIELD_9))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(PRICE_SHIELD_9);
                CustomUnitySingleton<Main>.Instance.ShieldCount += 9;
                break;
        }
        // Both analytics calls run only when a case completed or no case matched, never after the
        // early return.
        AnalyticsBuy("Shield", count);
        CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("Purchase","Powerup","Shield",count);
        CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
    }

    /// <summary>
    /// Same flow as BuyShield with radar prices and RadarCount; here the power-up display is
    /// refreshed before the analytics events.
    /// </summary>
    public void BuyRadar(int count)
        {
            switch (count)
            {
                case 1:
                if (!CheckPrice(PRICE_RADAR_1))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_RADAR_1);
                    CustomUnitySingleton<Main>.Instance.RadarCount += 1;
                    break;
                case 3:
                if (!CheckPrice(PRICE_RADAR_3))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_RADAR_3);
                    CustomUnitySingleton<Main>.Instance.RadarCount += 3;
                    break;
                case 9:
                if (!CheckPrice(PRICE_RADAR_9))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_RADAR_9);
                    CustomUnitySingleton<Main>.Instance.RadarCount += 9;
                    break;
            }
            CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
            AnalyticsBuy("Radar", count);
        CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("Purchase", "Powerup", "Radar", count);
    }

        /// <summary>
        /// Same flow for SquareCount at the shared prices of 5, 13 and 30.
        /// </summary>
        public void BuySquare(int count)
        {
            switch (count)
            {
                case 1:
                if (!CheckPrice(PRICE_SQUARE_1))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_SQUARE_1);
                    CustomUnitySingleton<Main>.Instance.SquareCount += 1;
                    break;
                case 3:
                if (!CheckPrice(PRICE_SQUARE_3))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_SQUARE_3);
                    CustomUnitySingleton<Main>.Instance.SquareCount += 3;
                    break;
                case 9:
                if (!CheckPrice(PRICE_SQUARE_9))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_SQUARE_9);
                    CustomUnitySingleton<Main>.Instance.SquareCount += 9;
                    break;
            }
            CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
            AnalyticsBuy("Square", count);
        CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("Purchase", "Powerup", "Square", count);
    }

        /// <summary>
        /// Same flow for VerticalCount.
        /// </summary>
        public void BuyVertical(int count)
        {
            switch (count)
            {
                case 1:
                if (!CheckPrice(PRICE_VERTICAL_1))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_VERTICAL_1);
                    CustomUnitySingleton<Main>.Instance.VerticalCount += 1;
                    break;
                case 3:
                if (!CheckPrice(PRICE_VERTICAL_3))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_VERTICAL_3);
                    CustomUnitySingleton<Main>.Instance.VerticalCount += 3;
                    break;
                case 9:
                if (!CheckPrice(PRICE_VERTICAL_9))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_VERTICAL_9);
                    CustomUnitySingleton<Main>.Instance.VerticalCount += 9;
                    break;
            }
            CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
            AnalyticsBuy("Vertical", count);
        CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("Purchase", "Powerup", "Vertical", count);
    }

        /// <summary>
        /// Same flow for HorizontalCount.
        /// </summary>
        public void BuyHorizontal(int count)
        {
            switch (count)
            {
                case 1:
                if (!CheckPrice(PRICE_HORIZONTAL_1))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_HORIZONTAL_1);
                    CustomUnitySingleton<Main>.Instance.HorizontalCount += 1;
                    break;
                case 3:
                if (!CheckPrice(PRICE_HORIZONTAL_3))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_HORIZONTAL_3);
                    CustomUnitySingleton<Main>.Instance.HorizontalCount += 3;
                    break;
                case 9:
                if (!CheckPrice(PRICE_HORIZONTAL_9))
                {
                    GoCoinsPage();
                    return;
                }
                    Purchase(PRICE_HORIZONTAL_9);
                    CustomUnitySingleton<Main>.Instance.HorizontalCount += 9;
                    break;
            }
            CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
            AnalyticsBuy("Horizontal", count);
        CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("Purchase", "Powerup", "Horizontal", count);
    }
}
