/*
 * A floor that checks every frame for DestroableWall components on itself or its active children
 * and, once none remain, starts a coroutine that destroys it after _timeToDestroy seconds.
 */
using System.Collections;
using UnityEngine;

public class FlimsyFloor : MonoBehaviour
{
    [SerializeField] private float _timeToDestroy = 0.5f;
    public void Update()
    {
        if (transform.GetComponentsInChildren<DestroableWall>().Length == 0)
        {
            StartCoroutine(TimeToDestroy());
        }
    }

    private IEnumerator TimeToDestroy()
    {
        WaitForSeconds wait = new WaitForSeconds(_timeToDestroy);
        yield return wait;
        Destroy(gameObject);
    }
}
