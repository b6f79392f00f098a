using UnityEngine;

public class RotateWheel : MonoBehaviour 
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins at 200 degrees per second, independent of frame rate.
        transform.Rotate(new Vector3(0,0,200 * Time.deltaTime));
    }
}
