/*
 * The first time the player enters its trigger, this removes a floor object and scatters randomly
 * chosen particle prefabs over a rectangle. Awake reads a saved flag for this object's id from the
 * level manager's current state. If the flag is set, it repeats the removal and scatter at once,
 * so the floor starts out gone. In the editor the spawn rectangle is drawn as a gizmo.
 */
using UnityEngine;
using VContainer;

public class DestroyingFloor : LevelObject
{
    [SerializeField]
    private GameObject[] particles;

    [SerializeField]
    private GameObject floor;

    [Header("Spawn Area Settings")]
    [SerializeField]
    private bool showGizmos = true;
    [SerializeField]
    private Vector2 spawnAreaSize = new Vector2(5f, 5f);
    [SerializeField]
    private Vector2 spawnAreaOffset = Vector2.zero;
    /// <summary>
    /// Both bounds are inclusive. SpawnParticles adds one to the maximum because the integer
    /// Random.Range excludes its upper end, so the defaults give 5 to 10 particles.
    /// </summary>
    [SerializeField]
    private int minParticlesToSpawn = 5;
    [SerializeField]
    private int maxParticlesToSpawn = 10; 

    private bool triggered;

    private void Awake()
    {
        // TryGetValue sets triggered to false when the id has no entry, so an unknown floor starts
        // intact.
        levelManager.CurrentState().BoolData.TryGetValue(LevelObjectId, out triggered);

        if (triggered)
        {
            Destroy(floor.gameObject);
            SpawnParticles();
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Once the floor is triggered, including when the state was restored in Awake, later
        // entries destroy nothing and spawn no more particles.
        if (triggered)
            return;
        if (collision.TryGetComponent<Player>(out Player player))
        {
            triggered = true;
            Destroy(floor.gameObject);
            SpawnParticles();
        }
    }

    private void SpawnParticles()
    {
        if (particles == null || particles.Length == 0)
        {
            Debug.LogWarning("No particles assigned to spawn!");
            return;
        }

        int count = Random.Range(minParticlesToSpawn, maxParticlesToSpawn + 1);

        for (int i = 0; i < count; i++)
        {
            // The integer Random.Range excludes its upper bound, so any index from 0 to Length-1
            // can be picked.
            GameObject particlePrefab = particles[Random.Range(0, particles.Length)];

            Vector3 spawnPosition = GetRandomPositionInSpawnArea();

            // Particles are parented to this object, so they move with it and are destroyed with
            // it.
            Instantiate(particlePrefab, spawnPosition, Quaternion.identity, transform);
        }
    }
    private Vector3 GetRandomPositionInSpawnArea()
    {
        // The area is centred on the position plus the offset. With size (5,5), each coordinate
        // varies up to 2.5 either side, and z stays at the object's z.
        Vector3 centerPosition = transform.position + (Vector3)spawnAreaOffset;

        float randomX = Random.Range(-spawnAreaSize.x / 2f, spawnAreaSize.x / 2f);
        float randomY = Random.Range(-spawnAreaSize.y / 2f, spawnAreaSize.y / 2f);

        return centerPosition + new Vector3(randomX, randomY, 0);
    }

    private void OnDrawGizmos()
    {
        if (!showGizmos) return;

        Vector3 boxCenter = transform.position + (Vector3)spawnAreaOffset;

        Gizmos.color = new Color(1, 0, 0, 0.3f);
        Gizmos.DrawCube(boxCenter, new Vector3(spawnAreaSize.x, spawnAreaSize.y, 0.1f));
        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(boxCenter, new Vector3(spawnAreaSize.x, spawnAreaSize.y, 0.1f));
        Gizmos.color = Color.yellow;
        // The corner points are used only to draw the diagonal cross that marks the area.
        Vector3 topLeft = boxCenter + new Vector3(-spawnAreaSize.x / 2, spawnAreaSize.y / 2, 0);
        Vector3 topRight = boxCenter + new Vector3(spawnAreaSize.x / 2, spawnAreaSize.y / 2, 0);
        Vector3 bottomLeft = boxCenter + new Vector3(-spawnAreaSize.x / 2, -spawnAreaSize.y / 2, 0);
        Vector3 bottomRight = boxCenter + new Vector3(spawnAreaSize.x / 2, -spawnAreaSize.y / 2, 0);

        Gizmos.DrawLine(topLeft, bottomRight);
        Gizmos.DrawLine(topRight, bottomLeft);
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(boxCenter, 0.1f);
    }
}
