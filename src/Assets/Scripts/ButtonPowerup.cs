/*
 * Drives one powerup button whose kind is chosen by its GameObject name, "Button (1)" to "Button
 * (5)". InitCount copies the matching count from Main.Instance into TotalCount and the label.
 * Activate spends one, then sets Main's matching flag or starts the shield, and marks a powerup as
 * pending; Cancel, or a second press, restores the idle look and refunds the count. When nothing
 * is left, a press raises NoCoins or NoPowerups instead. Main.Instance holds the real counts, so
 * each change there is followed by InitCount to re-read them.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ButtonPowerup : MonoBehaviour
{
    public delegate void PowerupEvents();

    /// <summary>
    /// Raised from Activate when the count is zero and TotalCoins is below 4; it is invoked
    /// directly, so a handler must be subscribed by then.
    /// </summary>
    public static event PowerupEvents NoCoins;

    /// <summary>
    /// Raised from Activate when the count is zero but TotalCoins is 4 or more.
    /// </summary>
    public static event PowerupEvents NoPowerups;

    public UIManager Manager;

    public Sprite DefaultImage;
    public Sprite ActivatedImage;
    public Sprite ActivatedBorder;
    public Sprite PowerupIcon;
    /// <summary>
    /// True between a successful Activate and Deactivate; it lets CheckCount pass with zero left,
    /// so a second press can cancel.
    /// </summary>
    private bool _active;
    private bool _justUsed;

    public GameObject Icon;
    public GameObject Border;
    public GameObject Background;
    public GameObject CountGo;
    private GameObject _countOn;
    private GameObject _countOff;
    private Text _countText;
    /// <summary>
    /// Local copy of the Main.Instance count for this button's kind; InitCount overwrites it, so it
    /// is only current right after that call.
    /// </summary>
    private int TotalCount;

    public Button Button;

    private void Awake()
    {
        // Assumes CountGo's first three children are, in order, the idle-look count, the
        // active-look count and the Text label.
        _countOff = CountGo.transform.GetChild(0).gameObject;
        _countOn = CountGo.transform.GetChild(1).gameObject;
        _countText = CountGo.transform.GetChild(2).GetComponent<Text>();
        _countOn.SetActive(false);
        _countOff.SetActive(true);

        Button = gameObject.GetComponent<Button>();
    }

    void Start()
    {
        // Starts in the idle look: the border has no sprite and is fully transparent until
        // Activate sets one.
        Icon.GetComponent<Image>().sprite = PowerupIcon;
        Background.GetComponent<Image>().sprite = DefaultImage;
        Border.GetComponent<Image>().sprite = null;
        Border.GetComponent<Image>().color = new Color(0, 0, 0, 0);
    }

    private void OnEnable()
    {
        InitCount();
    }

    public void InitCount()
    {
        // The GameObject name picks the counter; any other name leaves TotalCount unchanged and
        // only refreshes the label.
        switch (gameObject.name)
        {
            case "Button (1)":
                TotalCount = Main.Instance.ShieldCount;
                break;
            case "Button (2)":
                TotalCount = Main.Instance.RadarCount;
                break;
            case "Button (3)":
                TotalCount = Main.Instance.VerticalCount;
                break;
            case "Button (4)":
                TotalCount = Main.Instance.HorizontalCount;
                break;
            case "Button (5)":
                TotalCount = Main.Instance.SquareCount;
                break;
            default:
                break;
        }

        UpdateCount();
    }

    private bool CheckCount()
    {
        // While active, the press is let through so Activate can route it to Cancel.
        if (_active)
            return true;
        return TotalCount > 0;
    }

    private void DecreaseCount()
    {
        // InitCount below replaces this decrement by re-reading the counter already decremented in
        // Main.Instance; for an unknown name this decrement is the only change.
        TotalCount--;

        switch (gameObject.name)
        {
            case "Button (1)":
                Main.Instance.ShieldCount--;
                // The shield has no flag here and is started at once through ActivateShield; the
                // other four only set a flag in Main.
                Main.Instance.ActivateShield();
                break;
            case "Button (2)":
                Main.Instance.RadarCount--;
                Main.Instance.Radar = true;
                break;
            case "Button (3)":
                Main.Instance.VerticalCount--;
                Main.Instance.Vertical = true;
                break;
            case "Button (4)":
                Main.Instance.HorizontalCount--;
                Main.Instance.Horizontal = true;
                break;
            case "Button (5)":
                Main.Instance.SquareCount--;
                Main.Instance.Square = true;
                break;
            default:
                break;
        }
        InitCount();
    }

    private void IncreaseCount()
    {
        TotalCount++;

        // There is no case for "Button (1)", so a shield refund only bumps TotalCount, which
        // InitCount then replaces with the unchanged ShieldCount.
        switch (gameObject.name)
        {
            case "Button (2)":
                Main.Instance.RadarCount++;
                Main.Instance.Radar = false;
                break;
            case "Button (3)":
                Main.Instance.VerticalCount++;
                Main.Instance.Vertical = false;
                break;
            case "Button (4)":
                Main.Instance.HorizontalCount++;
                Main.Instance.Horizontal = false;
                break;
            case "Button (5)":
                Main.Instance.SquareCount++;
                Main.Instance.Square = false;
                break;
            default:
                break;
        }
        InitCount();
    }

    private void UpdateCount()
    {
        // Skips the label update while _countText is not set.
        if ( _countText)
            _countText.text = TotalCount.ToString();
    }

    public void Activate()
    {
        if (!CheckCount())
        {
            // In the tutorial before level 5 the press is ignored without raising either event.
            if (Main.Instance.GetTutorial() && Main.Instance.CurrentLevel < 5)
                return;
            if (Main.Instance.TotalCoins < 4)
            {
                NoCoins();
            }
            else
            {
                NoPowerups();
            }
            return;
        }

        if (_active)
        {
            // A second press cancels, except in the early tutorial, where the powerup stays on.
            if (!(Main.Instance.GetTutorial() && Main.Instance.CurrentLevel < 5))
                Cancel();
            return;
        }
                                    
        _active = true;
        Background.GetComponent<Image>().sprite = ActivatedImage;
        
        Border.GetComponent<Image>().sprite = ActivatedBorder;
        Border.GetComponent<Image>().color = new Color(1, 1, 1, 255);
        
        _countOn.SetActive(true);
        _countOff.SetActive(false);

        // For example, with ShieldCount 3, Main drops to 2 and the label shows 2.
        DecreaseCount();
        UpdateCount();

        // Marks a powerup as pending in Main; Cancel reads and clears this before refunding.
        Main.Instance.PowerupActive = true;
        Main.Instance.DeactivateClick();
    }

    public void Deactivate()
    {                
        // _active is cleared first, so even if the visual reset below throws and the exception is
        // swallowed, the button counts as idle.
        _active = false;
        try
        {
            Background.GetComponent<Image>().sprite = DefaultImage;
            Border.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            _countOn.SetActive(false);
            _countOff.SetActive(true);

            Border.GetComponent<Image>().sprite = null;

        }
        catch (Exception)
        {
        }
            
    }

    public void Cancel()
    {
        // The shield button cannot be cancelled while Main.Instance.Shield is set.
        if (gameObject.name == "Button (1)" && Main.Instance.Shield)
            return;

        if (!_active)
            return;

        Deactivate();

        // If Main no longer reports a pending powerup, only the look reverts and the count stays
        // spent.
        if (!Main.Instance.PowerupActive)
            return;
        Main.Instance.PowerupActive = false;

        // No refund at 99 or more, so a refund never lifts the count past 99.
        if (TotalCount >= 99)
            return;
        
        IncreaseCount();
        UpdateCount();
    }
}
