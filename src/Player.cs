/*
 * Marks the object with a player type, and on Start makes the injected follow camera track it.
 */
using UnityEngine;
using VContainer;

public class Player : MonoBehaviour
{
    public enum PlayerType
    {
        Default,
        Strong,
        Tiny,
        Jumper
    }
    [Inject]
    FollowCamera FollowCamera;

    public PlayerType type;
    
    private void Start()
    {
        FollowCamera.SetTarget(transform);
    }
}
