/*
 * Moves enemies sideways by setting the horizontal velocity of their Rigidbody2D. Cars are driven
 * every frame once a spawner sets CallCarBehaviour. JaguarBehaviour is a public method that Update
 * does not call.
 */
using UnityEngine;

public class EnemyScript : MonoBehaviour
{
    [System.Serializable]
    public enum Enemies
    {
        Jaguar,
        Shark,
        Car
    }

    public Enemies enemyType;
    private bool soundPlayed;
    [HideInInspector]
    public bool CallCarBehaviour;
    [HideInInspector]
    public bool CallJaguarBehaviour;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(CallCarBehaviour == true)
        {
            CarBehaviour();
        }

        if(enemyType == Enemies.Car && CallCarBehaviour == true)
        {
            CarBehaviour();
        }

        if (enemyType == Enemies.Jaguar)
        {
        }

        if (enemyType == Enemies.Shark)
        {
            // Do nothing
        }
    }

    public void JaguarBehaviour()
    {
        int speedMagnitude = -5;
        // Velocity is read, changed on x only and written back, so the vertical speed set by
        // physics is kept.
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
        velocity.x = speedMagnitude;
        GetComponent<Rigidbody2D>().velocity = velocity;
    }

    public void CarBehaviour()
    {
        int speedMagnitude = UnityEngine.Random.Range(-2, -4);
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;
        velocity.x = speedMagnitude;
        GetComponent<Rigidbody2D>().velocity = velocity;

        // The object tagged Sloth is looked up on each call. The soundPlayed flag limits the honk
        // to the first frame the car comes within 17.5 units of it.
        if (Vector2.Distance(transform.position, GameObject.FindWithTag("Sloth").transform.position) < 17.5f && !soundPlayed)
        {
            AudioManager.instance.Play("Honk2");
            soundPlayed = true;
        }
    }
}
