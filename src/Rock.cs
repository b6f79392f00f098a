using System.Collections;
using UnityEngine;

public class Rock : MonoBehaviour
{
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitUntilClipIsFinished());
    }

    // Update is called once per frame
    void Update()
    {

    }

    public IEnumerator WaitUntilClipIsFinished()
    {
        // Stops the animator after 1.367 s, freezing its current frame, then removes the rock 2 s
        // later, 3.367 s after Start.
        yield return new WaitForSeconds(1.367f);
        anim.enabled = false;
        Destroy(gameObject, 2f);
        yield break;
    }
}
