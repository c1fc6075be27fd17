/*
 * Runs a scripted first-play tutorial over three guided levels and shows intro overlays for the
 * other level types. OnEnable subscribes to static events on Main: the level-type hooks always,
 * and the tutorial phase hooks only while the saved TutorialDone flag is false. Main raises each
 * phase event, and the matching handler moves the shadow, the pointing hands, the speech bubble
 * (TutorialGrill) and the board cells so that only one action is open to the player. The handlers
 * share the level and powerup button lists built in Start, and the per-powerup flags and counts on
 * Main. UnlockGame ends the run: it restores every button, grants powerups and saves TutorialDone
 * so later sessions skip all of this.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialHandler : MonoBehaviour
{
    /// <summary>
    /// Parent whose children carrying a LevelButton component become the level buttons the tutorial
    /// hides and reveals.
    /// </summary>
    public GameObject World1;

    public GameObject HeadStart;
    public GameObject QuickPlay;
    public GameObject LevelSelect;
    public GameObject Powerups;
    public GameObject Shadow;

    public Text TutorialText;
    public GameObject TutorialGrill;

    public GameObject CanvasShadow1;
    public GameObject CanvasShadow2;
    public GameObject Misc;

    public GameObject HandTapGame;
    public GameObject HandHold;
    public GameObject HandTapUI;

    public GameObject FinalScreen;

    public GameObject FlagGame;
    public GameObject RevealGame;
    public GameObject ChestGame;
    public GameObject ArtifactGame;
    public GameObject DailyGame;
    public GameObject QuickGame;
    public GameObject PowerupsReward;

    /// <summary>
    /// Level buttons in World1's child order, filled by InitLevels; list index i is unlocked once
    /// the saved TutorialLevel reaches i.
    /// </summary>
    private List<GameObject> Levels = new List<GameObject>();
    /// <summary>
    /// Direct children of Powerups in hierarchy order. Index 0 to 4 must line up with the five
    /// CanSelectPowerupTutorial flags and with HandsUI, as the phase handlers assume: shield,
    /// radar, vertical, horizontal, square.
    /// </summary>
    private List<GameObject> PowerupsList = new List<GameObject>();

    /// <summary>
    /// Pointing hands for the powerup buttons, indexed like PowerupsList, so it needs at least five
    /// entries for indices 0 to 4.
    /// </summary>
    public List<GameObject> HandsUI = new List<GameObject>();


    public delegate void Tutorial();
    public static event Tutorial TutorialFinish;

    /// <summary>
    /// Unity calls OnEnable before Start, so the handlers are in place before Start asks Main to
    /// begin the tutorial.
    /// </summary>
    void OnEnable()
    {
        Main.ChestLevel += TutorialChest;
        Main.FlagsLevel += TutorialFlags;
        Main.ArtifactLevel += TutorialArtifact;
        Main.RevealLevel += TutorialReveal;
        Main.QuickLevel += TutorialQuick;
        Main.DailyLevel += TutorialDaily;

        // With the tutorial already done, only the level-type intro hooks stay subscribed and the
        // guided phases never run.
        if (CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialDone)
        {
            return;
        }
        Main.EndGameWin += ActivateLevel;
        Main.Level_1_Phase_1 += HighlightEmpty;
        Main.Level_1_Phase_2 += HighlightMine;
        Main.Level_1_Phase_3 += FinishLevel1;
        Main.Level_1_Phase_4 += CollectCoins;
        Main.Level_2_Phase_1 += HighlightEmpty2;
        Main.Level_2_Phase_2 += ActivateShield;
        Main.Level_2_Phase_3 += ActivateRadar;
        Main.Level_2_Phase_4 += UseRadar;
        Main.Level_2_Phase_5 += FinishLevel2;
        Main.Level_3_Phase_1 += ActivateVertical;
        Main.Level_3_Phase_2 += UseVertical;
        Main.Level_3_Phase_3 += ActivateHorizontal;
        Main.Level_3_Phase_4 += UseHorizontal;
        Main.Level_3_Phase_5 += ActivateSquare;
        Main.Level_3_Phase_6 += UseSquare;
        Main.Level_3_Phase_7 += FinishLevel3;
        Main.Reset += Reset;
        Main.CloseTutorial += Close;
        Main.FinishTutorial += UnlockGame;

        HandHold.SetActive(false);
        HandTapGame.SetActive(false);
        HandTapUI.SetActive(false);

    }

    /// <summary>
    /// Removes every handler, including the phase ones that OnEnable may have skipped; removing a
    /// delegate that was never added is a no-op on a C# event.
    /// </summary>
    void OnDisable()
    {
        Main.ChestLevel -= TutorialChest;
        Main.FlagsLevel -= TutorialFlags;
        Main.ArtifactLevel -= TutorialArtifact;
        Main.RevealLevel -= TutorialReveal;
        Main.QuickLevel -= TutorialQuick;
        Main.DailyLevel -= TutorialDaily;

        Main.EndGameWin -= ActivateLevel;
        Main.Level_1_Phase_1 -= HighlightEmpty;
        Main.Level_1_Phase_2 -= HighlightMine;
        Main.Level_1_Phase_3 -= FinishLevel1;
        Main.Level_1_Phase_4 -= CollectCoins;
        Main.Level_2_Phase_1 -= HighlightEmpty2;
        Main.Level_2_Phase_2 -= ActivateShield;
        Main.Level_2_Phase_3 -= ActivateRadar;
        Main.Level_2_Phase_4 -= UseRadar;
        Main.Level_2_Phase_5 -= FinishLevel2;
        Main.Level_3_Phase_1 -= ActivateVertical;
        Main.Level_3_Phase_2 -= UseVertical;
        Main.Level_3_Phase_3 -= ActivateHorizontal;
        Main.Level_3_Phase_4 -= UseHorizontal;
        Main.Level_3_Phase_5 -= ActivateSquare;
        Main.Level_3_Phase_6 -= UseSquare;
        Main.Level_3_Phase_7 -= FinishLevel3;
        Main.Reset -= Reset;
        Main.CloseTutorial -= Close;
        Main.FinishTutorial -= UnlockGame;
    }

    // Use this for initialization
    void Start()
    {

        // Also skips building Levels and PowerupsList, so the list-based methods below only work
        // in a session where the tutorial is still running.
        if (CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialDone)
        {
            return;
        }

        CustomUnitySingleton<Main>.Instance.StartTutorial();

        // Order matters: the lists must be filled before TurnOffLevels and ActivateLevel index
        // into Levels, and before any phase handler indexes PowerupsList.
        InitLevels();
        InitPowerups();
        TurnOffLevels();
        ActivateLevel();

        if (CustomUnitySingleton<Main>.Instance.GetTutorial())
        {
            HeadStart.SetActive(false);
            QuickPlay.SetActive(false);
        }

     

    }

    /// <summary>
    /// Hides the board-side tutorial visuals: shadow, both board hands and the speech bubble.
    /// </summary>
    void Close()
    {
        Shadow.SetActive(false);
        HandHold.SetActive(false);


        HandTapGame.SetActive(false);
        TutorialGrill.SetActive(false);
    }

    void InitLevels()
    {
        foreach (Transform child in World1.transform)
        {
            if (child.GetComponent<LevelButton>())
            {
                Levels.Add(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Hides every level button so that ActivateLevel can then reveal only the unlocked ones.
    /// </summary>
    void TurnOffLevels()
    {
        if (CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialDone)
        {
            return;
        }

        foreach (GameObject level in Levels)
        {
            level.SetActive(false);
        }
    }

    void TurnOnLevels()
    {
        foreach (GameObject level in Levels)
        {
            level.SetActive(true);
        }
    }

    /// <summary>
    /// Reveals buttons 0 through the saved TutorialLevel inclusive; with TutorialLevel = 1 it shows
    /// Levels[0] and Levels[1]. TutorialLevel must stay below Levels.Count or the indexing throws.
    /// It also runs on every EndGameWin, so each won level reveals the next one once Main has
    /// raised TutorialLevel.
    /// </summary>
    void ActivateLevel()
    {

        if (CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialDone)
        {
            return;
        }

        for (int i = 0; i <= CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialLevel; i++)
        {
            Levels[i].SetActive(true);
        }
    }

    /// <summary>
    /// Runs only while Main is in tutorial mode and for levels up to 3. It prepares the powerup bar
    /// for the coming tutorial level, goes back from the game UI to level select, and clears the
    /// board overlays.
    /// </summary>
    public void NextLevel()
    {
        if (!CustomUnitySingleton<Main>.Instance.GetTutorial())
        {
            return;
        }

        if (CustomUnitySingleton<Main>.Instance.CurrentLevel > 3)
        {
            return;
        }
       
        TutorialPhase(CustomUnitySingleton<Main>.Instance.GetTutorialLevel());
        LevelSelect.GetComponent<HandleLevelSelect>().CloseGameUI();
        LevelSelect.GetComponent<HandleLevelSelect>().OpenLevelSelect();
        Shadow.SetActive(false);
        HandTapGame.SetActive(false);
        HandTapUI.SetActive(false);
    }

    /// <summary>
    /// Hides the powerup bar for tutorial levels 0 to 2. Level 2 also starts the vertical-powerup
    /// step at once, since that level begins with a powerup and not with a board tap.
    /// </summary>
    void TutorialPhase(int level)
    {
        switch (level)
        {
            case 0:
                
                Powerups.SetActive(false);
                break;

            case 1:
               
                Powerups.SetActive(false);
                break;

            case 2:
                
                Powerups.SetActive(false);
                ActivateVertical();
                break;
        }
    }

    void InitPowerups()
    {
        foreach (Transform child in Powerups.transform)
        {
            PowerupsList.Add(child.gameObject);
        }
    }

    void TurnOffPowerups()
    {
        foreach (GameObject powerups in PowerupsList)
        {
            powerups.SetActive(false);
        }
    }

    void TurnOnPowerups()
    {
        foreach (GameObject powerups in PowerupsList)
        {
            powerups.SetActive(true);
        }
    }

    /// <summary>
    /// Level 1, step one: every cell loses tap input, and then only empty cells get it back. Those
    /// cells are pulled to z = -2 in front of the shadow, with the hand at z = -2.5 on top. The
    /// hand is offset by (-10, -0.5) from the cell, so a cell at (12, 3) puts it at (2, 2.5). With
    /// several empty cells the hand ends on the last one the row-major foreach visits.
    /// </summary>
    public void HighlightEmpty()
    {
        // Sets both position properties of Misc to the origin, which undoes the 400 offset
        // FinishLevel1 applies.
        Misc.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
        Misc.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);
        CanvasShadow1.SetActive(false);
        Powerups.SetActive(false);
        HandHold.SetActive(false);
        HandTapGame.SetActive(false);
        HandTapUI.SetActive(false);
        Shadow.SetActive(true);

     
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.DisableTapEvent();

            if (item.Empty)
            {
                item.EnableTapEvents();
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, -2f);

                HandTapGame.SetActive(true);
                HandTapGame.transform.localPosition = new Vector3(item.transform.localPosition.x - 10f, item.transform.localPosition.y - 0.5f, -2.5f);
            }
        }

        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.TapEmptySquare() + "</color>";


    }

    /// <summary>
    /// Level 1, step two: each mine gets hold input and is pulled forward, and the hold hand moves
    /// to the last mine found. The tap hand is hidden but copied to the same spot, because
    /// CollectCoins shows it later without moving it.
    /// </summary>
    public void HighlightMine()
    {
        Shadow.SetActive(true);
        HandTapGame.SetActive(false);
        // Clears this flag on Main so the next level 1 phase can be shown again; Reset clears it
        // the same way.
        CustomUnitySingleton<Main>.Instance.LevelOnePhase3Shown = false;
        bool mineFound = false;
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            if (item.Mine)
            {
                item.EnableHoldClick();
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, -2f);
                HandHold.SetActive(true);
                HandHold.transform.localPosition = new Vector3(item.transform.localPosition.x - 10f, item.transform.localPosition.y - 0.5f, -2.5f);
                HandTapGame.transform.localPosition = HandHold.transform.localPosition;
                mineFound = true;
            }
        }

        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.TapandHold() + "</color>";

    }

    /// <summary>
    /// Level 1, step three: the board shadow is swapped for CanvasShadow1 and Misc is lifted to y =
    /// 400 for the goal message. Tap input comes back on every cell, including those HighlightEmpty
    /// disabled.
    /// </summary>
    public void FinishLevel1()
    {
        Shadow.SetActive(false);
        CanvasShadow1.SetActive(true);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        Misc.GetComponent<RectTransform>().localPosition = new Vector3(0f, 400f, 0f);
        Misc.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 400f, 0f);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.HereIsTheGoal() + "</color>";
        HandHold.SetActive(false);

        
        foreach (var item in ClassicGrid.Grid.Elements)
        {            
            item.EnableTapEvents();
            
        }
        
    }

    /// <summary>
    /// Level 1, step four: undoes FinishLevel1's canvas shadow and Misc offset. It shows the tap
    /// hand wherever HighlightMine last placed it.
    /// </summary>
    public void CollectCoins()
    {
        Shadow.SetActive(true);
        CanvasShadow1.SetActive(false);
        HandTapUI.SetActive(false);
        Misc.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
        Misc.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);

        HandTapGame.SetActive(true);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.TapOnTheStardust() + "</color>";
    }

    /// <summary>
    /// Level 2, step one: non-empty cells lose tap input and empty cells are pulled forward, with
    /// the hand on the last one. The tap state of empty cells is left unchanged.
    /// </summary>
    public void HighlightEmpty2()
    {
        Powerups.SetActive(false);
        Shadow.SetActive(true);
        HandTapGame.SetActive(true);

        foreach (var item in ClassicGrid.Grid.Elements)
        {
            if (item.Empty)
            {

                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, -2f);
                HandTapGame.transform.localPosition = new Vector3(item.transform.localPosition.x - 10f, item.transform.localPosition.y - 0.5f, -2.5f);
            }
            else
            {
                item.DisableTapEvent();
            }
        }

        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.TapOnEmptySquare() + "</color>";
    }

    /// <summary>
    /// Level 2, step two: the board is locked and one shield is granted. The shield flag is the
    /// only one set, and only button 0 and hand 0 of the powerup bar are visible.
    /// </summary>
    public void ActivateShield()
    {
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.DisableTapEvent();
        }

        HandTapGame.SetActive(false);
        CustomUnitySingleton<Main>.Instance.ShieldCount = 1;
        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { true, false, false, false, false };

        Shadow.SetActive(false);
        Powerups.SetActive(true);
        // TurnOffPowerups first hides all buttons, so only the button enabled next is left
        // visible.
        TurnOffPowerups();
        PowerupsList[0].SetActive(true);
        HandsUI[0].SetActive(true);
      
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.ActivateShieldPower() + "</color>";
    }

    /// <summary>
    /// Swaps the hand from the shield to the radar and grants one radar. The shield button stays
    /// visible because the bar is not cleared here, but its flag is now false.
    /// </summary>
    public void ActivateRadar()
    {
        CustomUnitySingleton<Main>.Instance.RadarCount = 1;
        HandsUI[0].SetActive(false);
        PowerupsList[1].SetActive(true);
        HandsUI[1].SetActive(true);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.TapOnRadar() + "</color>";
        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { false, true, false, false, false };


    }

    /// <summary>
    /// Unlocks every cell for the radar and pulls cell [2,2] forward in world space; FinishLevel2
    /// puts it back to z = 0.
    /// </summary>
    public void UseRadar()
    {
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.EnableTapEvents();
        }

        HandsUI[1].SetActive(false);

        ClassicGrid.Grid.Elements[2, 2].transform.position = new Vector3(ClassicGrid.Grid.Elements[2, 2].transform.position.x, ClassicGrid.Grid.Elements[2, 2].transform.position.y, -2f);
        Shadow.SetActive(true);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.UncoverBlocksForSeconds() + "</color>";
    }

    public void FinishLevel2()
    {
        // A fresh bool[5] is all false, so no powerup is selectable until UnlockGame sets every
        // flag.
        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[5];
        ClassicGrid.Grid.Elements[2, 2].transform.position = new Vector3(ClassicGrid.Grid.Elements[2, 2].transform.position.x, ClassicGrid.Grid.Elements[2, 2].transform.position.y, 0f);
        Shadow.SetActive(false);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.NowFinishLevel() + "</color>";
        // Calls KillGirl by name after 3 seconds to hide the speech bubble; renaming KillGirl
        // breaks this string lookup.
        Invoke("KillGirl", 3f);

    }

  

    /// <summary>
    /// Level 3, step one, also started from TutorialPhase(2): locks the board, grants one vertical
    /// powerup and makes flag 2 the only one set. The bar is cleared down to button 2 with hand 2
    /// pointing at it.
    /// </summary>
    public void ActivateVertical()
    {
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.DisableTapEvent();
        }

        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { false, false, true, false, false };
        CustomUnitySingleton<Main>.Instance.VerticalCount = 1;
        HandHold.SetActive(false);
        HandTapGame.SetActive(false);
        HandTapUI.SetActive(false);
        Powerups.SetActive(false);
        HandsUI[2].SetActive(true);
        Powerups.SetActive(true);
        TurnOffPowerups();
        PowerupsList[2].SetActive(true);
        
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.TapOnVerticalPowerup() + "</color>";
    }

    /// <summary>
    /// Grants the horizontal powerup and shows button 3 next to the vertical one without clearing
    /// the bar. It also returns cell [0,5], which UseVertical pulled forward, to z = 0.
    /// </summary>
    public void ActivateHorizontal()
    {
        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { false, false, false, true, false };
        CustomUnitySingleton<Main>.Instance.HorizontalCount = 1;
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.DisableTapEvent();
        }

        ClassicGrid.Grid.Elements[0, 5].transform.position = new Vector3(ClassicGrid.Grid.Elements[0, 5].transform.position.x, ClassicGrid.Grid.Elements[0, 5].transform.position.y, 0f);
        Shadow.SetActive(false);
        HandsUI[3].SetActive(true);
        PowerupsList[3].SetActive(true);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.TapOnHorizontalPowerup() + "</color>";
    }

    /// <summary>
    /// Same pattern for the square powerup with index 4. It returns cell [3,8], which UseHorizontal
    /// pulled forward, to z = 0.
    /// </summary>
    public void ActivateSquare()
    {
        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { false, false, false, false, true};
        CustomUnitySingleton<Main>.Instance.SquareCount = 1;
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.DisableTapEvent();
        }

        ClassicGrid.Grid.Elements[3, 8].transform.position = new Vector3(ClassicGrid.Grid.Elements[3, 8].transform.position.x, ClassicGrid.Grid.Elements[3, 8].transform.position.y, 0f);
        Shadow.SetActive(false);
        HandsUI[4].SetActive(true);
        PowerupsList[4].SetActive(true);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.TapOnSquarePowerup() + "</color>";
    }

    /// <summary>
    /// Opens the board for the vertical powerup and clears every selection flag so no other powerup
    /// can be picked. Cell [0,5] is pulled to z = -2 and ActivateHorizontal resets it.
    /// </summary>
    public void UseVertical()
    {

        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.EnableTapEvents();
        }

        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { false, false, false, false, false };
        ClassicGrid.Grid.Elements[0, 5].transform.position = new Vector3(ClassicGrid.Grid.Elements[0, 5].transform.position.x, ClassicGrid.Grid.Elements[0, 5].transform.position.y, -2f);

        Shadow.SetActive(true);
        HandsUI[2].SetActive(false);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.UseVerticalPowerup() + "</color>";
    }

    /// <summary>
    /// Like UseVertical, but cell [3,8] is pulled forward and the horizontal hand is hidden;
    /// ActivateSquare resets the cell.
    /// </summary>
    public void UseHorizontal()
    {
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.EnableTapEvents();
        }

        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { false, false, false, false, false };
        ClassicGrid.Grid.Elements[3, 8].transform.position = new Vector3(ClassicGrid.Grid.Elements[3, 8].transform.position.x, ClassicGrid.Grid.Elements[3, 8].transform.position.y, -2f);

        Shadow.SetActive(true);
        HandsUI[3].SetActive(false);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.UseHorizontalPowerup() + "</color>";
    }

    /// <summary>
    /// Like UseVertical, but cell [5,5] is pulled forward and the square hand is hidden;
    /// FinishLevel3 resets the cell.
    /// </summary>
    public void UseSquare()
    {
        foreach (var item in ClassicGrid.Grid.Elements)
        {
            item.EnableTapEvents();
        }

        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { false, false, false, false, false };
        ClassicGrid.Grid.Elements[5, 5].transform.position = new Vector3(ClassicGrid.Grid.Elements[5, 5].transform.position.x, ClassicGrid.Grid.Elements[5, 5].transform.position.y, -2f);

        Shadow.SetActive(true);
        HandsUI[4].SetActive(false);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.UseSquarePowerup() + "</color>";
    }

    /// <summary>
    /// Puts cell [5,5] back to z = 0, lets the player finish the level and hides the bubble after 3
    /// seconds through KillGirl.
    /// </summary>
    public void FinishLevel3()
    {
        ClassicGrid.Grid.Elements[5, 5].transform.position = new Vector3(ClassicGrid.Grid.Elements[5, 5].transform.position.x, ClassicGrid.Grid.Elements[5, 5].transform.position.y, 0f);
        Shadow.SetActive(false);
        TutorialGrill.SetActive(true);
        AudioAssistant.Main.Shot("SpeechBubble", false);
        TutorialText.text = "<color=#763502FF>" + MyLanguage.NowFinishLevel() + "</color>";
        Invoke("KillGirl",3f);
    }

    /// <summary>
    /// Target of the delayed Invoke calls in FinishLevel2 and FinishLevel3.
    /// </summary>
    void KillGirl()
    {
        TutorialGrill.SetActive(false);
    }

    /// <summary>
    /// Shows the flags intro overlay only when Main's TutorialOption is on, and blocks board clicks
    /// through CanClick while it is up. The handlers down to TutorialDaily follow the same pattern,
    /// each with its own overlay object.
    /// </summary>
    void TutorialFlags()
    {
        if (!CustomUnitySingleton<Main>.Instance.TutorialOption)
        {
            return;
        }

        CustomUnitySingleton<Main>.Instance.CanClick = false;
        FlagGame.SetActive(true);
    }

    void TutorialChest()
    {
        if (!CustomUnitySingleton<Main>.Instance.TutorialOption)
        {
            return;
        }

        CustomUnitySingleton<Main>.Instance.CanClick = false;
        ChestGame.SetActive(true);
    }

    void TutorialArtifact()
    {
        if (!CustomUnitySingleton<Main>.Instance.TutorialOption)
        {
            return;
        }

        CustomUnitySingleton<Main>.Instance.CanClick = false;
        ArtifactGame.SetActive(true);
    }

    void TutorialReveal()
    {
        if (!CustomUnitySingleton<Main>.Instance.TutorialOption)
        {
            return;
        }

        CustomUnitySingleton<Main>.Instance.CanClick = false;
        RevealGame.SetActive(true);
    }

    void TutorialQuick()
    {
        if (!CustomUnitySingleton<Main>.Instance.TutorialOption)
        {
            return;
        }

        CustomUnitySingleton<Main>.Instance.CanClick = false;
        QuickGame.SetActive(true);
    }

    void TutorialPowerups()
    {
        if (!CustomUnitySingleton<Main>.Instance.TutorialOption)
        {
            return;
        }

        CustomUnitySingleton<Main>.Instance.CanClick = false;
        PowerupsReward.SetActive(true);
    }

    void TutorialDaily()
    {
        if (!CustomUnitySingleton<Main>.Instance.TutorialOption)
        {
            return;
        }

        CustomUnitySingleton<Main>.Instance.CanClick = false;
        DailyGame.SetActive(true);
    }

    /// <summary>
    /// Clears every board overlay and the Misc offset so a restarted level starts from a clean
    /// screen.
    /// </summary>
    void Reset()
    {
        Shadow.SetActive(false);
        HandTapGame.SetActive(false);
        HandTapUI.SetActive(false);
        CustomUnitySingleton<Main>.Instance.LevelOnePhase3Shown = false;
        CanvasShadow1.SetActive(false);
        TutorialGrill.SetActive(false);
        Misc.GetComponent<RectTransform>().localPosition = new Vector3(0f, 0f, 0f);
        Misc.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 0f, 0f);
    }

    void EndTutorial()
    {
        
    }

    /// <summary>
    /// Ends the tutorial for good. The board is destroyed and every powerup is made selectable. All
    /// hands are hidden, and all powerup and level buttons come back before the final screen opens.
    /// </summary>
    void UnlockGame()
    {
        CustomUnitySingleton<Main>.Instance.DestroyBoard();
        CustomUnitySingleton<Main>.Instance.CanSelectPowerupTutorial = new bool[] { true, true, true, true, true };
        HandHold.SetActive(false);
        foreach (var item in HandsUI)
        {
            item.SetActive(false);
        }
        HandTapUI.SetActive(false);
        TurnOnPowerups();
        TurnOnLevels();
        FinalScreen.SetActive(true);
        // Main leaves tutorial mode before the saved flags change, so NextLevel's GetTutorial
        // check fails from here on.
        CustomUnitySingleton<Main>.Instance.EndTutorial();
        HeadStart.SetActive(true);
        QuickPlay.SetActive(true);
        // Once saved, this flag makes OnEnable skip the phase subscriptions, and Start,
        // TurnOffLevels and ActivateLevel return early in later sessions. TutorialLevel and Main's
        // copy are both set to 4 so the two stay in step.
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialDone = true;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialLevel = 4;
        CustomUnitySingleton<Main>.Instance._tutorialLevel = 4;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveGameData();

        // Each powerup count becomes 5, replacing the single charges granted during the steps.
        // This is saved by Main separately from the PersistenceManager save above.
        CustomUnitySingleton<Main>.Instance.RadarCount = 5;
        CustomUnitySingleton<Main>.Instance.HorizontalCount = 5;
        CustomUnitySingleton<Main>.Instance.ShieldCount = 5;
        CustomUnitySingleton<Main>.Instance.SquareCount = 5;
        CustomUnitySingleton<Main>.Instance.VerticalCount = 5;

        CustomUnitySingleton<Main>.Instance.SaveGameData();
    }
}
