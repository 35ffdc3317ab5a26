using System;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// The project's input actions. In the editor this class is generated from the input actions asset;
/// this is its plainest form, one binding per action, holding the asset that it makes as the
/// generated class does.
/// </summary>
public class InputSystem_Actions : IDisposable
{
    public InputActionAsset asset { get; } = ScriptableObject.CreateInstance<InputActionAsset>();

    public class PlayerActions
    {
        public InputAction Move = new InputAction("Move", binding: "<Gamepad>/leftStick");
        public InputAction Jump = new InputAction("Jump", binding: "<Keyboard>/space");
        public InputAction Interact = new InputAction("Interact", binding: "<Keyboard>/e");
    }

    public class UIActions
    {
        public InputAction Esc = new InputAction("Esc", binding: "<Keyboard>/escape");
        public InputAction Cheats = new InputAction("Cheats", binding: "<Keyboard>/backquote");
    }

    public PlayerActions Player { get; } = new PlayerActions();
    public UIActions UI { get; } = new UIActions();

    public void Enable()
    {
        foreach (var action in Actions())
        {
            action.Enable();
        }
    }

    public void Disable()
    {
        foreach (var action in Actions())
        {
            action.Disable();
        }
    }

    public void Dispose()
    {
        UnityEngine.Object.Destroy(asset);
    }

    private InputAction[] Actions()
    {
        return new[] { Player.Move, Player.Jump, Player.Interact, UI.Esc, UI.Cheats };
    }
}
