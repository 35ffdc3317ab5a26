/*
 * A wall that only the configured player type, Strong by default, can break. The first matching
 * Interact sets a flag so that repeats are ignored, then a coroutine destroys the object after
 * _timeToDestroy seconds.
 */
using System.Collections;
using UnityEngine;

public class DestroableWall : InteractObject
{
    [SerializeField] private Player.PlayerType _playerType = Player.PlayerType.Strong;
    [SerializeField] private float _timeToDestroy;
    private bool _interacted;

    public override void Interact(Player.PlayerType playerType)
    {
        if (playerType == _playerType && !_interacted)
        {
            _interacted = true;
            StartCoroutine(TimeToDestroy());
        }
    }

    private IEnumerator TimeToDestroy()
    {
        WaitForSeconds wait = new WaitForSeconds(_timeToDestroy);
        yield return wait;
        Destroy(gameObject);
    }
}
