/*
 * Keeps spreadsheet data as parsed JSON rows, with each worksheet held as an array of JsonData
 * rows, in static list form and name-keyed dictionary form, and offers static lookups over them.
 * Data arrives either remotely through AddSpreadSheetList and AddSpreadSheetDictionary, or locally
 * through ComputeSpreadSheetList, which parses the JSON text held by
 * ConnectionSettings.Instance.DataContainer; the dictionary setter and the local path then raise
 * OnDataRetrieved. Save and Load copy that DataContainer, not the parsed rows, to and from
 * PlayerPrefs as Base64 BinaryFormatter output. The Instance getter must run before the static
 * lookups, since it creates the empty collections they read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using LitJson;
using UnityEngine;


public class SheetsDataContainer : ScriptableObject
{
    #region Fields

    /// <summary>
    /// PlayerPrefs key under which the data container is cached.
    /// </summary>
    private const string LOCAL_DATA = "LocalDataForSheetsKappa";

    /// <summary>
    /// Static and shared across the app: the Add methods replace it wholesale, and
    /// ComputeSpreadSheetList appends to it.
    /// </summary>
    public static List<JsonData[]>                   JsonDataList       { get; private set; }
    public static Dictionary<string, JsonData[]>     JsonDataDictionary { get; private set; }
    /// <summary>
    /// Raised after dictionary data is set, whether remotely or locally; the list-only setter does
    /// not raise it.
    /// </summary>
    public static Action                             OnDataRetrieved;

    private static BinaryFormatter _binFormat = new BinaryFormatter();

    private static SheetsDataContainer _instance;

    /// <summary>
    /// Lazy singleton: the first access creates the ScriptableObject in memory and resets both
    /// static collections to empty.
    /// </summary>
    public static SheetsDataContainer Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = CreateInstance<SheetsDataContainer>();
                Init();
            }

            return _instance;
        }
    }

    private static void Init()
    {
        JsonDataList = new List<JsonData[]>();
        JsonDataDictionary = new Dictionary<string, JsonData[]>();
    }

	#endregion

	#region Methods

    /// <summary>
    /// Keeps the caller's list by reference and saves, but Save writes the DataContainer, not this
    /// list.
    /// </summary>
    public void AddSpreadSheetList(List<JsonData[]> data)
    {
        JsonDataList = data;
        Save();
    }

    public void AddSpreadSheetDictionary(Dictionary<string, JsonData[]> data)
    {
        Debug.Log("GoingRemote");
        JsonDataDictionary = data;
        Save();

        if (OnDataRetrieved != null)
        {
            OnDataRetrieved();
        }
    }

    /// <summary>
    /// Parses entry i of DataContainer.WorkSheetData and stores it under name i of WorkSheetNames.
    /// The loop bound comes from the names, so WorkSheetData needs at least as many entries.
    /// Results are appended to the existing collections rather than replacing them.
    /// </summary>
    public void ComputeSpreadSheetList()
    {
        Debug.Log("GoingLocal");

        for (int i = 0; i < ConnectionSettings.Instance.DataContainer.WorkSheetNames.Count; i++)
        {
            Debug.Log("Container Data: " + ConnectionSettings.Instance.DataContainer.WorkSheetData[i]);
			
            // A worksheet that fails to parse is logged and skipped, so the others still load. A
            // name already in the dictionary makes Add throw after the list append, and that array
            // then stays in the list only.
            try
            {
                JsonData[] array = JsonMapper.ToObject <JsonData[]>(ConnectionSettings.Instance.DataContainer.WorkSheetData[i]);
                JsonDataList.Add(array);
                JsonDataDictionary.Add(ConnectionSettings.Instance.DataContainer.WorkSheetNames[i], array);
            }
            catch (Exception e)
            {
                Debug.LogError("[List: " + ConnectionSettings.Instance.DataContainer.WorkSheetNames[i] + " ]Data error: " +
                    "could not parse local data as json. Reason: " + e.Message);
            }
        }  	

        Save();

        if (OnDataRetrieved != null)
        {
            OnDataRetrieved();
        }
    }

    /// <summary>
    /// Clears the caller's list, then collects the key's value as text from each row that has it.
    /// Rows missing the key are skipped, so list positions need not match row numbers, and an
    /// unknown worksheet logs an error and leaves the list empty.
    /// </summary>
    public static void GetColumnData(string worksheetname, string key, List <string> list)
    {
        if (list == null)
        {
            list = new List<string>();
        }
        list.Clear();

        if (!JsonDataDictionary.ContainsKey(worksheetname))
        {
            Debug.LogError("Worksheet name invalid");
        }

        else
        {
            JsonData[] worksheet = JsonDataDictionary[worksheetname];

            for (int i = 0; i < worksheet.Length; i++)
            {
                if (worksheet[i].Keys.Contains(key))
                {
                    list.Add(worksheet[i][key].ToString());
                }
            }
        }
    }

    /// <summary>
    /// Same walk, but each value is parsed as long. A non-numeric cell throws FormatException and
    /// stops the walk, with earlier values already added.
    /// </summary>
    public static void GetColumnData(string worksheetname, string key, List <long> list)
    {
        if (list == null)
        {
            list = new List<long>();
        }
        list.Clear();

        if (!JsonDataDictionary.ContainsKey(worksheetname))
        {
            Debug.LogError("Worksheet name invalid");
        }

        else
        {
            JsonData[] worksheet = JsonDataDictionary[worksheetname];

            for (int i = 0; i < worksheet.Length; i++)
            {
                if (worksheet[i].Keys.Contains(key))
                {
                    list.Add(long.Parse(worksheet[i][key].ToString()));
                }
            }
        }
    }

    /// <summary>
    /// Same walk, parsing each value as int, with the same FormatException behaviour as the long
    /// overload.
    /// </summary>
    public static void GetColumnData(string worksheetname, string key, List <int> list)
    {
        if (list == null)
        {
            list = new List<int>();
        }
        list.Clear();

        if (!JsonDataDictionary.ContainsKey(worksheetname))
        {
            Debug.LogError("Worksheet name invalid");
        }

        else
        {
            JsonData[] worksheet = JsonDataDictionary[worksheetname];

            for (int i = 0; i < worksheet.Length; i++)
            {
                if (worksheet[i].Keys.Contains(key))
                {
                    list.Add(int.Parse(worksheet[i][key].ToString()));
                }
            }
        }
    }    

    public static void GetColumnData(string worksheetname, string key, List <float> list)
    {
        if (list == null)
        {
            list = new List<float>();
        }
        list.Clear();

        if (!JsonDataDictionary.ContainsKey(worksheetname))
        {
            Debug.LogError("Worksheet name invalid");
        }

        else
        {
            JsonData[] worksheet = JsonDataDictionary[worksheetname];

            for (int i = 0; i < worksheet.Length; i++)
            {
                if (worksheet[i].Keys.Contains(key))
                {
                    // Swaps the sheet's decimal point for the current culture's separator before
                    // float.Parse, which uses the current culture. For example, "2.5" becomes
                    // "2,5" under a comma culture and parses as 2.5.
                    list.Add(float.Parse(worksheet[i][key].ToString().Replace(".", NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)));
                }
            }
        }
    }

    /// <summary>
    /// Same as the string overload, with each value stored as a string boxed as object.
    /// </summary>
    public static void GetColumnData(string worksheetname, string key, List <object> list)
    {
        if (list == null)
        {
            list = new List<object>();
        }

        list.Clear();


        if (!JsonDataDictionary.ContainsKey(worksheetname))
        {
            Debug.LogError("Worksheet name invalid");
        }

        else
        {
            JsonData[] worksheet = JsonDataDictionary[worksheetname];

            for (int i = 0; i < worksheet.Length; i++)
            {
                if (worksheet[i].Keys.Contains(key))
                {
                    list.Add(worksheet[i][key].ToString());
                }
            }
        }
    }

    /// <summary>
    /// Finds the first row whose first cell, as text, equals key and returns that row's value
    /// column as JsonData; a matching row without that column returns null. An unknown worksheet
    /// and a key found in no row both fall through to the "Spreadsheet is empty" log and return
    /// null.
    /// </summary>
    public static object GetElement(string worksheet, string key, string value)
    {
        if (!JsonDataDictionary.ContainsKey(worksheet))
        {
            Debug.LogError("Worksheet name invalid");
        }

        else
        {
            JsonData[] worksheetArray = JsonDataDictionary[worksheet];

            for (int i = 0; i < worksheetArray.Length; i++)
            {
                // Treats the row's first property as its id.
                if (worksheetArray[i][0].ToString() == key)
                {
                    if (worksheetArray[i].Keys.Contains(value))
                    {
                        return worksheetArray[i][value];
                    }
                    else
                    {
                        Debug.LogError("Invalid Value");

                        return null;
                    }
                }
            }
        }

        Debug.LogError("Spreadsheet is empty");

        return null;
    }
    
    /// <summary>
    /// Clears the caller's dictionary, then adds one entry per row, keyed by the row's first cell,
    /// with the remaining cells in order as the value list. Rows with an empty first cell are
    /// skipped.
    /// </summary>
    public static void GenerateSheetDictionaryRows(string worksheetname, Dictionary<string, List <object>> dictionary)
    {               
        if (dictionary == null)
        {
            dictionary = new Dictionary<string, List<object>>();
        }

        dictionary.Clear();

        if (!JsonDataDictionary.ContainsKey(worksheetname))
        {
            Debug.LogError("Worksheet name: " + worksheetname + " invalid");
        }

        else
        {
            JsonData[] worksheet = JsonDataDictionary[worksheetname];

            for (int i = 0; i < worksheet.Length; i++)
            {                
                if (worksheet[i][0].ToString().Equals(string.Empty))
                {                    
                    continue;
                }

                string rowKey;

                // A duplicate id gets the lowest free numeric suffix: with "gem" and "gem0"
                // already taken, a third "gem" row is stored as "gem1".
                if (dictionary.ContainsKey(worksheet[i][0].ToString()))
                {
                    int j = 0;
                    while (dictionary.ContainsKey(worksheet[i][0].ToString() + j))
                    {
                        j++;
                    }

                    Debug.LogWarning("The key: '" + worksheet[i][0].ToString() + "' already exists in the dictionary. Renaming it to " + worksheet[i][0].ToString() + j);

                    rowKey = worksheet[i][0].ToString() + j;
                    dictionary.Add(rowKey, new List<object>());
                }
                else
                {
                    rowKey = worksheet[i][0].ToString();
                    dictionary.Add(rowKey, new List<object>());
                }

                // Starts at 1 to skip the id cell; the values added are the JsonData cells
                // themselves, not strings.
                for (int j = 1; j < worksheet[i].Keys.Count; j++)
                {
                    dictionary[rowKey].Add(worksheet[i][j]);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Stores ConnectionSettings' data container rather than the parsed rows, so a later Load
    /// followed by ComputeSpreadSheetList can rebuild the rows from it.
    /// </summary>
    public void Save()
    {
        MemoryStream memStream = new MemoryStream();

        _binFormat.Serialize(memStream, ConnectionSettings.Instance.DataContainer);

        string dataString = Convert.ToBase64String(memStream.ToArray());

        PlayerPrefs.SetString(LOCAL_DATA, dataString);
        PlayerPrefs.Save();
    }

    public void Load()
    {
        string loadedPrefs = PlayerPrefs.GetString(LOCAL_DATA, string.Empty);

        // With nothing stored, it writes the current container instead of loading.
        if (loadedPrefs == string.Empty)
        {
            Save();

            return;
        }
        MemoryStream memStream = new MemoryStream(Convert.FromBase64String(loadedPrefs));

        memStream.Seek(0, SeekOrigin.Begin);
        // Replaces the container in ConnectionSettings; the parsed static collections stay
        // unchanged until ComputeSpreadSheetList runs again.
        ConnectionSettings.Instance.DataContainer = (RemoteDataContainer)_binFormat.Deserialize(memStream);
    }
}
