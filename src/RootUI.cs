/*
 * Exposes the Canvas on this object, cached in Awake, as the parent for spawned UI.
 */
using UnityEngine;

public class RootUI : MonoBehaviour
{
    private Canvas rootCanvas;

    private void Awake()
    {
        rootCanvas = GetComponent<Canvas>();
    }

    public Canvas RootCanvas()
    {
        return rootCanvas;
    }
}
