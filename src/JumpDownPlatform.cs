/*
 * Lets a given collider pass through this object's collider for a short time. It turns off
 * collisions between the two and turns them back on after cooldown seconds.
 */
using System.Collections;
using UnityEngine;

public class JumpDownPlatform : MonoBehaviour
{
    [SerializeField]
    private float cooldown = 0.3f;

    private Collider2D _collider;

    private void Awake()
    {
        if (_collider == null)
            _collider = GetComponent<Collider2D>();

        // Failing in Awake means JumpDown is never reached with no collider to ignore.
        if (_collider == null)
            throw new System.NullReferenceException("Add collider or put it in inspector");
    }
    public void JumpDown(Collider2D objectCollider)
    {
        StartCoroutine(JumpOffPlatform(objectCollider));
    }

    private IEnumerator JumpOffPlatform(Collider2D objectCollider)
    {
        Physics2D.IgnoreCollision(objectCollider, _collider, true);

        yield return new WaitForSeconds(cooldown);

        Physics2D.IgnoreCollision(objectCollider, _collider, false);
    }
}
