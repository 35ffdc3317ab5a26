/*
 * Each request unloads the scene this service last loaded, then loads the requested scene by name
 * in additive mode. This way only one scene it manages is open at a time.
 */
using Assets.Scripts.App.Scene;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneService
{
    private SceneId _currentScene;

    public void LoadMainMenu()
    {
        LoadScene(SceneId.MainMenu);
    }

    public void LoadGame()
    {
        LoadScene(SceneId.GameScene);
    }

    public void LoadUI()
    {
        LoadScene(SceneId.UI);
    }

    private void LoadScene(SceneId sceneId)
    {
        // Nothing is unloaded until a scene has been loaded through this service.
        if (_currentScene != SceneId.None)
        {
            Debug.Log("UnloadScene " + _currentScene.ToString());
            SceneManager.UnloadScene(_currentScene.ToSceneName());
        }

        _currentScene = sceneId;
        Debug.Log("LoadScene " + sceneId.ToString());
        // Additive mode leaves scenes that are already open, other than the one just unloaded, in
        // place.
        SceneManager.LoadScene(sceneId.ToString(), LoadSceneMode.Additive);
    }
}
