using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SharkSpawner : MonoBehaviour
{
    public GameObject sharkPrefab;
    public Transform sharkSpawner;
    public bool playerInStage = false;
    public bool isCoroutineStarted = false;
    public int counter = 0;
    public int maxCounter = 1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The flag stops a second coroutine while one waits; counter caps total spawns at
        // maxCounter.
        if(!isCoroutineStarted && playerInStage && counter < maxCounter)
        {
            StartCoroutine(SpawnShark());
        } 
    }

    //Waits a few seconds before spawning a shark
    public IEnumerator SpawnShark()
    {
        isCoroutineStarted = true;
        counter+=1;
        // Integer Random.Range excludes its maximum, so the delay is 0, 1 or 2 seconds.
        yield return new WaitForSeconds(Random.Range(0, 3));
        Instantiate(sharkPrefab, sharkSpawner.position, Quaternion.identity, gameObject.transform);
        isCoroutineStarted = false;
    }
}
