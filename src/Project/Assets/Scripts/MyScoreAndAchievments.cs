/*
 * Wraps the two mobile game services behind one set of name-based calls: on an iPhone player it
 * talks to Game Center, on Android to Google Play games, and on other platforms the connect,
 * submit, display, unlock and increment calls do nothing. Connect starts sign-in, and on Android a
 * successful connection copies the player's name and then loads achievements and leaderboards. The
 * two load callbacks set the private flags that later calls check before touching leaderboards or
 * achievement lookups. Public calls take a display name, search the Achievements or Leaderboards
 * list for the first entry with that Name, and pass its GoogleId or AppleId to the platform API,
 * while unlocks are also reported to MyAnalytics.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// Used for scores and achievments.
/// </summary>
public class MyScoreAndAchievments : CustomUnitySingletonPersistent<MyScoreAndAchievments>
{
    #region Fields
    /// <summary>
    /// Public list, so Unity can fill it in the Inspector. Each entry maps an achievement's display
    /// Name to its GoogleId and AppleId, and lookups take the first exact Name match, so a
    /// duplicate name hides later entries.
    /// </summary>
    public List <CustomAchievementTemplate> Achievements;
    /// <summary>
    /// Same template type as Achievements, used as the leaderboard table: SubmitScoreToLeaderboard
    /// and DisplayLeaderboards match on Name and use GoogleId or AppleId.
    /// </summary>
    public List<CustomAchievementTemplate> Leaderboards;

    /// <summary>
    /// Stays "Player" until a successful Google Play connection overwrites it with the signed-in
    /// player's name; Game Center sign-in does not change it.
    /// </summary>
    public string PlayerName = "Player";
    public bool Enabled = true;

    /// <summary>
    /// Assigned only in the Google Play connection callback, so it is unset before a successful
    /// Android sign-in.
    /// </summary>
    public GooglePlayerTemplate PlayerInfoGoogle;

    /// <summary>
    /// Set when Google Play achievements load successfully and never reset here; GetAchievement and
    /// GetAchievementDictionaryGoogle return null while it is false.
    /// </summary>
    private bool _isAchievmentsInitialized = false;
    /// <summary>
    /// Set when Google Play leaderboards load successfully; the Android submit and display calls
    /// return silently while it is false.
    /// </summary>
    private bool _isLeaderboardsLoaded = false;
    #endregion

    #region Methods

    /// <summary>
    /// Registers the Game Center achievement listeners at wake-up on iPhone, before any sign-in, so
    /// loads and progress reports raised after Connect reach this object. The Google listeners are
    /// added later, and only after a successful connection.
    /// </summary>
    protected override void CustomAwake()
    {
        if (FrameworkSettings.Instance.DebugLogLevel == FrameworkSettings.DebugMode.VERBOSE)
        {
            Debug.Log("VerboseOutPut");
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameCenterManager.OnAchievementsLoaded           += OnAchievementsLoadedGameCenter;
            GameCenterManager.OnAchievementsProgress         += OnAchievProgressGameCenter;
        }
    }

    /// <summary>
    /// Starts platform sign-in. On iPhone the auth handler is subscribed before Init so the result
    /// cannot arrive before anyone listens.
    /// </summary>
    public void Connect()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            GameCenterManager.OnAuthFinished += OnAuthIosFinished;
            GameCenterManager.Init();
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            ConnectToGooglePlay();
        }
    }

    /// <summary>
    /// Only logs the Game Center sign-in outcome; later calls check readiness through
    /// GameCenterManager.IsInitialized, not through state kept here.
    /// </summary>
    private void OnAuthIosFinished(ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            Debug.Log("[IOS] Game Center SUCCESS : ID: " + GameCenterManager.Player.Id + " Alias: " + GameCenterManager.Player.Alias);
        }
        else
        {
            Debug.Log("[IOS] Game Center Login failed");
        }
    }

    /// <summary>
    /// Returns early when already connected, so no handler is added and the achievement and
    /// leaderboard loads are not rerun. Otherwise the result handler is subscribed before connect()
    /// so the result is caught.
    /// </summary>
    private void ConnectToGooglePlay()
    {
        if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
        {
            return;
        }

        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;

        Debug.Log("Attemtping to connect to google game services");

        GooglePlayConnection.Instance.connect();
    }

    private void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {
        // Unsubscribes first, so this handler runs once per connect attempt.
        GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

        if (result.IsSuccess)
        {
            Debug.Log("Connected to google play services!");
            Debug.Log("Retrieving player info ... ");

            PlayerInfoGoogle = GooglePlayManager.Instance.player;
            PlayerName = PlayerInfoGoogle.name;

            // Each load handler is subscribed just before its load call and removes itself when it
            // fires. The achievement-updated handler stays subscribed so it sees every later
            // update.
            GooglePlayManager.ActionAchievementsLoaded  += OnGoogleAchievmentsLoaded;
            GooglePlayManager.Instance.LoadAchievements();
            GooglePlayManager.ActionLeaderboardsLoaded  += OnGoogleLeaderBoardsLoaded;
            GooglePlayManager.Instance.LoadLeaderBoards();
            GooglePlayManager.ActionAchievementUpdated  += OnAchievementsUpdatedGoogle;
        }
        else
        {
            Debug.Log("Connection to google play services failed with code: " + result.code);
        }
    }

    /// <summary>
    /// Tracks only updates that succeeded and whose achievement, looked up in the loaded set, is
    /// now unlocked. Before achievements have loaded, GetAchievement returns null and nothing is
    /// tracked.
    /// </summary>
    private void OnAchievementsUpdatedGoogle(GP_GamesResult result)
    {        
        // If achievement has been unlocked.
        if (result.isSuccess && GetAchievement(result.achievementId) != null && GetAchievement(result.achievementId).state == GPAchievementState.STATE_UNLOCKED)
        {
            // Track this achievement.
            MyAnalytics.Instance.TrackUnlockAchievement(result.achievementId);
        }
    }
 
    /// <summary>
    /// One-shot handler: it removes itself, and on success it opens the gate for leaderboard
    /// submits and displays. On failure the flag stays false.
    /// </summary>
    private void OnGoogleLeaderBoardsLoaded(GooglePlayResult result)
    {
        GooglePlayManager.ActionLeaderboardsLoaded -= OnGoogleLeaderBoardsLoaded;

        if (result.isSuccess)
        {
            _isLeaderboardsLoaded = true;
        }
    }

    /// <summary>
    /// Removes itself after one result, matching the one subscription SubmitScoreToLeaderboard adds
    /// per submit.
    /// </summary>
    private void OnAndroidScoreSubmited(GP_GamesResult result)
    {
        GooglePlayManager.ActionScoreSubmited -= OnAndroidScoreSubmited;

        string leaderboardId = result.leaderboardId;
        string message       = result.message;

        Debug.Log("Score Submit Result for leaderboard " + leaderboardId + " :" + message);
    }

    /// <summary>
    /// One-shot handler; on success GetAchievement and GetAchievementDictionaryGoogle start
    /// returning data.
    /// </summary>
    private void OnGoogleAchievmentsLoaded(GooglePlayResult result)
    {   
        GooglePlayManager.ActionAchievementsLoaded -= OnGoogleAchievmentsLoaded;

        if (result.isSuccess)
        {
            Debug.Log("Succesfully loaded ggl play achievements");
            _isAchievmentsInitialized = true;
        }
        else
        {
            Debug.Log("failed loading ggl play achievements");
        }
    }

    /// <summary>
    /// Game Center counterpart of OnAndroidScoreSubmited: it removes itself after one result and
    /// only logs.
    /// </summary>
    private void OnGameCenterScoreSubmited(ISN_Result result)
    {
        GameCenterManager.OnScoreSubmitted -= OnGameCenterScoreSubmited;

        if (result.IsSucceeded)
        {
            Debug.Log("Score Submited GameCenter");
        }
        else
        {
            Debug.Log("Score Submit Failed GameCenter");
        }
    }

    /// <summary>
    /// Only logs, and no flag is set, so the achievement lookups in this class stay Google-only.
    /// </summary>
    private void OnAchievementsLoadedGameCenter(ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            Debug.Log("Achievements were loaded from IOS Game Center");
        }
    }

    /// <summary>
    /// Progress is a percentage, so 100 or more means complete and is tracked as an unlock.
    /// Example: IncrementAchievementBy steps of 25 reach 100 on the fourth report.
    /// </summary>
    private void OnAchievProgressGameCenter(GK_AchievementProgressResult result)
    {
        if (result.IsSucceeded  &&   result.Achievement.Progress >= 100.0f)
        {
            MyAnalytics.Instance.TrackUnlockAchievement(result.Achievement.Id);
        }
    }

    /// <summary>
    /// Looks up leaderboardName in Leaderboards and submits score under the matching platform id.
    /// On Android nothing happens until leaderboards have loaded, and on iPhone until Game Center
    /// is initialized. A name with no match only logs.
    /// </summary>
    public void SubmitScoreToLeaderboard(int score, string leaderboardName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!_isLeaderboardsLoaded)
            {
                return;
            }

            for (int i = 0; i < Leaderboards.Count; i++)
            {
                if (Leaderboards[i].Name == leaderboardName)
                {
                    // Subscribed right before the submit; OnAndroidScoreSubmited removes it when
                    // the result arrives.
                    GooglePlayManager.ActionScoreSubmited += OnAndroidScoreSubmited;
									
                    GooglePlayManager.Instance.SubmitScore(Leaderboards[i].GoogleId, score);

                    return;
                }
            }

            Debug.Log("Could not find leaderboard by name");
        }


        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameCenterManager.IsInitialized)
            {
                return;
            }

            for (int i = 0; i < Leaderboards.Count; i++)
            {
                if (Leaderboards[i].Name == leaderboardName)
                {
                    GameCenterManager.OnScoreSubmitted += OnGameCenterScoreSubmited;
                    GameCenterManager.ReportScore(score, Leaderboards[i].AppleId);

                    return;
                }
            }

            Debug.Log("Could not find leaderboard by name");
        }
    }

    /// <summary>
    /// Shows all of our leaderboards.
    /// </summary>
    public void DisplayLeaderboard()
    {
        // Android shows the leaderboard list only after leaderboards have loaded; iPhone needs
        // Game Center initialized.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!_isLeaderboardsLoaded)
            {
                return;
            }

            GooglePlayManager.Instance.ShowLeaderBoardsUI();
        }


        if (Application.platform == RuntimePlatform.IPhonePlayer &&
            GameCenterManager.IsInitialized)
        {
            GameCenterManager.ShowLeaderboards();
        }
    }

    /// <summary>
    /// Shows one leaderboard chosen by display name, with the same readiness gates and first-match
    /// lookup as SubmitScoreToLeaderboard.
    /// </summary>
    public void DisplayLeaderboards(string leaderboardName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!_isLeaderboardsLoaded)
            {
                return;
            }

            for (int i = 0; i < Leaderboards.Count; i++)
            {
                if (Leaderboards[i].Name == leaderboardName)
                {
                    GooglePlayManager.Instance.ShowLeaderBoardById(Leaderboards[i].GoogleId);
                    return;
                }
            }

            Debug.Log("Could not find leaderboard by name");
        }


        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameCenterManager.IsInitialized)
            {
                return;
            }

            for (int i = 0; i < Leaderboards.Count; i++)
            {
                if (Leaderboards[i].Name == leaderboardName)
                {
                    GameCenterManager.ShowLeaderboard(Leaderboards[i].AppleId);
                    return;
                }
            }

            Debug.Log("Could not find leaderboard by name");
        }
    }

    /// <summary>
    /// Checks only the load flag, not the platform. That flag is set only on the Android path, so
    /// on iPhone this always returns null, and callers must handle null.
    /// </summary>
    public Dictionary <string, GPAchievement> GetAchievementDictionaryGoogle()
    {
        return (_isAchievmentsInitialized) ? GooglePlayManager.Instance.achievements : null;
    }

    /// <summary>
    /// Same gate for a single achievement; OnAchievementsUpdatedGoogle relies on it to decide
    /// whether to track an update.
    /// </summary>
    public GPAchievement GetAchievement(string achievementId)
    {
        return (_isAchievmentsInitialized) ? GooglePlayManager.Instance.GetAchievement(achievementId) : null;
    }   
   
    /// <summary>
    /// Unlocks by display name and tracks the unlock in analytics as soon as the request is sent,
    /// without waiting for a service result. Android checks GooglePlayConnection.isInitialized
    /// rather than the achievements-loaded flag; iPhone unlocks by submitting 100 percent progress.
    /// </summary>
    public void UnlockAchievement(string achievName)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!GooglePlayConnection.Instance.isInitialized)
            {
                Debug.Log("not signed in");
                return;
            }

            for (int i = 0; i < Achievements.Count; i++)
            {
                if (Achievements[i].Name == achievName)
                {
                    GooglePlayManager.Instance.UnlockAchievementById(Achievements[i].GoogleId);
                    MyAnalytics.Instance.TrackUnlockAchievement(achievName);
                    return;
                }
            }

            Debug.Log("Could not find achievement by name");
        }


        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameCenterManager.IsInitialized)
            {
                Debug.Log("not signed in");
                return;
            }

            for (int i = 0; i < Achievements.Count; i++)
            {
                if (Achievements[i].Name == achievName)
                {
                    GameCenterManager.SubmitAchievement(100.0f, Achievements[i].AppleId);
                    MyAnalytics.Instance.TrackUnlockAchievement(achievName);
                    return;
                }
            }

            Debug.Log("Could not find achievement by name");
        }
    }

    /// <summary>
    /// Android-only. It reveals a hidden Google Play achievement by display name and reports
    /// through TrackUnlockAchievement, the same analytics call used for unlocks.
    /// </summary>
    private void RevealHiddenAchievement(string achievName)
    {
        if (!GooglePlayConnection.Instance.isInitialized)
        {
            Debug.Log("not signed in");
            return;
        }

        for (int i = 0; i < Achievements.Count; i++)
        {
            if (Achievements[i].Name == achievName)
            {
                GooglePlayManager.Instance.RevealAchievementById(Achievements[i].GoogleId);
                MyAnalytics.Instance.TrackUnlockAchievement(achievName);
                return;
            }
        }

        Debug.Log("Could not find achievement by name");        
    }

    /// <summary>
    /// Advances an achievement by amount out of maxIterations. Android passes amount straight to
    /// Google's step counter, while iPhone converts it to a percentage and adds it to the current
    /// Game Center progress. Example: amount 1 and maxIterations 4 give 25 percent per call, so
    /// four calls reach 100.
    /// </summary>
    public void IncrementAchievementBy(string achievName, int amount, int maxIterations)
    {
        float percentPerIteration = ((float)amount / (float)maxIterations)*100.0f ; 

        // Caps a single step at 100 percent: amount 5 with maxIterations 2 gives 250, which is cut
        // to 100. The sum submitted below is not capped.
        if (percentPerIteration > 100.0f)
        {
            percentPerIteration = 100.0f;
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (!GooglePlayConnection.Instance.isInitialized)
            {
                Debug.Log("not signed in");
                return;
            }

            for (int i = 0; i < Achievements.Count; i++)
            {
                if (Achievements[i].Name == achievName)
                {
                    GooglePlayManager.Instance.IncrementAchievement(Achievements[i].GoogleId, amount);
                    return;
                }
            }

            Debug.Log("Could not find achievement by name");
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameCenterManager.IsInitialized)
            {
                Debug.Log("GameCenterNotInitialized");
                return;
            }

            for (int i = 0; i < Achievements.Count; i++)
            {
                if (Achievements[i].Name == achievName)
                {
                    // Reads the current progress and submits it plus one step; for example, 50
                    // plus 25 submits 75.
                    GameCenterManager.SubmitAchievement(GameCenterManager.GetAchievementProgress(Achievements[i].AppleId) + percentPerIteration, Achievements[i].AppleId);
                    return;
                }
            }

            Debug.Log("Could not find achievement by name");
        }
    }  

    /// <summary>
    /// Opens the platform's achievements screen, but only once signed in.
    /// </summary>
    public void DisplayAllPlayerAchievements()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!GooglePlayConnection.Instance.isInitialized)
            {
                Debug.Log("not signed in");
                return;
            }

            GooglePlayManager.Instance.ShowAchievementsUI();
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!GameCenterManager.IsInitialized)
            {
                Debug.Log("Gamecenter not initialized");
                return;
            }

            GameCenterManager.ShowAchievements();
        }
    }

    #endregion

    #region Main
    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update () {
		
	}
	#endregion
}
