/*
 * Treats the parent body as grounded while its vertical speed stays within 0.3 either way. For the
 * first 0.3 seconds after start, no check runs and isGrounded stays true.
 */
using System.Collections;
using UnityEngine;

public class GroundCheck : MonoBehaviour
{
    public bool isGrounded;
    private bool startChecking;
    // Start is called before the first frame update
    void Start()
    {
        isGrounded = true;
        StartCoroutine(waitForChecking());
    }

    // Update is called once per frame
    void Update()
    {
        if (startChecking == true)
        {
            // For example, a y velocity of 0.5 or -0.4 counts as airborne, while 0.2 counts as
            // grounded.
            if (GetComponentInParent<Rigidbody2D>().velocity.y > 0.3f || GetComponentInParent<Rigidbody2D>().velocity.y < -0.3f)
            {
                isGrounded = false;
            }
            else
            {
                isGrounded = true;
            }
        }
    }

    public IEnumerator waitForChecking()
    {
        yield return new WaitForSeconds(0.3f);
        startChecking = true;
    }
}
