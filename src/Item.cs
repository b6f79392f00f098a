/*
 * At start, copies the sprite and animator controller of the referenced item object onto this
 * object. If the item has no Animator, this object's Animator is disabled.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    public GameObject item;

    // Start is called before the first frame update
    void Start()
    {
       
        // With no item assigned, this object keeps its own sprite and animation.
        if(item == null)
        {
            return;
        }

        if(item.gameObject.GetComponent<SpriteRenderer>() != null)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = item.GetComponent<SpriteRenderer>().sprite;
        }

        if (item.gameObject.GetComponent<Animator>() != null)
        {
            gameObject.GetComponent<Animator>().runtimeAnimatorController = item.GetComponent<Animator>().runtimeAnimatorController;
        }
        else
        {
            gameObject.GetComponent<Animator>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
