/*
 * Declares an empty component type that Inventory keeps in its list.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
}
