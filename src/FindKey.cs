/*
 * A pickup that adds its configured item to the scene's inventory on the first interaction by any
 * player type; later interactions do nothing.
 */
using UnityEngine;

public class FindKey : InteractObject
{
    [SerializeField] private Item _item;
    private Inventory _inventory;
    private bool _interacted;

    private void Start()
    {
        _inventory = FindFirstObjectByType<Inventory>();
    }

    public override void Interact(Player.PlayerType playerType)
    {
        if (!_interacted && _item != null)
        {
            _interacted = true;
            _inventory.AddItem(_item);
        }
    }
}
