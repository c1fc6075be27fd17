/*
 * Holds a single logging switch. Instance makes one in-memory settings object on first use instead
 * of loading an asset, so its level starts at NONE until code changes the public field.
 */
using UnityEngine;

/// <summary>
/// Settings of the framework scripts: how much they log.
/// </summary>
public class FrameworkSettings : ScriptableObject
{
    #region Fields
    public enum DebugMode
    {
        NONE,
        VERBOSE
    }

    public DebugMode DebugLogLevel = DebugMode.NONE;

    private static FrameworkSettings _instance;

    public static FrameworkSettings Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = CreateInstance<FrameworkSettings>();
            }

            return _instance;
        }
    }
    #endregion
}
