/*
 * On Awake, spawns the current level's player prefab as a child of spawnPostion through the
 * container, so the player's injected fields are filled.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class PlayerSpawner : LevelObject
{
    public Transform spawnPostion;

    private void Awake()
    {
        LevelState level = levelManager.CurrentState();
        _container.Instantiate(level.PlayerPrefab, spawnPostion);
    }
}
