/*
 * Keeps the level state chosen by name. LoadLevel creates a fresh state from the provider, then
 * has the scene service load the game scene, and CurrentState returns that state, throwing until
 * one has been loaded.
 */
using System;
using UnityEngine;
using VContainer;

public class LevelManager
{

    private LevelState _currentLevelState = null;

    [Inject] private LevelStateProvider _levelStateProvider;
    [Inject] private SceneService _sceneService;
    public LevelState CurrentState()
    {
        if (_currentLevelState == null)
        {
            throw new NullReferenceException("no level loaded");
        }
        return _currentLevelState;
    }

    public void LoadLevel(string name)
    {
        _currentLevelState = _levelStateProvider.GetLevelStateByName(name);
        _sceneService.LoadGame();
    }
}
