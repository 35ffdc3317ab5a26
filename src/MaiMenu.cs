/*
 * Spawns the main menu prefab under the root UI canvas as soon as the container injects its
 * dependencies. It destroys that instance when this object is destroyed, because the instance is
 * parented to the canvas and not to this object.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class MaiMenu : MonoBehaviour
{
    [SerializeField]
    private GameObject _mainMenu;
    private RootUI _rootUI;
    private IObjectResolver _container;
    private GameObject _mainMenuObject;

    [Inject]
    public void Init(RootUI rootUI, IObjectResolver container)
    {
        _rootUI = rootUI;
        _container = container;
        Show();
    }

    public void Show()
    {
        Canvas canvas = _rootUI.RootCanvas();
        _mainMenuObject = _container.Instantiate(_mainMenu, canvas.transform, false);
    }

    private void OnDestroy()
    {
        if (_mainMenuObject != null)
        {
            Destroy(_mainMenuObject.gameObject);
        }
    }
}
