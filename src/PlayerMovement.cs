/*
 * A side-view player controller driven by the input system. Callbacks store the move vector and
 * the jump button state, and FixedUpdate applies horizontal speed, drops through a one-way
 * platform when down is held, updates the jump state, adjusts gravity and flips the sprite. A jump
 * starts from the jump callback only while grounded, and the interact button passes the player's
 * type to the object that InteractObjectCheck finds.
 */
using UnityEngine;
using UnityEngine.InputSystem;
[RequireComponent(typeof(GroundedCheck))]
[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(Player))]
public class PlayerMovement : MonoBehaviour
{
    [Header("Stats")]
    [SerializeField] private PlayerStats _stats;
    [SerializeField] private Collider2D _collider;

    private GroundedCheck _groundedCheck;
    private InputSystem_Actions _playerInput;
    private Rigidbody2D _rb;
    public Vector2 MoveInput { get; private set; }
    private bool _isFlipped = false;
    public enum JumpState { Grounded, Jumping, Falling }
    public JumpState PlayerJumpState { get; private set; }
    private bool _isJumpPressed;

    private Player _player;
    private InteractObjectCheck _interactObjectCheck;

    private void Awake()
    {
        // Falls back to the collider on this object, which is the collider used when dropping
        // through platforms.
        if (_collider == null) { _collider = GetComponent<Collider2D>(); }
        if (_stats == null) { Debug.LogError("PlayerStats not assigned on " + gameObject.name); return; }
        _playerInput = new InputSystem_Actions();
        _rb = GetComponent<Rigidbody2D>();
        _player = GetComponent<Player>();
        _interactObjectCheck = GetComponent<InteractObjectCheck>();
        _groundedCheck = GetComponentInChildren<GroundedCheck>();
        // Base gravity; ApplyBetterJump rescales it on each physics step.
        _rb.gravityScale = _stats.GravityScale;
        PlayerJumpState = JumpState.Grounded;
    }

    private void FixedUpdate()
    {
        Move();
        // The -0.2 dead zone keeps slight downward stick input from dropping the player through a
        // platform.
        if (MoveInput.y < -0.2f && _groundedCheck.IsOnPlatform)
        {
            _groundedCheck.Platform.JumpDown(_collider);
        }
        UpdateJumpState();
        ApplyBetterJump();
        FlipCharacter();
    }

    private void Move()
    {
        Vector2 velocity = _rb.linearVelocity;
        // Overwrites only x and keeps the vertical velocity from gravity and jumps; for example,
        // an input of 0.5 with speed 5 gives 2.5 units per second.
        velocity.x = MoveInput.x * _stats.Speed;
        _rb.linearVelocity = velocity;
    }

    private void UpdateJumpState()
    {
        // The small tolerance counts near-zero vertical speed on the ground as grounded, while a
        // player still rising at the start of a jump counts as Jumping.
        if (_groundedCheck.IsGrounded && _rb.linearVelocity.y <= 0.001f)
        {
            PlayerJumpState = JumpState.Grounded;
            return;
        }

        if (_rb.linearVelocity.y > 0)
        {
            PlayerJumpState = JumpState.Jumping;
        }
        else
        {
            PlayerJumpState = JumpState.Falling;
        }
    }

    /// <summary>
    /// Picks gravity each step. Falling uses the base times FallGravityMultiplier (3 x 2 = 6 with
    /// the defaults), rising with the jump released uses the low-jump multiplier so that a short
    /// press gives a short jump, and anything else uses the base scale.
    /// </summary>
    private void ApplyBetterJump()
    {
        if (_rb.linearVelocity.y < 0)
        {
            _rb.gravityScale = _stats.GravityScale * _stats.FallGravityMultiplier;
        }
        else if (_rb.linearVelocity.y > 0 && !_isJumpPressed)
        {
            _rb.gravityScale = _stats.GravityScale * _stats.LowJumpGravityMultiplier;
        }
        else
        {
            _rb.gravityScale = _stats.GravityScale;
        }
    }

    private void PerformJump()
    {
        Debug.Log("PerformJump");
        var velocity = _rb.linearVelocity;
        // Sets the vertical speed directly instead of adding force, so every jump starts at the
        // same speed.
        velocity.y = _stats.JumpForce;
        _rb.linearVelocity = velocity;
        // Set now so that a second press before the next FixedUpdate cannot jump again.
        PlayerJumpState = JumpState.Jumping;
    }

    private void FlipCharacter()
    {
        // _isFlipped records whether the x scale is negated; zero input keeps the current facing.
        if (MoveInput.x > 0 && _isFlipped)
        {
            Flip();
            return;
        }
        if (MoveInput.x < 0 && !_isFlipped)
        {
            Flip();
        }
    }

    private void Flip()
    {
        _isFlipped = !_isFlipped;
        var scale = transform.localScale;
        // Negating the x scale mirrors the whole object, children included.
        scale.x *= -1;
        transform.localScale = scale;
    }

    private void OnEnable()
    {
        _playerInput.Enable();
        // Move is handled on both performed and canceled, so releasing the stick reads back zero
        // and stops the player.
        _playerInput.Player.Move.performed += ChangeDirection;
        _playerInput.Player.Move.canceled += ChangeDirection;
        _playerInput.Player.Interact.performed += InteractObj;
        _playerInput.Player.Jump.performed += OnJumpPressed;
        _playerInput.Player.Jump.canceled += OnJumpReleased;
    }
    private void OnDisable()
    {
        _playerInput.Player.Move.performed -= ChangeDirection;
        _playerInput.Player.Move.canceled -= ChangeDirection;
        _playerInput.Player.Interact.performed -= InteractObj;
        _playerInput.Player.Jump.performed -= OnJumpPressed;
        _playerInput.Player.Jump.canceled -= OnJumpReleased;
        _playerInput.Disable();
    }

    private void OnDestroy()
    {
        _playerInput.Dispose();
    }

    private void ChangeDirection(InputAction.CallbackContext context)
    {
        MoveInput = context.ReadValue<Vector2>();
    }

    private void OnJumpPressed(InputAction.CallbackContext context)
    {
        _isJumpPressed = true;
        // Only the Grounded state allows a jump, so there is no double jump.
        if (PlayerJumpState == JumpState.Grounded)
        {
            PerformJump();
        }
        else
        {
            Debug.Log(PlayerJumpState);
        }
    }
    private void OnJumpReleased(InputAction.CallbackContext context)
    {
        // Releasing the button while still rising lets ApplyBetterJump switch to the low-jump
        // gravity.
        _isJumpPressed = false;
    }

    public void InteractObj(InputAction.CallbackContext context)
    {
        // Passes this player's type so that objects such as DestroableWall can decide whether to
        // react.
        if (_interactObjectCheck.CheckObject(out InteractObject obj))
        {
            obj.Interact(_player.type);
        }
    }
}
