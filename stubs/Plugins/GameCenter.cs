// Stand-in for the iOS Native plug-in: Game Center sign-in, achievements and leaderboards, and the rate-us popup; no Game Center here, so no sign-in succeeds.
using System;
using UnityEngine;

#pragma warning disable CS0067 // results that only a signed-in player would bring are never raised

public class ISN_Result
{
    public ISN_Result(bool succeeded)
    {
        IsSucceeded = succeeded;
    }

    public bool IsSucceeded { get; private set; }
}

public class GK_Player
{
    public string Id;
    public string Alias;
}

public class GK_AchievementTemplate
{
    public string Id;
    public float Progress;
}

public class GK_AchievementProgressResult : ISN_Result
{
    public GK_AchievementProgressResult(bool succeeded, GK_AchievementTemplate achievement) : base(succeeded)
    {
        Achievement = achievement;
    }

    public GK_AchievementTemplate Achievement { get; private set; }
}

/// <summary>Game Center calls. Each one needs a signed-in player; as none ever is, each does nothing.</summary>
public static class GameCenterManager
{
    public static event Action<ISN_Result> OnAuthFinished;
    public static event Action<ISN_Result> OnAchievementsLoaded;
    public static event Action<GK_AchievementProgressResult> OnAchievementsProgress;
    public static event Action<ISN_Result> OnScoreSubmitted;

    /// <summary>Signed in and set up: never.</summary>
    public static bool IsInitialized
    {
        get { return false; }
    }

    /// <summary>The signed-in player: none.</summary>
    public static GK_Player Player
    {
        get { return null; }
    }

    /// <summary>Signs the player in: there is no Game Center here, so it fails.</summary>
    public static void Init()
    {
        if (OnAuthFinished != null)
            OnAuthFinished(new ISN_Result(false));
    }

    /// <summary>The progress reported for an achievement: none loaded, so 0.</summary>
    public static float GetAchievementProgress(string achievementId)
    {
        return 0f;
    }

    public static void ReportScore(long score, string leaderboardId) { }
    public static void ShowLeaderboards() { }
    public static void ShowLeaderboard(string leaderboardId) { }
    public static void SubmitAchievement(float percent, string achievementId) { }
    public static void ShowAchievements() { }
}

public enum IOSDialogResult
{
    YES,
    NO,
    RATED,
    REMIND,
    DECLINED
}

/// <summary>The native "rate us" dialog. Nobody on this host answers it, so it never completes.</summary>
public class IOSRateUsPopUp
{
    public event Action<IOSDialogResult> OnComplete;

    public static IOSRateUsPopUp Create(string title, string message)
    {
        Debug.Log("Rate-us popup: " + title + " - " + message);
        return new IOSRateUsPopUp();
    }
}
