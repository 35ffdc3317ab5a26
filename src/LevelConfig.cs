/*
 * On Start, sets the Rigidbody2D of every InteractBox in the scene to Static, so none of them
 * move.
 */
using System.Linq;
using UnityEngine;

public class LevelConfig : MonoBehaviour
{
    public void Start()
    {
        var boxes = FindObjectsByType<InteractBox>(FindObjectsSortMode.None).ToList();
        boxes.ForEach(obj =>
        {
            obj.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        });
    }
}
