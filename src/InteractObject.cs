/*
 * Base for interactable objects; the default Interact ignores the player type and only logs.
 */
using UnityEngine;

public class InteractObject : MonoBehaviour
{
    public virtual void Interact(Player.PlayerType playerType)
    {
        Debug.Log("Interact");
    }
}
