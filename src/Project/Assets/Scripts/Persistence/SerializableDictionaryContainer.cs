/*
 * Wraps a Dictionary and implements Unity's serialization callbacks. Before serialization the
 * pairs are copied into parallel key and value lists, and after deserialization the dictionary is
 * rebuilt from those lists. Callers hand a dictionary in with StoreDictionary and read it back
 * with RetrieveDictionary.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class SerializableDictionaryContainer <TKey,TValue> : ISerializationCallbackReceiver
{
    private List<TKey>   _keys   = new List <TKey>();
    private List<TValue> _values = new List<TValue>();
    private Dictionary<TKey, TValue> _storedDictionary = new Dictionary<TKey, TValue>();

    public void StoreDictionary(Dictionary<TKey, TValue> dict)
    {
        if (dict == null)
        {
            return;
        }

        // Keeps the caller's dictionary itself rather than a copy, so later changes by the caller
        // show up here. A null argument is ignored and the old contents stay.
        _storedDictionary = dict;
    }

    /// <summary>
    /// Returns the stored dictionary by reference; the empty fallback covers only a null field and
    /// is not kept.
    /// </summary>
    public Dictionary<TKey, TValue> RetrieveDictionary()
    {
        if (_storedDictionary != null)
        {
            return _storedDictionary;
        }

        return new Dictionary<TKey, TValue>();
    }

    public void OnBeforeSerialize()
    {
        // Clears the lists first so repeated serialization does not append duplicates; pair order
        // follows the dictionary's enumeration.
        _keys.Clear();
        _values.Clear();

        foreach(KeyValuePair<TKey,TValue> pair in _storedDictionary)
        {
            _keys.Add(pair.Key);
            _values.Add(pair.Value);
        }
    }

    public void OnAfterDeserialize()
    {
        if (_keys.Count != _values.Count)
        {
            Debug.Log("WARNING!!! Values.count not the same as Keys.Count!");
        }

        _storedDictionary = new Dictionary<TKey, TValue>();
        // With mismatched counts only the first Min pairs are rebuilt, so 3 keys and 2 values give
        // 2 entries. A duplicate key makes Add throw.
        for (int i = 0; i < Math.Min(_keys.Count, _values.Count); i++)
        {
            _storedDictionary.Add(_keys[i], _values[i]);
        }
    }
}

[Serializable]
public class DictionaryContainerOfStringAndInt : SerializableDictionaryContainer<string, int>
{}

[Serializable]
public class DictionaryContainerOfStringAndBool : SerializableDictionaryContainer<string, bool>
{}

[Serializable]
public class DictionaryContainerOfStringAndString : SerializableDictionaryContainer<string, string>
{}

[Serializable]
public class DictionaryStringTimedOffer : SerializableDictionaryContainer<string, DateTime>
{}
