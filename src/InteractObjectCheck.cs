/*
 * On request, this box-casts downward from the rigidbody against two layer masks in turn and
 * reports whether the first collider found carries an InteractObject component. Callers get that
 * component through the out parameter.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class InteractObjectCheck : MonoBehaviour
{
    [Header("Interact Object Check")]
    [SerializeField]
    private LayerMask _interactObjectLayer;
    [SerializeField]
    private LayerMask _interactObjectLayer2;

    [SerializeField]
    private Vector2 boxSize = new Vector2(0.5f, 0.1f);
    [SerializeField]
    private float castDistance = 0.1f;

    private Rigidbody2D _rb;

    private void Awake()
    {
        _rb = GetComponent<Rigidbody2D>();
    }

    public bool CheckObject(out InteractObject interactObject)
    {
        RaycastHit2D hit = Physics2D.BoxCast(_rb.position, boxSize, 0f, Vector2.down, castDistance, _interactObjectLayer);

        // The second mask is tried only when the first hits nothing. A hit on the first mask that
        // lacks the component returns false and never falls back to the second mask.
        if (hit.collider == null)
        {
            hit = Physics2D.BoxCast(_rb.position, boxSize, 0f, Vector2.down, castDistance, _interactObjectLayer2);
        }

        // The out value is set to null before any early return, so it is null on a miss.
        interactObject = null;

        if (hit.collider == null)
        {
            return false;
        }

        if (hit.transform.gameObject.TryGetComponent<InteractObject>(out interactObject))
        {
            return true;
        } else
        {
            return false;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.pink;
        Gizmos.DrawWireCube(transform.position + Vector3.down * castDistance, boxSize);
    }
}
