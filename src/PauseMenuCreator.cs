/*
 * Creates the pause panel under the root canvas as soon as dependencies are injected and keeps it
 * hidden. It toggles the panel on the Esc action or when the panel calls back; the panel's own
 * enable and disable hooks do the pausing.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using VContainer;
using VContainer.Unity;

public class PauseMenuCreator : MonoBehaviour
{
    [SerializeField]
    private GameObject _pausePanel;
    private RootUI _rootUI;
    private IObjectResolver _container;
    private InputSystem_Actions _inputActions;
    private GameObject _pauseObject;
    private bool _isActive;

    [Inject]
    public void Init(RootUI rootUI, IObjectResolver container)
    {
        _rootUI = rootUI;
        _inputActions = new InputSystem_Actions();
        _container = container;
        CreateMenuObject();
    }

    private void CreateMenuObject()
    {
        // Instantiating through the container fills the panel's injected fields, and passing false
        // keeps its layout relative to the canvas instead of preserving its world position.
        _pauseObject = _container.Instantiate(_pausePanel, _rootUI.RootCanvas().transform, false);
        _pauseObject.GetComponent<PauseMenu>().Init(SwitchPauseMenu);
        _pauseObject.SetActive(false);
        // _isActive mirrors the panel's active state, and SwitchPauseMenu flips both together.
        _isActive = false;
    }
    private void OnEnable()
    {
        _inputActions.Enable();
        _inputActions.UI.Esc.performed += SwitchPauseMenu;
    }

    private void OnDisable()
    {
        _inputActions.UI.Esc.performed -= SwitchPauseMenu;
        _inputActions.Disable();
    }

    /// <summary>
    /// An adapter that lets the parameterless toggle be subscribed to the input action and also
    /// handed to the panel.
    /// </summary>
    private void SwitchPauseMenu(InputAction.CallbackContext context)
    {
        SwitchPauseMenu();
    }

    public void SwitchPauseMenu()
    {
        Debug.Log("Switch");
        _isActive = !_isActive;
        _pauseObject.SetActive(_isActive);
    }

    /// <summary>
    /// The panel is parented to the root canvas, which outlives this object, so it is destroyed
    /// explicitly, and so are the input actions made in Init.
    /// </summary>
    private void OnDestroy()
    {
        _inputActions.Dispose();
        if (_pauseObject != null)
        {
            Destroy(_pauseObject.gameObject);
        }
    }
}
