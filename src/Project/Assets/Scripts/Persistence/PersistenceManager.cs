/*
 * Holds two serializable save objects, player progress and general game flags, and stores each in
 * PlayerPrefs under its own key as a Base64 string of BinaryFormatter output. PersistenceManager
 * creates fresh defaults at wake-up. LoadProgress and LoadGameData then either replace those
 * defaults with the stored copy or, when no key exists yet, write the defaults out, so a load must
 * run before the objects reflect stored data. Callers change fields through the PlayerProgress and
 * GameData getters and then call the matching Save method, while a separate PlayerPrefs int
 * records whether a quit has happened yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

/// <summary>
/// BinaryFormatter writes every field, so renaming, removing or retyping a field can make older
/// saved strings fail to deserialize.
/// </summary>
[System.Serializable]
public class PlayerSaveGameData
{
    #region Fields
    public int TotalCoins = 0;
    public int TotalStars = 0;
    public int ShieldCount = 0;
    public int RadarCount = 0;
    public int HorizontalCount = 0;
    public int VerticalCount = 0;
    public int SquareCount = 0;
    /// <summary>
    /// Four worlds, with only the first open on a fresh save.
    /// </summary>
    public bool[] WorldsUnlocked = new bool[] {true, false, false, false};
    /// <summary>
    /// Starts as 116 zero entries on a fresh save.
    /// </summary>
    public List<int>LevelsProgress = new List<int>(new int[116]); 
    public DictionaryContainerOfStringAndInt StringIntDictionary = new DictionaryContainerOfStringAndInt(); 
    #endregion
}

[System.Serializable]
public class GameDataObject
{
    #region Fields
    public DateTime LastLoginTime;

    public bool TutorialDone             = false;  
    public int TutorialLevel;                       // If we need to step in as a dev for a more specific level     
                                            
    public bool FirstLogin               = false; 
    public bool FirstChest               = false;
    public bool FirstArtifact            = false;
    public bool FirstReveal              = false; 
    public bool ShowDoneAll              = false; 
    public bool HeadStartFreeUsed        = false;
                                            
    public DictionaryContainerOfStringAndBool SalesDictionary   = new DictionaryContainerOfStringAndBool();
    public DictionaryStringTimedOffer TimedOffersDictionary     = new DictionaryStringTimedOffer();
    #endregion
}

public class PersistenceManager : CustomUnitySingletonPersistent<PersistenceManager>
{
    /// <summary>
    /// Static, so every save and load call shares it; the two keys below keep the two objects in
    /// separate PlayerPrefs entries.
    /// </summary>
    private static BinaryFormatter _binFormat = new BinaryFormatter();
    private const string           PLAYER_PROGRESS = "PlayerProgress";
    private const string           GAME_DATA       = "GameData";

    private PlayerSaveGameData _saveData;
    private GameDataObject     _gameData;

    /// <summary>
    /// Used as the PlayerPrefs key for the first-time flag; changing its value loses the stored
    /// flag.
    /// </summary>
    [HideInInspector]
    public string FIRST_TIME = "firstTimeInGame";
    /// <summary>
    /// 1 means no quit has been recorded: the key defaults to 1 and is set to 0 only in
    /// OnApplicationQuit, so the first run reads 1 and later runs read 0.
    /// </summary>
    [HideInInspector]
    public int IsFirstTime = 1;

    public PlayerSaveGameData PlayerProgress
    {
        get { return _saveData; }
    }

    public GameDataObject     GameData
    {
        get { return _gameData; }
    }

    /// <summary>
    /// Starts both objects at their defaults so the getters return objects even before any load.
    /// </summary>
    protected override void CustomAwake()
    {
        base.CustomAwake();
        _gameData = new GameDataObject();
        _saveData = new PlayerSaveGameData();
        IsFirstTime = PlayerPrefs.GetInt(FIRST_TIME, 1);
        if (FrameworkSettings.Instance.DebugLogLevel == FrameworkSettings.DebugMode.VERBOSE)
        {
            print("First Time In Game?: " + IsFirstTime);
        }
    }

    /// <summary>
    /// Ends first-time status only at quit, so a run that ends without OnApplicationQuit leaves the
    /// flag at 1.
    /// </summary>
    public void OnApplicationQuit()
    {
        PlayerPrefs.SetInt(FIRST_TIME, 0);
    }

    /// <summary>
    /// Serializes _saveData to bytes and then to Base64, because PlayerPrefs stores strings;
    /// PlayerPrefs.Save writes the result out right away.
    /// </summary>
    public void SaveProgress()
    {
        MemoryStream memStream = new MemoryStream();
        _binFormat.Serialize(memStream, _saveData);

        string dataString = Convert.ToBase64String(memStream.ToArray());

        if (FrameworkSettings.Instance.DebugLogLevel == FrameworkSettings.DebugMode.VERBOSE)
        {
            Debug.Log("Attempting to save progress");
        }
        
        PlayerPrefs.SetString(PLAYER_PROGRESS, dataString);

        if (FrameworkSettings.Instance.DebugLogLevel == FrameworkSettings.DebugMode.VERBOSE)
        {
            Debug.Log("Saved to: PlayerPrefs");
        }
        
        PlayerPrefs.Save();
    }

    public void LoadProgress()
    {
        string loadedPrefs = PlayerPrefs.GetString(PLAYER_PROGRESS, string.Empty);

        // With no stored string, it keeps the in-memory defaults and writes them, so the next load
        // finds a save.
        if (loadedPrefs == string.Empty)
        {
            if (FrameworkSettings.Instance.DebugLogLevel == FrameworkSettings.DebugMode.VERBOSE)
            {
                Debug.Log("[PlayerProgress]No Savegame found so let's create a default one");
            }

            SaveProgress();

            return;
        }

        // Replaces _saveData wholesale and drops any unsaved in-memory changes. A corrupt string
        // throws from FromBase64String or Deserialize.
        MemoryStream memStream = new MemoryStream(Convert.FromBase64String(loadedPrefs));
        memStream.Seek(0, SeekOrigin.Begin);
        _saveData              = (PlayerSaveGameData)_binFormat.Deserialize(memStream);
    }

    /// <summary>
    /// Same scheme as SaveProgress, applied to the game-flags object under its own key.
    /// </summary>
    public void SaveGameData()
    {
        MemoryStream memStream = new MemoryStream();
        _binFormat.Serialize(memStream, _gameData);

        string dataString = Convert.ToBase64String(memStream.ToArray());

        if (FrameworkSettings.Instance.DebugLogLevel == FrameworkSettings.DebugMode.VERBOSE)
        {
            Debug.Log("Attempting to save game data");
        }
        
        PlayerPrefs.SetString(GAME_DATA, dataString);

        if (FrameworkSettings.Instance.DebugLogLevel == FrameworkSettings.DebugMode.VERBOSE)
        {
            Debug.Log("Saved to: PlayerPrefs");
        }
        
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Same first-run and replace rules as LoadProgress, applied to _gameData.
    /// </summary>
    public void LoadGameData()
    {
        string loadedPrefs = PlayerPrefs.GetString(GAME_DATA, string.Empty);

        if (loadedPrefs == string.Empty)
        {
            if (FrameworkSettings.Instance.DebugLogLevel == FrameworkSettings.DebugMode.VERBOSE)
            {
                Debug.Log("[GameData]No Savegame found so let's create a default one");
            }
            SaveGameData();

            return;
        }

        MemoryStream memStream = new MemoryStream(Convert.FromBase64String(loadedPrefs));
        memStream.Seek(0, SeekOrigin.Begin);
        _gameData              = (GameDataObject)_binFormat.Deserialize(memStream);
    }
}
