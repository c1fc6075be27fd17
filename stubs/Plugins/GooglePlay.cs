// Stand-in for the Android Native plug-in: Google Play Games sign-in, achievements and leaderboards, and the rate-us popup; no Google Play services here, so no sign-in succeeds.
using System;
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable CS0067 // results that only a signed-in player would bring are never raised

public enum GPConnectionState
{
    STATE_DISCONNECTED,
    STATE_CONNECTING,
    STATE_CONNECTED
}

public enum GP_ConnectionResultCode
{
    SUCCESS = 0,
    SERVICE_MISSING = 1
}

public class GooglePlayConnectionResult
{
    public GooglePlayConnectionResult(GP_ConnectionResultCode code)
    {
        this.code = code;
    }

    public GP_ConnectionResultCode code { get; private set; }

    public bool IsSuccess
    {
        get { return code == GP_ConnectionResultCode.SUCCESS; }
    }
}

/// <summary>The connection to Google Play Games, a component on its own persistent object.</summary>
public class GooglePlayConnection : MonoBehaviour
{
    private static GooglePlayConnection instance;

    public static GooglePlayConnection Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("GooglePlayConnection");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<GooglePlayConnection>();
            }
            return instance;
        }
    }

    /// <summary>Never connected: there are no Google Play services on this host.</summary>
    public static GPConnectionState state { get; }

    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

    /// <summary>The game services are set up once a player is signed in.</summary>
    public bool isInitialized
    {
        get { return state == GPConnectionState.STATE_CONNECTED; }
    }

    public void connect()
    {
        // There are no Google Play services on this host: the attempt fails.
        if (ActionConnectionResultReceived != null)
            ActionConnectionResultReceived(new GooglePlayConnectionResult(GP_ConnectionResultCode.SERVICE_MISSING));
    }
}

public class GooglePlayResult
{
    public bool isSuccess;
    public string message;
}

public class GP_GamesResult : GooglePlayResult
{
    public string achievementId;
    public string leaderboardId;
}

public enum GPAchievementState
{
    STATE_UNLOCKED = 0,
    STATE_REVEALED = 1,
    STATE_HIDDEN = 2
}

public class GPAchievement
{
    public GPAchievementState state;
}

public class GooglePlayerTemplate
{
    public string name;
}

/// <summary>Google Play Games calls. Each one needs a signed-in player; as none ever is, each does nothing.</summary>
public class GooglePlayManager
{
    private static GooglePlayManager instance;

    public static GooglePlayManager Instance
    {
        get { return instance ?? (instance = new GooglePlayManager()); }
    }

    public static event Action<GooglePlayResult> ActionAchievementsLoaded;
    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
    public static event Action<GP_GamesResult> ActionAchievementUpdated;
    public static event Action<GP_GamesResult> ActionScoreSubmited;

    private readonly Dictionary<string, GPAchievement> loaded = new Dictionary<string, GPAchievement>();

    /// <summary>The signed-in player: none.</summary>
    public GooglePlayerTemplate player
    {
        get { return null; }
    }

    /// <summary>The achievements loaded from Google Play: none.</summary>
    public Dictionary<string, GPAchievement> achievements
    {
        get { return loaded; }
    }

    public GPAchievement GetAchievement(string achievementId)
    {
        GPAchievement a;
        return loaded.TryGetValue(achievementId, out a) ? a : null;
    }

    public void LoadAchievements() { }
    public void LoadLeaderBoards() { }
    public void SubmitScore(string leaderboardId, long score) { }
    public void ShowLeaderBoardsUI() { }
    public void ShowLeaderBoardById(string leaderboardId) { }
    public void UnlockAchievementById(string achievementId) { }
    public void RevealAchievementById(string achievementId) { }
    public void IncrementAchievement(string achievementId, int numsteps) { }
    public void ShowAchievementsUI() { }
}

public enum AndroidDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED,
    CLOSED
}

/// <summary>The native "rate us" dialog. Nobody on this host answers it, so it never completes.</summary>
public class AndroidRateUsPopUp
{
    public event Action<AndroidDialogResult> ActionComplete;

    public static AndroidRateUsPopUp Create(string title, string message, string url)
    {
        Debug.Log("Rate-us popup: " + title + " - " + message + " (" + url + ")");
        return new AndroidRateUsPopUp();
    }
}
