/*
 * At scene start, instantiates the loaded level's prefab under this object through the container,
 * so the prefab's injected fields are filled.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class LevelCreator : MonoBehaviour
{

    [Inject] private LevelStateProvider LevelStateProvider;
    [Inject] private LevelManager LevelManager;
    [Inject] IObjectResolver _container;
    private GameObject levelInstance;


    private void Start()
    {
        // The cast requires the loaded state to be a Level1, and CurrentState throws if no level
        // is loaded.
        Level1 level = (Level1)LevelManager.CurrentState();
        Debug.Log(level.intdata);
        Debug.Log(level.strdata);
        InstantiateLevel(level);
    }

    public void InstantiateLevel(LevelState levelState)
    {
        levelInstance = _container.Instantiate(levelState.LevelPrefab, transform);
    }
}
