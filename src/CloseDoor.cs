/*
 * A door that disappears once the player spends a configured item from the scene's inventory.
 * Interact asks the inventory to use the item and, only if that succeeds, marks the door used and
 * destroys it after _timeToDestroy seconds.
 */
using System.Collections;
using UnityEngine;

public class CloseDoor : InteractObject
{
    [SerializeField] private float _timeToDestroy = 0.5f;
    private Inventory _inventory;
    private bool _interacted;
    [SerializeField] private Item _item;

    private void Start()
    {
        _inventory = FindFirstObjectByType<Inventory>();
    }

    public override void Interact(Player.PlayerType playerType)
    {
        if (!_interacted && _item != null && _inventory != null)
        {
            Debug.Log("HH");
            if (_inventory.UseItem(_item))
            {
                Debug.Log("Dest");
                // Set before the delay so that any interaction during the wait does nothing.
                _interacted = true;
                StartCoroutine(TimeToDestroy());
            }
        }
    }

    private IEnumerator TimeToDestroy()
    {
        WaitForSeconds wait = new WaitForSeconds(_timeToDestroy);
        yield return wait;
        Destroy(gameObject);
    }
}
