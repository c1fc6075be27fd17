/*
 * Makes the daily event available once 24 hours have passed since the stored login time. Start
 * seeds that time on the very first run, then compares it with now. It either enables the daily at
 * once or schedules it for the remaining seconds. Winning the daily stores a new time.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;


public class CustomTimer : MonoBehaviour
{

    public DateTime LastSuccesfullLoadTime;
    public DateTime CurrentTime;
    public TimeSpan TimeDifference;

    public bool EventCompleted;
    
    public delegate void DailyEvent();
    public static event DailyEvent EventTime;
    private void OnEnable()
    {
        Main.DailyWon += ResetTimer; 
    }

    void OnDisable()
    {
        Main.DailyWon -= ResetTimer;
    }
    void Start()
    {

        // FirstLogin false means no time has been saved yet; it is set to true once the first time
        // is stored.
        if (!CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.FirstLogin)
        {
            CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.FirstLogin = true;
            CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.LastLoginTime = DateTime.Now;
            CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveGameData();
        }
        
        LoadTimer();
        UpdateCurrentTime();
        CheckTime();
    }

    public void ResetTimer()
    {
        // Only the saved time changes; a countdown already scheduled by CheckTime keeps running.
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.LastLoginTime = DateTime.Now;
        CustomUnitySingletonPersistent<PersistenceManager>.Instance.SaveGameData();
    }

    public void LoadTimer()
    {
        
        LastSuccesfullLoadTime = CustomUnitySingletonPersistent<PersistenceManager>.Instance.GameData.LastLoginTime;
    }

    public void UpdateCurrentTime()
    {
        CurrentTime = DateTime.Now;
    }

    void EnableDaily()
    {
        Main.Instance.EnableDaily();
    }

    public void CheckTime()
    {
        
        TimeDifference = CurrentTime - LastSuccesfullLoadTime;

        // 86400 seconds is 24 hours. Exactly 24 hours falls through to the scheduled branch with a
        // zero delay.
        if (TimeDifference.TotalSeconds > 86400)
        {
            Main.Instance.EnableDaily();
        }
        else
        {
            // Example: 20 hours elapsed is 72000 seconds, so EnableDaily runs 14400 seconds later.
            // Invoke finds the method by name and counts scaled time, so renaming EnableDaily or
            // changing Time.timeScale affects when, or whether, it fires.
            Invoke("EnableDaily", 86400.0f - (float) TimeDifference.TotalSeconds);
        }
    }

}
