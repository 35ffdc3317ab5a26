/*
 * Designer-tunable movement values read by PlayerMovement: horizontal speed, the vertical speed
 * set on a jump, the base gravity scale, and the multipliers applied to that gravity while falling
 * or while rising with the jump button released.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "NewPlayerStats", menuName = "Player/Stats", order = 1)]
public class PlayerStats : ScriptableObject
{
    [Header("Movement Settings")]
    [SerializeField] private float _speed = 5f;
    public float Speed => _speed;

    [Header("Jump Settings")]
    [SerializeField] private float _jumpForce = 12f;
    public float JumpForce => _jumpForce;

    [SerializeField] private float _gravityScale = 3f;
    public float GravityScale => _gravityScale;

    [SerializeField] private float _fallGravityMultiplier = 2f;
    public float FallGravityMultiplier => _fallGravityMultiplier;

    [SerializeField] private float _lowJumpGravityMultiplier = 2f;
    public float LowJumpGravityMultiplier => _lowJumpGravityMultiplier;
}
