/*
 * Base for scene objects that need the level manager and container injected, plus an id set in the
 * inspector.
 */
using UnityEngine;
using VContainer;

public class LevelObject : MonoBehaviour
{
    [Inject] protected LevelManager levelManager;
    [Inject] protected IObjectResolver _container;

    [SerializeField]
    protected string LevelObjectId;

}
