/*
 * Declares a component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
    private void Start()
    {
	}

    private void Update()
    {
	}
}
