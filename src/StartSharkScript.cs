using UnityEngine;

public class StartSharkScript : MonoBehaviour
{
    public GameObject sharkSpawner;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The sloth entering this trigger lets the linked spawner start spawning sharks.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Sloth"))
        {
            sharkSpawner.GetComponent<SharkSpawner>().playerInStage = true;
        }

    }
}
