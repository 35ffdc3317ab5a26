using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    private Transform _target;

    public void SetTarget(Transform target)
    {
        _target = target;
    }

    /// <summary>
    /// Runs after the target moved this frame. The camera keeps its own z.
    /// </summary>
    private void LateUpdate()
    {
        if (_target == null)
        {
            return;
        }
        transform.position = new Vector3(_target.position.x, _target.position.y, transform.position.z);
    }
}
