using System;

/// <summary>
/// An achievement or leaderboard: its name in the game and its ids on Google Play and Game Center.
/// </summary>
[Serializable]
public class CustomAchievementTemplate
{
    #region Fields
    public string Name;
    public string GoogleId;
    public string AppleId;
    #endregion
}
