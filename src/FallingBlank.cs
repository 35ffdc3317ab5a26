/*
 * The first time the player enters its trigger, this tips the object around z from startAngle to
 * endAngle over fallTime seconds. Start reads a saved flag for this object's id from the current
 * level state and, if it is set, snaps straight to the end angle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingBlank : LevelObject
{
    [SerializeField]
    private float endAngle = -35;

    [SerializeField]
    private float fallTime = 1;

    [SerializeField]
    private float startAngle;

    private bool triggered;

    private void Start()
    {
        transform.rotation = Quaternion.Euler(0, 0, startAngle);

        if (levelManager.CurrentState().BoolData.GetValueOrDefault(LevelObjectId, false))
        {
            triggered = true;
            transform.rotation = Quaternion.Euler(0, 0, endAngle);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (triggered)
        {
            return;
        }

        if (collision.TryGetComponent<Player>(out Player player))
        {
            StartCoroutine(Fall());
            // Further entries during or after the fall are ignored.
            triggered = true;
        }
    }
    IEnumerator Fall()
    {
        float timer = 0;
        // On the last step the ratio can pass 1, but Mathf.Lerp clamps it, so the final angle is
        // exactly endAngle.
        while (timer < fallTime)
        {
            timer += Time.deltaTime;

            float time = timer / fallTime;
            // The angle moves from startAngle to endAngle with elapsed time and stops there. Halfway
            // through fallTime it is midway, which is -17.5° with the defaults.
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Lerp(startAngle, endAngle, time));
            
            yield return null;
        }
    }
}
