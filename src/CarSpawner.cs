/*
 * Spawns cars while playerInStage is set, up to a random cap. Update starts SpawnCar only when no
 * run is pending. The coroutine's flag then blocks new runs until its wait ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarSpawner : MonoBehaviour
{
    public GameObject carPrefab;
    public Transform carSpawner;
    public bool playerInStage;
    public bool isCoroutineStarted;
    public int counter;
    public int maxCounter = 2;

    // Start is called before the first frame update
    void Start()
    {
        // Integer Random.Range excludes the upper bound, so the cap is 1 or 2 cars.
        maxCounter = Random.Range(1, 3);
    }

    // Update is called once per frame
    void Update()
    {
        if(!isCoroutineStarted && playerInStage && counter < maxCounter)
        {
            StartCoroutine(SpawnCar());
        }
    }

    public IEnumerator SpawnCar()
    {
        isCoroutineStarted = true;
        counter++;
        GameObject go = Instantiate(carPrefab, carSpawner.position, Quaternion.identity, gameObject.transform);
        go.GetComponent<EnemyScript>().CallCarBehaviour = true;
        // The integer range gives a 12, 13 or 14 second gap before the next spawn can start.
        yield return new WaitForSeconds(Random.Range(12, 15));
        isCoroutineStarted = false;
    }
}
