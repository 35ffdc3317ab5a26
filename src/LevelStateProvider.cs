/*
 * An asset listing the level records. GetLevelStateByName returns a newly created state from the
 * first record whose StateName equals the name, and throws ArgumentException if none match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "Level", menuName = "Level/LevelStateProvider", order = 1)]

public class LevelStateProvider : ScriptableObject
{
    public List<LevelStateRecord> records;


    public LevelState GetLevelStateByName(string name)
    {
        foreach (var record in records)
        {
            if (record.StateName() == name)
            {
                return record.CreateState();
            }
        }
        throw new ArgumentException("Level state name: " + name + " not found");
    }
}
