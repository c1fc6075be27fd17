/*
 * Central game controller, kept as a single instance. It loads and saves player progress through
 * PersistenceManager and builds boards from pooled tiles in four layouts. It then runs a game from
 * StartGame through a timed collect phase to a win or a loss. LevelType chooses both the tile pool
 * and the grid (ClassicGrid, HexaGrid, RombGrid or OctaGrid) that receives each board operation,
 * so ChangeLevelType must run before a board is built. CreateBoard builds from inspector values
 * and ImportBoard builds from a Level record; both fill an element array, settle on one game mode,
 * and let the grid place chests, artifacts, bombs and empty cells. UI, tutorial and end-of-game
 * reactions are reached only through static events, with public wrappers because only this class
 * may raise them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Main : CustomUnitySingleton<Main>
{
    /// <summary>
    /// ResetGame sets this to 0, so the initial 1 only lasts until the first reset.
    /// </summary>
    internal int MovesNumber = 1;
    internal int CoinsReward;
    /// <summary>
    /// The scene object shown while the shield is up. ActivateShield plays the Animator found on it
    /// or its parents.
    /// </summary>
    public GameObject ShieldGo;
    /// <summary>
    /// Active-powerup flags. Each is cleared by its Disable method, which also tells PowerupManager
    /// to turn that powerup off.
    /// </summary>
    internal bool Radar;
    internal bool Shield;
    internal bool Square;
    internal bool Horizontal;
    internal bool Vertical;
    /// <summary>
    /// Set by ActivateCollectPhase and cleared by ResetGame. ResetGame reads it to decide whether
    /// the grid must end the phase before the board is torn down.
    /// </summary>
    internal bool CollectPhase;
    /// <summary>
    /// BoardLenght is the column count and the first array index (x); BoardHeight is the row count
    /// (y). Both size the element arrays and the tile loops.
    /// </summary>
    public int BoardLenght;
    public int BoardHeight;
    /// <summary>
    /// Level counts. BombsNumber seeds RemainingMines at each board build, and ImportBoard
    /// overwrites all of these from the level record.
    /// </summary>
    public int BombsNumber;
    public int EmptyNumber;
    public int ArtifactNumber;
    public int FlagNumber;
    /// <summary>
    /// Copied into CurrentLives each time a board is built, so lives lost on one board never carry
    /// over.
    /// </summary>
    public int LivesNumber;
    public int StarsNumber;
    internal int RemainingMines;
    internal int RevealedArtifacts;
    internal int RevealedFlags;
    internal int CurrentLives;
    /// <summary>
    /// Pool for the current LevelType, chosen by ChangeLevelType from the four pools found by
    /// InitPools. Board building and DestroyBoard touch only this pool.
    /// </summary>
    private ObjectPool _tilePool;
    public GameObject SettingsPanel;
    /// <summary>
    /// Game-mode flags. SelectGameMode and ImportGameMode each leave at most one of them set.
    /// </summary>
    public bool GameModeChest;
    public bool GameModeArtifact;
    public bool GameModeFlags;
    public bool GameModeReveal;
    /// <summary>
    /// "hex", "romb" and "oct" pick their own grid and pool. Any other value, null included, falls
    /// to the switch defaults: the classic grid and the default pool.
    /// </summary>
    public string LevelType;
    /// <summary>
    /// Read only by ImportGameMode: "chest", "artifact", "flags" and "reveal" select a mode, and
    /// any other value clears all four flags.
    /// </summary>
    public string GameMode;
    internal bool FirstClick = true;
    internal bool LerpDone;
    public bool CorrectClick;
    private ObjectPool _poolDefault;
    private ObjectPool _poolHex;
    private ObjectPool _poolRombogon;
    private ObjectPool _poolOct;
    public List<Level> LevelsList;
    internal int CurrentLevel;
    internal int WorldNumber;
    /// <summary>
    /// Replaced by the level's own list in ImportBoard.
    /// </summary>
    internal List<int> ScoreThreshold = new List<int>();
    internal bool[] CanClickWorld = { true, false, false, false };
    internal int CoinsCollected;
    internal bool SoundBool = true;
    internal bool MusicBool = true;
    internal int TotalCoins;
    public int TotalStars;
    public GameObject MainCamera;
    /// <summary>
    /// Number of cells HeadStart asks the grid to reveal; it is computed from the board size and
    /// HeadStartPerc.
    /// </summary>
    internal int ToRevealHeadStart;
    internal bool HeadStartActive;
    public PowerupManager ManagerPowerup;
    internal bool PowerupActive;
    public bool[] CanSelectPowerupTutorial = new bool[5];
    internal string PowerWheel1;
    internal string PowerWheel2;
    internal bool WheelBonus;
    internal bool DailyEnabled;
    internal bool DailyGame;
    internal bool QuickPlay;
    internal string QuickPlayName;
    /// <summary>
    /// Set by OpenPause and ClosePause. In this class it only delays the automatic end of the
    /// collect phase.
    /// </summary>
    private bool _isPaused;
    /// <summary>
    /// Loaded as the inverse of the saved TutorialDone flag; StartTutorial and EndTutorial toggle
    /// it.
    /// </summary>
    private bool _isTutorial;
    /// <summary>
    /// Highest tutorial level reached. FinishTutorialLevel saves it and stops advancing it once it
    /// reaches 3.
    /// </summary>
    internal int _tutorialLevel;
    internal bool _canBuy = true;
    internal bool LevelOnePhase3Shown;

    /// <summary>
    /// Cleared by DeactivateClick and set again 0.1 s later by ActivateClick.
    /// </summary>
    internal bool CanClick = true;
    internal bool PopupOpened;

    internal bool InRadarAnim;
    internal bool ShopOpen;
    
    // Options
    internal int HeadStartPerc = 15;
    /// <summary>
    /// Powerup stocks. These defaults are replaced from saved progress by LoadGameData, set to 1
    /// each in tutorial mode by OnEnable, and written back by SaveGameData.
    /// </summary>
    internal int ShieldCount = 20;
    internal int RadarCount = 20;
    internal int SquareCount = 20;
    internal int VerticalCount = 20;
    internal int HorizontalCount = 20;
    /// <summary>
    /// When false, the Tutorial* popup methods return without raising their events. The level-phase
    /// wrappers ignore it.
    /// </summary>
    internal bool TutorialOption = true;
    internal bool _UsedHeadStart;
    /// <summary>
    /// LoadGameData replaces this with the array held by PlayerProgress, and SaveGameData assigns
    /// it back.
    /// </summary>
    public bool[] UnlockedWorld = { true, false, false, false };
    internal bool CanSelectWorld = true;
    internal bool CreditsPageOpened;
    internal bool VideoWatched;

    private static Main _instance = null;

    /// <summary>
    /// Static events. A subscriber attaches once, and raising them reaches every listener
    /// regardless of which Main instance is live.
    /// </summary>
    public static event UiTransmitter DisableButt;
    public static event UiTransmitter BuyShop;

    public static event UiTransmitter UpdateUI;

    public static event UiTransmitter EndGameWin;
    public static event UiTransmitter EndGameWinDaily;
    public static event UiTransmitter EndGameWinQuick;
    public static event UiTransmitter EndGameLose;
    public static event UiTransmitter StartGame;
    public static event UiTransmitter DailyWon;
    public static event UiTransmitter CameraZoom;

    /// <summary>
    /// One event per tutorial step, raised through the LevelOnePhase*, LevelTwoPhase* and
    /// LevelThreePhase* wrappers. ActivateCollectPhase also raises phase 4 of level 1.
    /// </summary>
    public static event Tutorial Level_1_Phase_1;
    public static event Tutorial Level_1_Phase_2;
    public static event Tutorial Level_1_Phase_3;

    public static event Tutorial Level_1_Phase_4;

    public static event Tutorial Level_2_Phase_1;
    public static event Tutorial Level_2_Phase_2;
    public static event Tutorial Level_2_Phase_3;
    public static event Tutorial Level_2_Phase_4;
    public static event Tutorial Level_2_Phase_5;
    public static event Tutorial Level_3_Phase_1;
    public static event Tutorial Level_3_Phase_2;
    public static event Tutorial Level_3_Phase_3;
    public static event Tutorial Level_3_Phase_4;
    public static event Tutorial Level_3_Phase_5;
    public static event Tutorial Level_3_Phase_6;
    public static event Tutorial Level_3_Phase_7;

    public static event Tutorial Reset;

    /// <summary>
    /// Popup events for each mode or feature, raised by the Tutorial* methods only when
    /// TutorialOption is true.
    /// </summary>
    public static event Tutorial FlagsLevel;

    public static event Tutorial ChestLevel;

    public static event Tutorial ArtifactLevel;

    public static event Tutorial RevealLevel;

    public static event Tutorial QuickLevel;

    public static event Tutorial DailyLevel;

    public static event Tutorial PowerupReward;

    public static event Tutorial CloseTutorial;

    public static event Tutorial FinishTutorial;

    /// <summary>
    /// Reads whatever PersistenceManager currently holds. OnEnable, which Unity calls right after
    /// Awake, then reloads from storage and reads again.
    /// </summary>
    private void Awake()
    {
        LoadGameData();
    }

    /// <summary>
    /// Events can only be raised inside their declaring class, so other scripts and UI buttons call
    /// this to request a UI refresh.
    /// </summary>
    public void UpdUI()
    {
        UpdateUI();
    }

    private void OnEnable()
    {
        // Both loads must finish before LoadGameData, because it copies fields from GameData and
        // PlayerProgress.
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.LoadGameData();
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.LoadProgress();
        LoadGameData();
        // Tutorial mode gives exactly one of each powerup, replacing the saved counts in memory.
        if (_isTutorial)
        {
            RadarCount = 1;
            VerticalCount = 1;
            ShieldCount = 1;
            HorizontalCount = 1;
            SquareCount = 1;
        }


    }

    // Use this for initialization
    private void Start()
    {
        // Makes touches also produce mouse events, so mouse-based input handling works on touch
        // screens.
        Input.simulateMouseWithTouches = true;
        // The pools must be found before ChangeLevelType, because the pool fields stay null until
        // InitPools runs.
        InitPools();
        ChangeLevelType();
    }

    void OnApplicationQuit()
    {
        SaveGameData();
    }

    public void LoadGameData()
    {
        // Stored inverted: a saved TutorialDone of false turns tutorial mode on.
        _isTutorial = !CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialDone;
        _tutorialLevel = CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialLevel;
        HorizontalCount = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.HorizontalCount;
        VerticalCount = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.VerticalCount;
        SquareCount = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.SquareCount;
        RadarCount = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.RadarCount;
        ShieldCount = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.ShieldCount;
        TotalCoins = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.TotalCoins;
        UnlockedWorld = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.WorldsUnlocked;
        // Stars are the sum of the per-level progress values. For example, [3, 2, 0] gives
        // TotalStars 5.
        TotalStars = CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.LevelsProgress.Sum();
        _UsedHeadStart = CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.HeadStartFreeUsed;
    }

    public void SaveGameData()
    {
        // Writes powerup stocks, coins and unlocked worlds into PlayerProgress, then saves
        // progress and game data. Tutorial level is saved separately by FinishTutorialLevel.
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.HorizontalCount = HorizontalCount;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.VerticalCount = VerticalCount;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.SquareCount = SquareCount;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.RadarCount = RadarCount;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.ShieldCount = ShieldCount;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.TotalCoins = TotalCoins;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.WorldsUnlocked = UnlockedWorld;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveProgress();
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveGameData();
    }

    /// <summary>
    /// Shows the shield object and plays the shield sound. The appear animation plays only while
    /// Shield is still false.
    /// </summary>
    public void ActivateShield()
    {
        ShieldGo.SetActive(true);
        if (!Shield)
        {
            ShieldGo.GetComponentInParent<Animator>().Play("Shield");
        }
        AudioAssistant.Main.Shot("Shield", 0);
    }

    public void EnableDaily()
    {
        DailyEnabled = true;
    }

    public void ExitDaily()
    {
        DailyGame = false;
    }

    /// <summary>
    /// Daily win: leaves daily mode, clears the daily offer and grants 3 coins. The coin total is
    /// saved at once, so the reward survives even without SaveGameData.
    /// </summary>
    public void WinDaily()
    {
        DailyGame = false;
        DailyEnabled = false;
        TotalCoins += 3;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.PlayerProgress.TotalCoins =
            Instance.TotalCoins;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveProgress();
        // Setting CoinsCollected to 3 lets the reward screen show the amount just granted.
        // ResetCoins clears it on the next board change.
        CoinsCollected = 3;
        UpdateCoins();
        DailyWon();
    }

    /// <summary>
    /// Blocks clicks briefly. Each call schedules its own ActivateClick, so with overlapping calls
    /// clicks come back 0.1 s after the earliest one.
    /// </summary>
    public void DeactivateClick()
    {
        CanClick = false;
        Invoke("ActivateClick", 0.1f);
    }

    public void ActivateClick()
    {
        CanClick = true;
    }

    /// <summary>
    /// Chooses the tile pool for LevelType and activates the pool's parent. Other pools are not
    /// hidden here; DeactivatePools does that.
    /// </summary>
    public void ChangeLevelType()
    {
        switch (LevelType)
        {
            case "hex":
                _tilePool = _poolHex;
                break;
            case "romb":
                _tilePool = _poolRombogon;
                break;
            case "oct":
                _tilePool = _poolOct;
                break;
            default:
                _tilePool = _poolDefault;
                break;
        }
        _tilePool.gameObject.transform.parent.gameObject.SetActive(true);
    }

    public void InitPools()
    {
        // GameObject.Find returns only active objects, so the four pool objects must be active in
        // the scene when Start runs.
        _poolDefault = GameObject.Find("TilePool").GetComponent<ObjectPool>();
        _poolHex = GameObject.Find("TilePoolHex").GetComponent<ObjectPool>();
        _poolRombogon = GameObject.Find("TilePoolRomb").GetComponent<ObjectPool>();
        _poolOct = GameObject.Find("TilePoolOct").GetComponent<ObjectPool>();
    }

    /// <summary>
    /// Hides the parents of all four pools, whatever LevelType is set.
    /// </summary>
    public void DeactivatePools()
    {
        _poolDefault.gameObject.transform.parent.gameObject.SetActive(false);
        _poolHex.gameObject.transform.parent.gameObject.SetActive(false);
        _poolRombogon.gameObject.transform.parent.gameObject.SetActive(false);
        _poolOct.gameObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the collect phase. Outside tutorial level 1, the phase ends by itself after 5 seconds
    /// through TryDeactivateCollectPhase.
    /// </summary>
    public void ActivateCollectPhase()
    {
        CollectPhase = true;
        // On tutorial level 1 no timer is scheduled, so the phase ends only through
        // EndCollectPhaseFaster.
        if (_isTutorial && (CurrentLevel == 1))
        {
            Level_1_Phase_4();
            return;
        }
        // Scheduled by method name, so EndCollectPhaseFaster and ResetGame can cancel it with
        // CancelInvoke on the same name.
        Invoke("TryDeactivateCollectPhase", 5f);
    }

    /// <summary>
    /// Cancels the pending 5-second end and finishes right away, without the pause check
    /// TryDeactivateCollectPhase makes.
    /// </summary>
    public void EndCollectPhaseFaster()
    {
        CancelInvoke("TryDeactivateCollectPhase");
        DeactivateCollectPhase();
    }

    /// <summary>
    /// Plays the second "EndGame" clip variant (index 1) before raising EndGameLose. A win uses
    /// index 0.
    /// </summary>
    public void LoseGame()
    {
        AudioAssistant.Main.Shot("EndGame", 1);
        EndGameLose();
    }

    public void OpenPause()
    {
        _isPaused = true;
    }

    public void ClosePause()
    {
        _isPaused = false;
    }

    public void StartTutorial()
    {
        _isTutorial = true;
    }

    public bool GetTutorial()
    {
        return _isTutorial;
    }

    public int GetTutorialLevel()
    {
        return _tutorialLevel;
    }

    public void CloseTutPopup()
    {
        CloseTutorial();
    }

    /// <summary>
    /// Raises the saved tutorial level to CurrentLevel when CurrentLevel is beyond it. For example,
    /// saved 1 with CurrentLevel 2 becomes 2, and saved 1 with CurrentLevel 1 stays 1. The value is
    /// saved either way while below 3.
    /// </summary>
    public void FinishTutorialLevel()
    {
        if (_tutorialLevel < 3)
        {
            if (_tutorialLevel + 1 <= CurrentLevel)
            {
                _tutorialLevel = CurrentLevel;
            }

            CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.TutorialLevel = _tutorialLevel;
            CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveGameData();
        }
    }

    public void EndTutorial()
    {
        _isTutorial = false;
    }

    /// <summary>
    /// Ends the phase unless paused. While paused it starts a coroutine by name, so ResetGame can
    /// stop it with StopCoroutine on the same name.
    /// </summary>
    private void TryDeactivateCollectPhase()
    {
        if (!_isPaused)
        {
            DeactivateCollectPhase();
        }
        else
        {
            StartCoroutine("asyncPrepareForEnd");
        }
    }

    /// <summary>
    /// Polls once per frame until the pause is lifted.
    /// </summary>
    IEnumerator asyncPrepareForEnd()
    {
        // The yielded bool is not a yield instruction, so Unity resumes on the next frame whatever
        // its value. The retry below starts this coroutine again if the game is still paused.
        yield return !_isPaused;
        TryDeactivateCollectPhase();
    }

    /// <summary>
    /// Ends the collect phase on the grid for LevelType, raises exactly one win event, and plays
    /// the win sound.
    /// </summary>
    private void DeactivateCollectPhase()
    {
        switch (LevelType)
        {
            case "hex":
                HexaGrid.Grid.EndCollectPhase();
                break;
            case "romb":
                RombGrid.Grid.EndCollectPhase();
                break;
            case "oct":
                OctaGrid.Grid.EndCollectPhase();
                break;
            default:
                ClassicGrid.Grid.EndCollectPhase();
                break;
        }
        // Quick play takes priority over daily, and both take priority over the normal win. Only
        // the normal path records tutorial progress.
        if (QuickPlay)
        {
            EndGameWinQuick();
        }
        else if (DailyGame)
        {
            EndGameWinDaily();
        }
        else
        {
            // Tutorial progress is recorded before EndGameWin is raised, so listeners already see
            // the updated level.
            if (_isTutorial && CurrentLevel < 5)
            {
                FinishTutorialLevel();
            }

            EndGameWin();
        }

        AudioAssistant.Main.Shot("EndGame", 0);
    }

    public void ActivateSettingsPanel()
    {
        SettingsPanel.SetActive(true);
    }

    /// <summary>
    /// Clears all per-board state. If a collect phase is running, it is ended on the current grid
    /// and the grid's placement counters are zeroed before the tiles are deactivated.
    /// </summary>
    public void ResetGame()
    {
        if (CollectPhase)
        {
            CollectPhase = false;
            switch (LevelType)
            {
                case "hex":
                    HexaGrid.Grid.EndCollectPhase();
                    HexaGrid.Grid.PlacedBombs = 0;
                    HexaGrid.Grid.PlacedEmpty = 0;
                    HexaGrid.Grid.PlacedArtifacts = 0;
                    break;
                case "romb":
                    RombGrid.Grid.EndCollectPhase();
                    RombGrid.Grid.PlacedBombs = 0;
                    RombGrid.Grid.PlacedEmpty = 0;
                    RombGrid.Grid.PlacedArtifacts = 0;
                    break;
                case "oct":
                    OctaGrid.Grid.EndCollectPhase();
                    OctaGrid.Grid.PlacedBombs = 0;
                    OctaGrid.Grid.PlacedEmpty = 0;
                    OctaGrid.Grid.PlacedArtifacts = 0;
                    break;
                default:
                    ClassicGrid.Grid.EndCollectPhase();
                    ClassicGrid.Grid.PlacedBombs = 0;
                    ClassicGrid.Grid.PlacedEmpty = 0;
                    ClassicGrid.Grid.PlacedArtifacts = 0;
                    break;
            }
        }

        // Score, move count and first-click flag go back to their start values, so the next board
        // begins clean.
        ScoringSystem.TotalScore = 0;
        UIManager.UpdateScore();
        MovesNumber = 0;
        FirstClick = true;
        CollectPhase = false;

        RevealedFlags = 0;

        // DestroyBoard acts on _tilePool, so this must run before LevelType or the pool changes,
        // or the old board's tiles stay active.
        DestroyBoard();

        // Stops both the pending 5-second end and any pause-polling coroutine, so a timer from the
        // previous board cannot end the next one.
        CancelInvoke("TryDeactivateCollectPhase");
        StopCoroutine("asyncPrepareForEnd");
    }

    /// <summary>
    /// Rebuilds the same level. Mode flags are narrowed first, the old board is cleared, the pool
    /// is chosen for LevelType, and a fresh board is built.
    /// </summary>
    public void RestartGame()
    {
        SelectGameMode();
        ResetGame();
        ChangeLevelType();
        CreateBoard();
        AddCoins();
        ResetCoins();
    }

    /// <summary>
    /// Deactivates every object in the current pool's list. Pools of other layouts are untouched.
    /// </summary>
    public void DestroyBoard()
    {
        foreach (var gameObj in _tilePool.PoolList)
        {
            gameObj.SetActive(false);
        }
        AddCoins();
        ResetCoins();
    }

    public void AddCoins()
    {
    }

    /// <summary>
    /// Refreshes the coin text, then raises BuyShop.
    /// </summary>
    public void UpdateCoins()
    {
        LevelSelect.UpdateCoinsText();
        // Any exception from BuyShop is discarded, including the NullReferenceException when
        // nothing is subscribed, so the coin text update still stands.
        try
        {
            BuyShop();
        }
        catch (Exception)
        {
        }
    }

    public void ResetCoins()
    {
        CoinsCollected = 0;
    }

    /// <summary>
    /// Keeps only the first set flag in the order chest, artifact, flags, reveal. For example,
    /// chest and flags both set leaves only chest. If none is set, nothing changes, and
    /// RevealedFlags is not reset.
    /// </summary>
    public void SelectGameMode()
    {
        if (GameModeChest)
        {
            ResetGameMode();
            GameModeChest = true;
            return;
        }
        if (GameModeArtifact)
        {
            ResetGameMode();
            GameModeArtifact = true;
            return;
        }
        if (GameModeFlags)
        {
            ResetGameMode();
            GameModeFlags = true;
            return;
        }
        if (GameModeReveal)
        {
            ResetGameMode();
            GameModeReveal = true;
            return;
        }
    }

    /// <summary>
    /// Sets the mode flags from the GameMode string and zeroes the revealed counters. Then it
    /// raises UpdateUI so the mode display matches.
    /// </summary>
    public void ImportGameMode()
    {
        switch (GameMode)
        {
            case "chest":
                GameModeChest = true;
                GameModeArtifact = false;
                GameModeFlags = false;
                GameModeReveal = false;
                RevealedArtifacts = 0;
                RevealedFlags = 0;
                break;
            case "artifact":
                GameModeChest = false;
                GameModeArtifact = true;
                GameModeFlags = false;
                GameModeReveal = false;
                RevealedArtifacts = 0;
                RevealedFlags = 0;
                break;
            case "flags":
                GameModeChest = false;
                GameModeArtifact = false;
                GameModeFlags = true;
                GameModeReveal = false;
                RevealedArtifacts = 0;
                RevealedFlags = 0;
                break;
            case "reveal":
                GameModeChest = false;
                GameModeArtifact = false;
                GameModeFlags = false;
                GameModeReveal = true;
                RevealedArtifacts = 0;
                RevealedFlags = 0;
                break;
            default:
                ResetGameMode();
                break;
        }
        Main.UpdateUI();
    }

    /// <summary>
    /// Clears every mode flag and RevealedFlags; RevealedArtifacts is left as it is.
    /// </summary>
    public void ResetGameMode()
    {
        GameModeChest = false;
        GameModeArtifact = false;
        GameModeFlags = false;
        GameModeReveal = false;
        RevealedFlags = 0;
    }
    /// <summary>
    /// Builds a board from BoardLenght, BoardHeight and the inspector counts on the grid chosen by
    /// LevelType. ChangeLevelType must already have set _tilePool for the same LevelType.
    /// </summary>
    public void CreateBoard()
    {
        switch (LevelType)
        {
            case "hex":
                HexaGrid.Grid.PlacedBombs = 0;
                HexaGrid.Grid.PlacedEmpty = 0;
                HexaGrid.Grid.PlacedArtifacts = 0;
                HexaGrid.Grid.Width = BoardLenght;
                HexaGrid.Grid.Height = BoardHeight;
                HexaGrid.Grid.Elements = new ElementHex[BoardLenght, BoardHeight];
                break;
            case "romb":
                RombGrid.Grid.PlacedBombs = 0;
                RombGrid.Grid.PlacedEmpty = 0;
                RombGrid.Grid.PlacedArtifacts = 0;
                RombGrid.Grid.Width = BoardLenght;
                RombGrid.Grid.Height = BoardHeight;
                RombGrid.Grid.Elements = new ElementRomb[BoardLenght, BoardHeight];
                break;
            case "oct":
                OctaGrid.Grid.PlacedBombs = 0;
                OctaGrid.Grid.PlacedEmpty = 0;
                OctaGrid.Grid.PlacedArtifacts = 0;
                OctaGrid.Grid.Width = BoardLenght;
                OctaGrid.Grid.Height = BoardHeight;
                OctaGrid.Grid.Elements = new ElementOctagon[BoardLenght, BoardHeight];
                break;
            default:
                ClassicGrid.Grid.PlacedBombs = 0;
                ClassicGrid.Grid.PlacedEmpty = 0;
                ClassicGrid.Grid.PlacedArtifacts = 0;
                ClassicGrid.Grid.Width = BoardLenght;
                ClassicGrid.Grid.Height = BoardHeight;
                ClassicGrid.Grid.Elements = new Element[BoardLenght, BoardHeight];
                break;
        }
        RemainingMines = BombsNumber;

        // UpdateUI is raised before the tiles exist, so listeners see the new counts but an empty
        // element array.
        Main.UpdateUI();

        CurrentLives = LivesNumber;

        // Resets the board root's scale to 1 before tiles are placed.
        _tilePool.transform.parent.localScale = new Vector3(1f, 1f, 1f);

        // Takes one pooled tile per cell, columns outer and rows inner, and stores it at
        // Elements[i, j] with a matching Index.
        for (var i = 0; i < BoardLenght; i++)
        {
            for (var j = 0; j < BoardHeight; j++)
            {
                var tile = _tilePool.GetPooledObj();
                switch (LevelType)
                {
                    case "hex":
                        // Hex columns are 0.77 apart and rows 0.9 apart, and odd columns are
                        // raised by 0.44. For example, i = 3, j = 2 gives (2.31, 2.24).
                        tile.transform.position = new Vector3(0.77f * i, 0.9f * j + 0.44f * (i % 2));
                        tile.GetComponent<ElementHex>().Index = new Vector2(i, j);
                        HexaGrid.Grid.Elements[i, j] = tile.GetComponent<ElementHex>();
                        
                        break;
                    case "romb":
                        // Even columns are square cells at x = i / 2 (exact because i is even).
                        // Odd columns are rhombs at x = i / 2f, shifted up half a cell: i = 5, j =
                        // 0 gives (2.5, 0.5).
                        if (i % 2 == 0)
                        {
                            tile.transform.position = new Vector3(i / 2, j);
                            RombGrid.Grid.Elements[i, j] = tile.GetComponent<ElementRomb>();
                            RombGrid.Grid.Elements[i, j].isRomb = false;
                        }
                        else
                        {
                            tile.transform.position = new Vector3(i / 2f, j + 0.5f);
                            RombGrid.Grid.Elements[i, j] = tile.GetComponent<ElementRomb>();
                            RombGrid.Grid.Elements[i, j].isRomb = true;
                            // Rhombs in the last column or top row are marked Disabled and hidden,
                            // so they take no part in play.
                            if (i == BoardLenght - 1 || j == BoardHeight - 1)
                            {
                                RombGrid.Grid.Elements[i, j].Disabled = true;
                                RombGrid.Grid.Elements[i, j].gameObject.SetActive(false);
                            }
                        }

                        tile.GetComponent<ElementRomb>().Index = new Vector2(i, j);
                        // Every rhomb-layout tile has its tap handling, texture and collider reset
                        // after its shape flag is set.
                        RombGrid.Grid.Elements[i, j].DisableTapEvent();
                        RombGrid.Grid.Elements[i, j].ResetTexture();
                        RombGrid.Grid.Elements[i, j].SwitchCollider();

                        break;
                    case "oct":
                        tile.transform.position = new Vector3(i, j);
                        tile.GetComponent<ElementOctagon>().Index = new Vector2(i, j);
                        OctaGrid.Grid.Elements[i, j] = tile.GetComponent<ElementOctagon>();

                        break;
                    default:
                        tile.transform.position = new Vector3(i, j);
                        tile.GetComponent<Element>().Index = new Vector2(i, j);
                        ClassicGrid.Grid.Elements[i, j] = tile.GetComponent<Element>();
                        break;
                }

            }
        }
        // Mode flags are narrowed here, after the tiles exist and before generation, because the
        // generators below depend on them.
        SelectGameMode();
        switch (LevelType)
        {
            case "hex":
                // Order matters: chests or artifacts are placed first, then bombs, then empty
                // cells, and only then are empty cells revealed.
                if (GameModeChest)
                {
                    HexaGrid.Grid.ChestGenerator();
                }
                if (GameModeArtifact)
                {
                    HexaGrid.Grid.ShuffleArtifacts();
                }

                HexaGrid.Grid.ShuffleBombs();
                HexaGrid.Grid.ShuffleEmpty();
                HexaGrid.Grid.RevealEmpty();
                // The scoring copy is taken after all placement and reveal, so it matches the
                // final layout.
                ScoringSystem.ReplicateGrid();

                // Flags mode additionally flood-fills the empty area after the scoring copy is
                // taken.
                if (GameModeFlags)
                {
                    HexaGrid.Grid.FloodFillEmpty();
                }
                break;
            case "oct":
                if (GameModeChest)
                {
                    OctaGrid.Grid.ChestGenerator();
                }
                if (GameModeArtifact)
                {
                    OctaGrid.Grid.ShuffleArtifacts();
                }

                OctaGrid.Grid.ShuffleBombs();
                OctaGrid.Grid.ShuffleEmpty();
                OctaGrid.Grid.RevealEmpty();
                ScoringSystem.ReplicateGrid();

                if (GameModeFlags)
                {
                    OctaGrid.Grid.FloodFillEmpty();
                }
                break;
            case "romb":
                if (GameModeChest)
                {
                    RombGrid.Grid.ChestGenerator();
                }
                if (GameModeArtifact)
                {
                    RombGrid.Grid.ShuffleArtifacts();
                }

                RombGrid.Grid.ShuffleBombs();
                RombGrid.Grid.ShuffleEmpty();
                RombGrid.Grid.RevealEmpty();
                ScoringSystem.ReplicateGrid();

                if (GameModeFlags)
                {
                    RombGrid.Grid.FloodFillEmpty();
                }
                break;
            default:
                if (GameModeChest)
                {
                    ClassicGrid.Grid.ChestGenerator();
                }
                if (GameModeArtifact)
                {
                    ClassicGrid.Grid.ShuffleArtifacts();
                }

                ClassicGrid.Grid.ShuffleBombs();
                ClassicGrid.Grid.ShuffleEmpty();
                ClassicGrid.Grid.RevealEmpty();
                ScoringSystem.ReplicateGrid();

                if (GameModeFlags)
                {
                    ClassicGrid.Grid.FloodFillEmpty();
                }
                break;
        }

        // Powerups are switched off before StartGame, so none carries over from a previous board.
        DisablePowerups();
        StartGame();

        AudioAssistant.Main.PlayMusic("Game");
    }

    /// <summary>
    /// Builds a board from a Level record: size, counts, layout type, game mode, and a per-cell
    /// character map of rocks and disabled cells.
    /// </summary>
    public void ImportBoard(Level importedBoard)
    {
        ResetGame();
        DestroyBoard();
        // LevelType comes from the record before ChangeLevelType, so the pool and grid match the
        // imported layout.
        LevelType = importedBoard.LevelType;
        ChangeLevelType();
        switch (LevelType)
        {

            case "hex":
                HexaGrid.Grid.PlacedBombs = 0;
                HexaGrid.Grid.PlacedEmpty = 0;
                HexaGrid.Grid.PlacedArtifacts = 0;
                HexaGrid.Grid.Width = importedBoard.Width;
                HexaGrid.Grid.Height = importedBoard.Height;
                break;
            case "oct":
                OctaGrid.Grid.PlacedBombs = 0;
                OctaGrid.Grid.PlacedEmpty = 0;
                OctaGrid.Grid.PlacedArtifacts = 0;
                OctaGrid.Grid.Width = importedBoard.Width;
                OctaGrid.Grid.Height = importedBoard.Height;
                break;
            case "romb":
                RombGrid.Grid.PlacedBombs = 0;
                RombGrid.Grid.PlacedEmpty = 0;
                RombGrid.Grid.PlacedArtifacts = 0;
                RombGrid.Grid.Width = importedBoard.Width;
                RombGrid.Grid.Height = importedBoard.Height;
                break;
            default:
                ClassicGrid.Grid.PlacedBombs = 0;
                ClassicGrid.Grid.PlacedEmpty = 0;
                ClassicGrid.Grid.PlacedArtifacts = 0;
                ClassicGrid.Grid.Width = importedBoard.Width;
                ClassicGrid.Grid.Height = importedBoard.Height;
                break;
        }

        // Import level information
        BombsNumber = importedBoard.BombCount;
        // Board size and all counts now come from the record; the inspector values are replaced
        // until the next import.
        BoardHeight = importedBoard.Height;
        BoardLenght = importedBoard.Width;
        EmptyNumber = importedBoard.EmptyCount;
        ArtifactNumber = importedBoard.ArtifactCount;
        FlagNumber = importedBoard.FlagCount;
        LivesNumber = importedBoard.LivesCount;
        ScoreThreshold = importedBoard.ScoreThreshold;
        StarsNumber = importedBoard.StarsNumber;

        // Starting mines and lives are set only after the imported counts are in place.
        RemainingMines = BombsNumber;
        CurrentLives = LivesNumber;
        switch (LevelType)
        {
            case "hex":
                HexaGrid.Grid.Elements = new ElementHex[BoardLenght, BoardHeight];
                break;
            case "oct":
                OctaGrid.Grid.Elements = new ElementOctagon[BoardLenght, BoardHeight];
                break;
            case "romb":
                RombGrid.Grid.Elements = new ElementRomb[BoardLenght, BoardHeight];
                break;
            default:
                ClassicGrid.Grid.Elements = new Element[BoardLenght, BoardHeight];
                break;
        }


        // The record's mode string is stored here and applied by ImportGameMode once the tiles
        // exist.
        GameMode = importedBoard.GameMode;
        Main.UpdateUI();
        // Create blank board

        _tilePool.transform.parent.localScale = new Vector3(1f, 1f, 1f);

        // Same layout and tile placement as CreateBoard. After placing each tile, its character in
        // importedBoard.Board is applied.
        for (var i = 0; i < BoardLenght; i++)
        {
            for (var j = 0; j < BoardHeight; j++)
            {
                var tile = _tilePool.GetPooledObj();
                switch (LevelType)
                {
                    case "hex":
                        tile.transform.position = new Vector3(0.77f * i, 0.9f * j + 0.44f * (i % 2));
                        tile.GetComponent<ElementHex>().Index = new Vector2(i, j);
                        HexaGrid.Grid.Elements[i, j] = tile.GetComponent<ElementHex>();
                        break;
                    case "romb":
                        if (i % 2 == 0)
                        {
                            tile.transform.position = new Vector3(i / 2, j);
                            RombGrid.Grid.Elements[i, j] = tile.GetComponent<ElementRomb>();
                            RombGrid.Grid.Elements[i, j].isRomb = false;
                        }
                        else
                        {
                            tile.transform.position = new Vector3(i / 2f, j + 0.5f);
                            RombGrid.Grid.Elements[i, j] = tile.GetComponent<ElementRomb>();
                            RombGrid.Grid.Elements[i, j].isRomb = true;
                            if (i == BoardLenght - 1 || j == BoardHeight - 1)
                            {
                                RombGrid.Grid.Elements[i, j].Disabled = true;
                                RombGrid.Grid.Elements[i, j].gameObject.SetActive(false);
                            }
                        }
                        tile.GetComponent<ElementRomb>().Index = new Vector2(i, j);
                        RombGrid.Grid.Elements[i, j].DisableTapEvent();
                        RombGrid.Grid.Elements[i, j].ResetTexture();
                        RombGrid.Grid.Elements[i, j].SwitchCollider();
                        break;
                    case "oct":
                        tile.transform.position = new Vector3(i, j);
                        tile.GetComponent<ElementOctagon>().Index = new Vector2(i, j);
                        OctaGrid.Grid.Elements[i, j] = tile.GetComponent<ElementOctagon>();
                        break;
                    default:
                        tile.transform.position = new Vector3(i, j);
                        tile.GetComponent<Element>().Index = new Vector2(i, j);
                        ClassicGrid.Grid.Elements[i, j] = tile.GetComponent<Element>();
                        break;
                }

                switch (LevelType)
                {
                    case "hex":
                        tile.GetComponent<ElementHex>().Index = new Vector2(i, j);
                        HexaGrid.Grid.Elements[i, j] = tile.GetComponent<ElementHex>();
                        // 'r' turns the cell into a rock and 'd' disables it. Any other character
                        // leaves a normal cell for the generators.
                        switch (importedBoard.Board[i, j])
                        {
                            case 'r':
                                HexaGrid.Grid.Elements[i, j].Rock = true;
                                HexaGrid.Grid.Elements[i, j].TurnRock();
                                break;
                            case 'd':
                                HexaGrid.Grid.Elements[i, j].DisableElement();
                                break;
                        }
                        break;
                    case "oct":
                        tile.GetComponent<ElementOctagon>().Index = new Vector2(i, j);
                        OctaGrid.Grid.Elements[i, j] = tile.GetComponent<ElementOctagon>();
                        switch (importedBoard.Board[i, j])
                        {
                            case 'r':
                                OctaGrid.Grid.Elements[i, j].Rock = true;
                                OctaGrid.Grid.Elements[i, j].TurnRock();
                                break;
                            case 'd':
                                OctaGrid.Grid.Elements[i, j].DisableElement();
                                break;
                        }
                        break;
                    case "romb":
                        tile.GetComponent<ElementRomb>().Index = new Vector2(i, j);
                        RombGrid.Grid.Elements[i, j] = tile.GetComponent<ElementRomb>();
                        switch (importedBoard.Board[i, j])
                        {
                            case 'r':
                                RombGrid.Grid.Elements[i, j].Rock = true;
                                RombGrid.Grid.Elements[i, j].TurnRock();
                                break;
                            case 'd':
                                RombGrid.Grid.Elements[i, j].DisableElement();
                                break;
                        }
                        break;
                    default:
                        tile.GetComponent<Element>().Index = new Vector2(i, j);
                        ClassicGrid.Grid.Elements[i, j] = tile.GetComponent<Element>();
                        switch (importedBoard.Board[i, j])
                        {
                            case 'r':
                                ClassicGrid.Grid.Elements[i, j].Rock = true;
                                ClassicGrid.Grid.Elements[i, j].TurnRock();
                                break;
                            case 'd':
                                ClassicGrid.Grid.Elements[i, j].DisableElement();
                                break;
                        }
                        
                        break;
                }

            }
        }
        // The mode is set only after every tile exists and rocks and disabled cells are marked, so
        // generation sees the final board.
        ImportGameMode();
        switch (LevelType)
        {
            case "hex":
                if (GameModeChest)
                {
                    HexaGrid.Grid.ChestGenerator();
                }
                if (GameModeArtifact)
                {
                    HexaGrid.Grid.ShuffleArtifacts();
                }

                HexaGrid.Grid.ShuffleBombs();
                HexaGrid.Grid.ShuffleEmpty();
                HexaGrid.Grid.RevealEmpty();

                if (GameModeFlags)
                {
                    HexaGrid.Grid.FloodFillEmpty();
                }
                break;
            case "romb":
                if (GameModeChest)
                {
                    RombGrid.Grid.ChestGenerator();
                }
                if (GameModeArtifact)
                {
                    RombGrid.Grid.ShuffleArtifacts();
                }

                RombGrid.Grid.ShuffleBombs();
                RombGrid.Grid.ShuffleEmpty();
                RombGrid.Grid.RevealEmpty();

                if (GameModeFlags)
                {
                    RombGrid.Grid.FloodFillEmpty();
                }
                break;
            case "oct":
                if (GameModeChest)
                {
                    OctaGrid.Grid.ChestGenerator();
                }
                if (GameModeArtifact)
                {
                    OctaGrid.Grid.ShuffleArtifacts();
                }

                OctaGrid.Grid.ShuffleBombs();
                OctaGrid.Grid.ShuffleEmpty();
                OctaGrid.Grid.RevealEmpty();

                if (GameModeFlags)
                {
                    OctaGrid.Grid.FloodFillEmpty();
                }
                break;
            default:
                if (GameModeChest)
                {
                    ClassicGrid.Grid.ChestGenerator();
                }
                if (GameModeArtifact)
                {
                    ClassicGrid.Grid.ShuffleArtifacts();
                }

                ClassicGrid.Grid.ShuffleBombs();
                ClassicGrid.Grid.ShuffleEmpty();
                ClassicGrid.Grid.RevealEmpty();

                if (GameModeFlags)
                {
                    ClassicGrid.Grid.FloodFillEmpty();
                }
                break;
        }

        DisablePowerups();
        StartGame();

        AudioAssistant.Main.PlayMusic("Game");
    }

    /// <summary>
    /// Asks PowerupManager to refresh its displayed stock counts.
    /// </summary>
    public void UpdatePowerupAmmount()
    {
        ManagerPowerup.UpdateCount();
    }

    /// <summary>
    /// Clears the flag, hides the shield object and tells PowerupManager to turn the shield off.
    /// </summary>
    public void DisableShield()
    {
        Shield = false;
        ShieldGo.SetActive(false);
        ManagerPowerup.DeactivateShield();
    }

    public void DisableRadar()
    {
        Radar = false;
        ManagerPowerup.DeactivateRadar();
    }

    public void DisableVertical()
    {
        Vertical = false;
        ManagerPowerup.DeactivateVertical();
    }

    public void DisableHorizontal()
    {
        Horizontal = false;
        ManagerPowerup.DeactivateHorizontal();
    }

    public void DisableSquare()
    {
        Square = false;
        ManagerPowerup.DeactivateSquare();
    }

    /// <summary>
    /// Runs the five Disable methods, each of which clears its flag and informs PowerupManager.
    /// </summary>
    public void DisablePowerups()
    {
        DisableRadar();
        DisableShield();
        DisableVertical();
        DisableHorizontal();
        DisableSquare();
    }

    /// <summary>
    /// Counts coins picked up on the current board; ResetCoins zeroes it on each board change.
    /// </summary>
    public void IncrementCoins()
    {
        CoinsCollected++;
    }

    /// <summary>
    /// Reveals a share of cells at the start. It sets the reveal count, flags HeadStart as active,
    /// and lets the grid for LevelType do the revealing.
    /// </summary>
    public void HeadStart()
    {
        var cellCount = BoardHeight * BoardLenght;

        // Integer arithmetic truncates. A 10 × 8 board gives 80 × 15 / 100 = 12 cells; a 9 × 7
        // board gives 945 / 100 = 9.
        ToRevealHeadStart = cellCount * HeadStartPerc / 100;

        HeadStartActive = true;

        switch (LevelType)
        {
            case "hex":
                HexaGrid.Grid.HeadStartReveal();
                break;
            case "romb":
                RombGrid.Grid.HeadStartReveal();
                break;
            case "oct":
                OctaGrid.Grid.HeadStartReveal();
                break;
            default:
                ClassicGrid.Grid.HeadStartReveal();
                break;
        }
    }

    /// <summary>
    /// Public wrappers that raise the tutorial step events, which other scripts cannot raise
    /// themselves.
    /// </summary>
    public void LevelOnePhase1()
    {
        Level_1_Phase_1();
    }

    public void LevelOnePhase2()
    {
        Level_1_Phase_2();
    }

    public void LevelOnePhase3()
    {
        Level_1_Phase_3();
    }
    public void LevelTwoPhase1()
    {
        Level_2_Phase_1();
    }

    public void LevelTwoPhase2()
    {
        Level_2_Phase_2();
    }

    public void LevelTwoPhase3()
    {
        Level_2_Phase_3();
    }

    public void LevelTwoPhase4()
    {
        Level_2_Phase_4();
    }

    public void LevelTwoPhase5()
    {
        Level_2_Phase_5();
    }

    public void LevelThreePhase1()
    {
        Level_3_Phase_1();
    }

    public void LevelThreePhase2()
    {
        Level_3_Phase_2();
    }

    public void LevelThreePhase3()
    {
        Level_3_Phase_3();
    }
    public void LevelThreePhase4()
    {
        Level_3_Phase_4();
    }

    public void LevelThreePhase5()
    {
        Level_3_Phase_5();
    }

    public void LevelThreePhase6()
    {
        Level_3_Phase_6();
    }

    public void LevelThreePhase7()
    {
        Level_3_Phase_7();
    }

    /// <summary>
    /// Raises the tutorial Reset event; it does not check TutorialOption.
    /// </summary>
    public void ResetTutorial()
    {
        Reset();
    }

    /// <summary>
    /// Each Tutorial* popup method returns silently when TutorialOption is off, so its event is
    /// never raised.
    /// </summary>
    public void TutorialFlag()
    {
        if(!TutorialOption)
        {
            return;
        }

        FlagsLevel();
    }

    public void TutorialQuick()
    {
        if (!TutorialOption)
        {
            return;
        }

        QuickLevel();
    }

    public void TutorialRewards()
    {
        if (!TutorialOption)
        {
            return;
        }

        PowerupReward();
    }

    public void TutorialDaily()
    {
        if (!TutorialOption)
        {
            return;
        }

        DailyLevel();
    }

    public void TutorialArtifact()
    {
        if (!TutorialOption)
        {
            return;
        }

        ArtifactLevel();
    }

    public void TutorialChest()
    {
        if (!TutorialOption)
        {
            return;
        }

        ChestLevel();
    }

    public void TutorialReveal()
    {
        if (!TutorialOption)
        {
            return;
        }

        RevealLevel();
    }

    /// <summary>
    /// Raises FinishTutorial whatever TutorialOption is set to.
    /// </summary>
    public void TutorialEnd()
    {
        FinishTutorial();
    }

    /// <summary>
    /// Raises CameraZoom for subscribers that handle the camera.
    /// </summary>
    public void ZoomEvent()
    {
        CameraZoom();
    }

    public delegate void PowerupEvent(string name);
    /// <summary>
    /// Both delegates take no arguments and return nothing; they are the types of the tutorial
    /// events and the UI events above.
    /// </summary>
    public delegate void Tutorial();
    public delegate void UiTransmitter();
}
