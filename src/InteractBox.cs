/*
 * An interactable box that keeps the base Interact, which only logs.
 */
using UnityEngine;

public class InteractBox : InteractObject
{
}
