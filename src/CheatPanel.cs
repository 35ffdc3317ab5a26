/*
 * Builds a hidden panel with one button per level record; clicking a button asks LevelManager to
 * load that level. A cheats input action toggles the panel and escape closes it. Buttons are
 * created through the container so that their own injected fields get filled. The input actions
 * object is created in Awake, enabled while this component is enabled and disposed when it is
 * destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using VContainer;
using VContainer.Unity;

public class CheatPanel : MonoBehaviour
{
    public LevelStateProvider LevelStateProvider;

    public GameObject _panel;
    public GameObject _buttons;
    public GameObject _buttonPref;

    [Inject]
    LevelManager _levelManager;
    [Inject]
    IObjectResolver _container;

    /// <summary>
    /// Holds the panel's visibility. Toggling flips this value, so ClosePanel and SwitchPanelState
    /// both keep it in step with _panel.
    /// </summary>
    bool _isActive = false;
    private InputSystem_Actions _playerInput;
    private void Awake()
    {
        // Awake runs before OnEnable, so the actions already exist when OnEnable subscribes the
        // handlers.
        _playerInput = new InputSystem_Actions();
        ClosePanel();
    }

    private void Start()
    {
        foreach (var level in LevelStateProvider.records)
        {
            Button button = _container.Instantiate(_buttonPref, _buttons.transform, false).GetComponent<Button>();
            // Each iteration captures its own level, so every button loads the level it is
            // labelled with. The panel is hidden here, so the label is looked up among inactive objects.
            button.onClick.AddListener(() => _levelManager.LoadLevel(level.StateName()));
            button.GetComponentInChildren<TextMeshProUGUI>(true).text = level.StateName();
        }
    }
    private void OnEnable()
    {
        _playerInput.Enable();
        _playerInput.UI.Cheats.performed += SwitchPanelState;
        _playerInput.UI.Esc.performed += OnEscPressed;
    }
    /// <summary>
    /// Handlers are removed when the component is disabled, so enabling it again does not attach
    /// them twice.
    /// </summary>
    private void OnDisable() {
        _playerInput.UI.Cheats.performed -= SwitchPanelState;
        _playerInput.UI.Esc.performed -= OnEscPressed; _playerInput.Disable(); 
    }

    private void OnDestroy()
    {
        _playerInput.Dispose();
    }

    public void OnEscPressed(InputAction.CallbackContext callbackContext)
    {
        ClosePanel();
    }
    public void ClosePanel() 
    {
        _isActive = false;
        _panel.SetActive(_isActive);
    }
    void SwitchPanelState(InputAction.CallbackContext context)
    {
        _isActive = !_isActive;
        _panel.SetActive(_isActive);
    }
}
