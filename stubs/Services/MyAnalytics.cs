// Stand-in for the game's wrapper of its analytics service: each event is recorded in the log.
using UnityEngine;

public class MyAnalytics : CustomUnitySingletonPersistent<MyAnalytics>
{
    public void TrackCustomEvent(string category, string action, string label, int value)
    {
        Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
    }

    public void TrackUnlockAchievement(string achievement)
    {
        Debug.Log("Analytics: achievement " + achievement);
    }
}
