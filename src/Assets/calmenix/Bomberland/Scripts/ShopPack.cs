/*
 * Sells bundles that raise several power-up counters at once for one coin price. Each BuyPack
 * method checks the balance and switches the shop to page 0 when it is too low. Otherwise it
 * deducts the price through Purchase, adds the bundle size to every counter in the pack, refreshes
 * Main's power-up display and records two analytics events. Purchase here only lowers Main's
 * balance and refreshes the coin display. Awake forwards to the virtual CustomAwake so subclasses
 * can add setup.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class ShopPack : MonoBehaviour
{
    public delegate void ShopPackDelegate(PackDetails[] packDetails);

    /// <summary>
    /// Static event whose handlers receive an array of PackDetails id and count pairs.
    /// </summary>
    public static event ShopPackDelegate OnPackBuy;

    /// <summary>
    /// Pack prices undercut buying the parts separately: one each of square, horizontal and
    /// vertical costs 14 instead of 3 × 5 = 15.
    /// </summary>
    private const int DETONATOR_PRICE_1 = 14;
    private const int DETONATOR_PRICE_3 = 37;
    private const int DETONATOR_PRICE_9 = 105;

    /// <summary>
    /// One radar plus one shield costs 9 instead of 4 + 6 = 10.
    /// </summary>
    private const int EXPLORER_PRICE_1 = 9;
    private const int EXPLORER_PRICE_3 = 24;
    private const int EXPLORER_PRICE_9 = 69;

    /// <summary>
    /// One of all five power-ups costs 23 instead of 5 + 5 + 5 + 4 + 6 = 25.
    /// </summary>
    private const int FULL_PRICE_1 = 23;
    private const int FULL_PRICE_3 = 62;
    private const int FULL_PRICE_9 = 175;


    private readonly System.Collections.Generic.Dictionary<string, int> packs =
        new System.Collections.Generic.Dictionary<string, int>();

    protected Button BuyButton;
    private GameObject Shop;
    private Text _count;
    private Text _cost;

    /// <summary>
    /// Awake is public and not virtual; derived classes hook in through CustomAwake.
    /// </summary>
    public void Awake()
    {
        CustomAwake();
    }

    // Use this for initialization
    private void Start()
    {
        // Found by name, so the shop panel must be active when this pack starts; GoCoinsPage uses
        // it.
        Shop = GameObject.Find("Shop Panel");
    }

    protected virtual void CustomAwake()
    {
    }

    /// <summary>
    /// Empty by default; subclasses can override it.
    /// </summary>
    protected virtual void HandleSuccessfulBuy()
    {
    }

    private static bool CheckPrice(int cost)
    {
        // An exact balance is enough: with 14 coins the single Detonator pack leaves 0.
        return cost <= CustomUnitySingleton<Main>.Instance.TotalCoins;
    }

    /// <summary>
    /// Lowers only Main's balance, then plays the buy sound and refreshes the coin display.
    /// </summary>
    private static void Purchase(int cost)
    {
        CustomUnitySingleton<Main>.Instance.TotalCoins -= cost;
        AudioAssistant.Main.Shot("ClickBuyButton");
        CustomUnitySingleton<Main>.Instance.UpdateCoins();
    }

    private void GoCoinsPage()
    {
        Shop.GetComponentInChildren<ShopPageManager>().SetPage(0);
    }

    /// <summary>
    /// Same event shape as in ShopElement: the name is "Purchase_" plus the current level, and the
    /// parameters are the pack name and bundle size.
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
    /// Adds count to each of the Square, Horizontal and Vertical counters. Counts other than 1, 3
    /// and 9 change nothing, but the display refresh and both analytics events still run.
    /// </summary>
    public void BuyPackDetonator(int count)
    {
        switch (count)
        {
            case 1:
                // With too few coins the shop shows page 0, and the method leaves before any
                // deduction or logging.
                if (!CheckPrice(DETONATOR_PRICE_1))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(DETONATOR_PRICE_1);
                CustomUnitySingleton<Main>.Instance.SquareCount += 1;
                CustomUnitySingleton<Main>.Instance.HorizontalCount += 1;
                CustomUnitySingleton<Main>.Instance.VerticalCount += 1;
                break;
            case 3:
                if (!CheckPrice(DETONATOR_PRICE_3))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(DETONATOR_PRICE_3);
                CustomUnitySingleton<Main>.Instance.SquareCount += 3;
                CustomUnitySingleton<Main>.Instance.HorizontalCount += 3;
                CustomUnitySingleton<Main>.Instance.VerticalCount += 3;
                break;
            case 9:
                if (!CheckPrice(DETONATOR_PRICE_9))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(DETONATOR_PRICE_9);
                CustomUnitySingleton<Main>.Instance.SquareCount += 9;
                CustomUnitySingleton<Main>.Instance.HorizontalCount += 9;
                CustomUnitySingleton<Main>.Instance.VerticalCount += 9;
                break;
        }
        CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
        AnalyticsBuy("Detonator", count);
        CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("Purchase", "Pack", "Detonator", count);
    }

    /// <summary>
    /// Adds count to both RadarCount and ShieldCount, e.g. 3 radars and 3 shields for 24 coins.
    /// </summary>
    public void BuyPackExplorer(int count)
    {
        switch (count)
        {
            case 1:
                if (!CheckPrice(EXPLORER_PRICE_1))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(EXPLORER_PRICE_1);
                CustomUnitySingleton<Main>.Instance.RadarCount += 1;
                CustomUnitySingleton<Main>.Instance.ShieldCount += 1;
                break;
            case 3:
                if (!CheckPrice(EXPLORER_PRICE_3))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(EXPLORER_PRICE_3);
                CustomUnitySingleton<Main>.Instance.RadarCount += 3;
                CustomUnitySingleton<Main>.Instance.ShieldCount += 3;
                break;
            case 9:
                if (!CheckPrice(EXPLORER_PRICE_9))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(EXPLORER_PRICE_9);
                CustomUnitySingleton<Main>.Instance.RadarCount += 9;
                CustomUnitySingleton<Main>.Instance.ShieldCount += 9;
                break;
        }
        CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
        AnalyticsBuy("Explorer", count);
        CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("Purchase", "Pack", "Explorer", count);
    }

    /// <summary>
    /// Adds count to all five counters; nine of each cost 175 coins.
    /// </summary>
    public void BuyPackFull(int count)
    {
        switch (count)
        {
            case 1:
                if (!CheckPrice(FULL_PRICE_1))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(FULL_PRICE_1);
                CustomUnitySingleton<Main>.Instance.HorizontalCount += 1;
                CustomUnitySingleton<Main>.Instance.VerticalCount += 1;
                CustomUnitySingleton<Main>.Instance.SquareCount += 1;
                CustomUnitySingleton<Main>.Instance.RadarCount += 1;
                CustomUnitySingleton<Main>.Instance.ShieldCount += 1;
                break;
            case 3:
                if (!CheckPrice(FULL_PRICE_3))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(FULL_PRICE_3);
                CustomUnitySingleton<Main>.Instance.HorizontalCount += 3;
                CustomUnitySingleton<Main>.Instance.VerticalCount += 3;
                CustomUnitySingleton<Main>.Instance.SquareCount += 3;
                CustomUnitySingleton<Main>.Instance.RadarCount += 3;
                CustomUnitySingleton<Main>.Instance.ShieldCount += 3;
                break;
            case 9:
                if (!CheckPrice(FULL_PRICE_9))
                {
                    GoCoinsPage();
                    return;
                }
                Purchase(FULL_PRICE_9);
                CustomUnitySingleton<Main>.Instance.HorizontalCount += 9;
                CustomUnitySingleton<Main>.Instance.VerticalCount += 9;
                CustomUnitySingleton<Main>.Instance.SquareCount += 9;
                CustomUnitySingleton<Main>.Instance.RadarCount += 9;
                CustomUnitySingleton<Main>.Instance.ShieldCount += 9;
                break;
        }
        CustomUnitySingleton<Main>.Instance.UpdatePowerupAmmount();
        AnalyticsBuy("Full Pack", count);
        CustomUnitySingletonPersistent<MyAnalytics>.Instance.TrackCustomEvent("Purchase", "Pack", "Full Pack", count);
    }

    /// <summary>
    /// Parses the cost label as an integer; int.Parse throws FormatException if the text is not a
    /// plain number.
    /// </summary>
    private void HandleButtonClick()
    {
        var amount = int.Parse(_cost.text);
    }
}

#region DataStructures

/// <summary>
/// Serializable pair of an id and a count, the element type passed to OnPackBuy handlers.
/// </summary>
[System.Serializable]
public class PackDetails
{
    public string Id;
    public int Count;
}

#endregion
