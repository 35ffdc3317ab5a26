/*
 * Keeps a serialized list of items. UseItem removes one matching entry and reports whether such an
 * entry was there.
 */
using System.Collections.Generic;
using UnityEngine;

public class Inventory : MonoBehaviour
{
    [SerializeField]
    private List<Item> Items = new List<Item>();
    public bool UseItem(Item item)
    {
        return Items.Remove(item);
    }

    public void AddItem(Item item)
    {
        Items.Add(item);
        Debug.Log("Add item");
    }
}
