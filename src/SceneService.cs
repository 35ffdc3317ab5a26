using Assets.Scripts.App.Scene;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneService
{
    private SceneId _currnentScene;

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

    /// <summary>
    /// Only one tracked scene is kept: the previous one is unloaded before the new one is added
    /// additively.
    /// </summary>
    private void LoadScene(SceneId sceneId)
    {
        if (_currnentScene != SceneId.None)
        {
            Debug.Log("UnloadScene " + _currnentScene.ToString());
            SceneManager.UnloadScene(_currnentScene.ToSceneName());
        }

        // Recorded before loading so the next call knows which scene to unload.
        _currnentScene = sceneId;
        Debug.Log("LoadScene " + sceneId.ToString());
        SceneManager.LoadScene(sceneId.ToString(), LoadSceneMode.Additive);
    }
}
