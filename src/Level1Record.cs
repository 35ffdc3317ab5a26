/*
 * An editor-created asset describing the first level. CreateState builds a fresh Level1, fills its
 * five dictionaries through BaseInit, then copies this asset's int and string values and its level
 * and player prefabs into it; the provider finds it by LevelName through StateName.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Level", menuName = "Level/new level 1 state", order = 1)]
public class Level1Record : LevelStateRecord
{
    [SerializeField]
    private int intdata=1;
    [SerializeField]
    private string strdata="sdf";
    [SerializeField]
    private GameObject _levelPrefab;
    [SerializeField]
    private GameObject _playerPrefab;
    public static string LevelType = "Level1";
    public string GetLevelType()
    {
        return LevelType;
    }
    public override string StateName()
    {
        return LevelName;
    }


    public override LevelState CreateState()
    {
        Level1 state = new Level1();
        BaseInit(state);
        state.intdata = intdata;
        state.strdata = strdata;
        state.LevelPrefab=_levelPrefab;
        state.PlayerPrefab=_playerPrefab;
        return state;
    }
}
