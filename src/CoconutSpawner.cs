/*
 * Spawns the prefab at its own position after 1 second and then every 2.5 seconds. Before the
 * first spawn and after each one, it jumps to a random waypoint and keeps its own z.
 */
using UnityEngine;

public class CoconutSpawner : MonoBehaviour
{
    public GameObject objectPrefab;
    public GameObject[] coconutSpawnerWaypoints;

    private void Awake()
    {
        // The waypoint array must not be empty, and the same waypoint can be picked twice in a
        // row.
        int val = Random.Range(0, coconutSpawnerWaypoints.Length);
        transform.position = new Vector3(coconutSpawnerWaypoints[val].transform.position.x, coconutSpawnerWaypoints[val].transform.position.y, gameObject.transform.position.z);
    }

    void Start()
    {
        InvokeRepeating("SpawnAfterTime", 1f, 2.5f);
    }

    void Update()
    {

    }

    public void SpawnAfterTime()
    {
        Instantiate(objectPrefab, gameObject.transform.position, Quaternion.identity);
        int val = Random.Range(0, coconutSpawnerWaypoints.Length);
        transform.position = new Vector3(coconutSpawnerWaypoints[val].transform.position.x, coconutSpawnerWaypoints[val].transform.position.y, gameObject.transform.position.z);
    }
}
