using UnityEngine;

public class StartCarScript : MonoBehaviour
{
    //Set object to gameObject with CarSpawner component
    public GameObject carSpawner;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Entering this trigger tells the spawner the sloth has reached the stage. Only the Sloth tag
    /// counts.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) 
    {

        if(other.CompareTag("Sloth")) 
        {
            carSpawner.GetComponent<CarSpawner>().playerInStage = true;

        }
    }
}
