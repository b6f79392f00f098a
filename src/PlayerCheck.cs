using UnityEngine;

public class PlayerCheck : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

        // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The sloth entering this trigger switches on car behaviour on the object tagged Car.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Sloth"))
        {
            GameObject.FindWithTag("Car").GetComponent<EnemyScript>().CallCarBehaviour = true;
        }
            
            
    }
}
