/*
 * On each physics step, this box-casts downward from the rigidbody against one ground layer mask
 * and then against a second. It exposes whether anything was hit and whether that hit carries a
 * drop-through platform component. IsGrounded, IsOnPlatform and Platform are updated together, so
 * readers always see values from the same fixed update.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class GroundedCheck : MonoBehaviour
{
    [Header("Ground Check")]
    [SerializeField]
    private LayerMask groundLayer;

    [SerializeField]
    private LayerMask groundLayer2;

    [SerializeField]
    private Vector2 boxSize = new Vector2(0.5f, 0.1f);
    [SerializeField]
    private float castDistance = 0.1f;

    public JumpDownPlatform Platform;

    public bool IsGrounded { get; private set; }
    public bool IsOnPlatform { get; private set; }

    private Rigidbody2D _rb;

    private void Awake() { 
        _rb = GetComponent<Rigidbody2D>();
        IsOnPlatform = false;
        IsGrounded = false;
    }

    private void FixedUpdate()
    {
        CheckGround();
    }

    private void CheckGround()
    {
        RaycastHit2D hit = Physics2D.BoxCast(_rb.position, boxSize, 0f, Vector2.down, castDistance, groundLayer);

        if (hit.collider == null)
        {
            // The second mask is tried only when the first finds nothing, so a hit on the first
            // mask always takes priority.
            hit = Physics2D.BoxCast(_rb.position, boxSize, 0f, Vector2.down, castDistance, groundLayer2);
		}

        IsGrounded = hit.collider != null;
        if (IsGrounded)
        {
            // Only the first collider hit can mark a drop-through platform. Standing on one
            // exposes it through Platform.
            JumpDownPlatform jumpDown = hit.collider.gameObject.GetComponent<JumpDownPlatform>();
            if (jumpDown != null) {
                Platform = jumpDown;
                IsOnPlatform = true;
                return;
            }
        }
	
        // This is reached when nothing is hit or the hit has no platform component, and it clears
        // any platform left from an earlier step.
        Platform = null;
        IsOnPlatform = false;
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position + Vector3.down * castDistance, boxSize);
    }
}
