using UnityEngine;

public class FruitStats : MonoBehaviour
{
    //Value of Fruit
    public int fruitValue;
    //Check if the sloth has made contact with the fruit so it can move towards us and disappear
    public GameObject pickupCheck;
    //If the fruit has been collected
    private bool collected;

    public bool increasedAlready;

    public GameObject sparklePrefab;

    /// <summary>
    /// The fruit collides with the sloth first, which starts the drift. The second collision, with
    /// PickupCheck, hides the fruit.
    /// </summary>
    [System.Serializable]
    public enum FruitTypes{Grapes, Strawberries, Bananas};
    public FruitTypes fruit = FruitTypes.Bananas;


    private void Start()
    {
        pickupCheck = GameObject.FindWithTag("PickupCheck");
    }

    // Update is called once per frame
    void Update()
    {
        //If collected start the lerp of the fruit towards the pickupCheck point (in the middle of the screen)
        if(collected == true)
        {
            CollectFruit();
        }
    }

    public void CollectFruit()
    {
        // Moves 1.5·deltaTime of the remaining distance each frame, so the approach slows down
        // exponentially. The fruit is hidden once it touches PickupCheck.
        transform.position = Vector3.Lerp(transform.position, pickupCheck.transform.position, Time.deltaTime * 1.5f);
    }

    void OnTriggerEnter2D(Collider2D other) 
    {
        if (other.CompareTag("Sloth")) 
        {
            collected = true;
        }

        if(other.CompareTag("PickupCheck"))
        {
            gameObject.SetActive(false); 
        }
    }
}
