using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The worksheets kept locally: their names and their data as JSON.
/// </summary>
[Serializable]
public class RemoteDataContainer
{
    #region Fields
    public List<string> WorkSheetNames = new List<string>();
    public List<string> WorkSheetData  = new List<string>();
    #endregion
}

/// <summary>
/// Settings of the sheets connection, with the data container it fills.
/// </summary>
public class ConnectionSettings : ScriptableObject
{
    #region Fields
    public RemoteDataContainer DataContainer = new RemoteDataContainer();

    private static ConnectionSettings _instance;

    public static ConnectionSettings Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = CreateInstance<ConnectionSettings>();
            }

            return _instance;
        }
    }
    #endregion
}
