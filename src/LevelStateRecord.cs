/*
 * Base asset for level records. It turns key/value lists for five value types, editable in the
 * inspector, into dictionaries on a LevelState. Subclasses override StateName and CreateState and
 * call BaseInit on the new state; the base versions throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class LevelStateRecord : ScriptableObject
{
    [SerializeField] protected List<ItemEntry<int>> _intDictionary;

    [SerializeField] protected List<ItemEntry<float>> _floatDictionary;

    [SerializeField] protected List<ItemEntry<double>> _doubleDictionary;

    [SerializeField] protected List<ItemEntry<bool>> _boolDictionary;

    [SerializeField] protected List<ItemEntry<string>> _stringDictionary;

    public string LevelName = "base";
    /// <summary>
    /// A serializable pair, because Unity's inspector cannot serialize a Dictionary directly.
    /// </summary>
    [Serializable]
    public class ItemEntry<T>
    {
        public string key;
        public T value;
    }

    /// <summary>
    /// Builds a new dictionary in list order. A repeated key makes Dictionary.Add throw
    /// ArgumentException, so every key in one list must be unique.
    /// </summary>
    protected Dictionary<string,T> GenerateDictionary<T>(List<ItemEntry<T>> list)
    {
        Dictionary<string, T> dict = new Dictionary<string, T>();

        foreach (var entry in list)
        {
            dict.Add(entry.key, entry.value);
        }

        return dict;
    }

    /// <summary>
    /// Builds all five typed dictionaries.
    /// </summary>
    public void InitDictionaries(LevelState levelState)
    {
        levelState.IntData = GenerateDictionary(_intDictionary);
        levelState.BoolData = GenerateDictionary(_boolDictionary);
        levelState.StringData = GenerateDictionary(_stringDictionary);
        levelState.FloatData = GenerateDictionary(_floatDictionary);
        levelState.DoubleData = GenerateDictionary(_doubleDictionary);
    }


    public void BaseInit(LevelState levelState)
    {
        InitDictionaries(levelState);
    }

    public virtual string StateName()
    {
        throw new NotImplementedException();
    }

    public virtual LevelState CreateState()
    {
        throw new NotImplementedException();
    }

}
