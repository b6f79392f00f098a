/*
 * A falling coconut that fades away on contact. Hitting the Floor turns off its physics and
 * collider and destroys it after 0.75 seconds, while touching the Sloth destroys it at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Coconut : MonoBehaviour
{
    public Animator anim;
    bool setToTrue = true;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Floor"))
        {
            if (setToTrue == true)
            {
                anim.SetBool("Fade", true);
                // The flag lets the Fade parameter be set only once.
                setToTrue = false;
            }

            gameObject.GetComponent<Rigidbody2D>().simulated = false;
            gameObject.GetComponent<Collider2D>().enabled = false;
            Destroy(gameObject, 0.75f);
        }
        if (other.CompareTag("Sloth"))
        {
            if (setToTrue == true)
            {
                anim.SetBool("Fade", true);
                setToTrue = false;
            }
            Destroy(gameObject);
        }
    }
}
