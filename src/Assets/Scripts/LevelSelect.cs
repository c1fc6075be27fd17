/*
 * Runs the level-select screen of a world. On each enable it resets quick play, removes the
 * current board and refreshes the coin and star totals. It also sets the tutorial hand and glow
 * hints from the tutorial level, shows or hides the daily level button and starts the world-select
 * music. On re-enables it raises LevelSelectOpen shortly afterwards so level buttons refresh their
 * stars. Escape or OpenWorldSelect returns to the world select.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public delegate void LevelSelectEvent();

    /// <summary>
    /// Raised from WaitLoad; LevelButton instances subscribe TurnOnStars to it.
    /// </summary>
    public static event LevelSelectEvent LevelSelectOpen;

    public GameObject WorldSelectGO;
    public GameObject DailyLevelButton;
    public Text TotalStarsWorld1;
    public Text TotalStarsWorld2;
    public Text TotalStarsWorld3;
    /// <summary>
    /// Static so UpdateCoinsText can be called without an instance; Awake sets it by finding the
    /// object named TotalCoinsLevelSelect.
    /// </summary>
    internal static Text TotalCoinsText;
    public GameObject HandLevelOne;
    public GameObject GlowLevelOne;
    public GameObject GlowLevelTwo;
    public GameObject GlowLevelThree;

    private bool _firstTime = true;

    private void Awake()
    {
        // Progress is loaded before the first star total is computed.
        PersistenceManager.Instance.LoadProgress();
        TotalCoinsText = GameObject.Find("TotalCoinsLevelSelect").GetComponent<Text>();
        UpdateStarsText();
    }

    void OnEnable()
    {
        Main.Instance.QuickPlay = false;
        Main.Instance.DestroyBoard();
        UpdateCoinsText();
        if (!_firstTime)
            Invoke("WaitLoad", 0.01f);
        _firstTime = false;

        UpdateStarsText();
        Wheel.CloseWheel += UpdateStarsText;
        Main.DailyWon += DisableDaily;

        // Tutorial level 0 shows the hand and the first glow, levels 1 and 2 highlight the next
        // level, and any other value clears every hint.
        if (Main.Instance.GetTutorialLevel() == 0)
        {
            HandLevelOne.SetActive(true);
            GlowLevelOne.SetActive(true);
        }
        else if (Main.Instance.GetTutorialLevel() == 1)
        {
            GlowLevelTwo.SetActive(true);
            HandLevelOne.SetActive(false);
            GlowLevelOne.SetActive(false);
        }
        else if (Main.Instance.GetTutorialLevel() == 2)
        {
            GlowLevelThree.SetActive(true);
            GlowLevelTwo.SetActive(false);
            HandLevelOne.SetActive(false);
            GlowLevelOne.SetActive(false);
        }else
        {
            GlowLevelThree.SetActive(false);
            GlowLevelTwo.SetActive(false);
            HandLevelOne.SetActive(false);
            GlowLevelOne.SetActive(false);
        }

        if (Main.Instance.DailyEnabled)
        {
            EnableDaily();
        }
        else
        {
            DisableDaily();
        }

        try
        {
            // GameObject.Find returns null when no active ScreenShadow exists; the exception that
            // follows is swallowed.
            GameObject.Find("ScreenShadow").SetActive(false);
        }catch (Exception){}


        // Reaching this screen at tutorial level 3 ends the tutorial.
        if (Main.Instance.GetTutorial() && Main.Instance.GetTutorialLevel() == 3)
        {
            Main.Instance.TutorialEnd();
        }

        Main.Instance.ExitDaily();
        AudioAssistant.Main.PlayMusic("WorldSelect");
    }

    void OnDisable()
    {
        Wheel.CloseWheel -= UpdateStarsText;
        Main.DailyWon -= DisableDaily;
    }

    void EnableDaily()
    {
        DailyLevelButton.SetActive(true);
    }

    void DisableDaily()
    {
        DailyLevelButton.SetActive(false);
    }

    void UpdateStarsText()
    {
        // Sums the stars over every level; for example, progress 3, 2, 0 gives 5, shown as 5/35,
        // 5/70 and 5/110 inside color tags.
        int totalCount = PersistenceManager.Instance.PlayerProgress.LevelsProgress.Sum();

        TotalStarsWorld1.text = "<color=#FEF0AFFF>" + totalCount + "</color>" + "<color=#DE5D01FF>/</color>" + "<color=#FEF0AFFF>" + 35 + "</color>";
        TotalStarsWorld2.text = "<color=#FEF0AFFF>" + totalCount + "</color>" + "<color=#DE5D01FF>/</color>" + "<color=#FEF0AFFF>" + 70 + "</color>";
        TotalStarsWorld3.text = "<color=#FEF0AFFF>" + totalCount + "</color>" + "<color=#DE5D01FF>/</color>" + "<color=#FEF0AFFF>" + 110 + "</color>";
    }

    public static void UpdateCoinsText()
    {
        try
        {
            // Skipped without error if called before any LevelSelect Awake has set TotalCoinsText.
            TotalCoinsText.text = "<color=#FEF0AFFF>" + Main.Instance.TotalCoins + "</color>";
        }
        catch (Exception)
        {
            
        }

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Back is ignored while the shop is open.
            if (Main.Instance.ShopOpen)
                return;
            OpenWorldSelect();
        }
    }

    void WaitLoad()
    {
        try
        {
            // Raising the event with no subscribers throws; the catch swallows that and any
            // exception from a handler.
            LevelSelectOpen();
        }
        catch (Exception){}
    }

    public void CloseLevelSelect()
    {
        gameObject.SetActive(false);
    }

    public void OpenWorldSelect()
    {
        // Stops the map ambience and clears QuickPlay before hiding this screen.
        AudioAssistant.Main.ShotStop("MapAmbience");
        WorldSelectGO.SetActive(true);
        Main.Instance.QuickPlay = false;
        CloseLevelSelect();
    }
}
