/*
 * Runtime data for one level: its prefabs and five name-keyed value dictionaries, which a
 * LevelStateRecord fills when it creates the state.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelState
{
    public GameObject LevelPrefab;
    public GameObject PlayerPrefab;
    public Dictionary<string,int> IntData;
    public Dictionary<string,bool> BoolData;
    public Dictionary<string,float> FloatData;
    public Dictionary<string,string> StringData;
    public Dictionary<string,double> DoubleData;
}
