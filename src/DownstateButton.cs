/*
 * A UI button that is checked every frame. While it is held and the sloth tagged "Sloth" can fly,
 * it tells that SlothController to fly and pauses this button's Animator. When it is released, it
 * clears holding and resumes the Animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class DownstateButton : Button 
{
    public GameObject sloth;

    protected override void Start()
    {
        sloth = GameObject.FindWithTag("Sloth");
    }

    // Update is called once per frame
    public void Update()
    {
        if(IsPressed() == true)
        {
            WhilePressed();
        }

        // This runs on every frame the button is up, so NotHolding is called again and again.
        if(IsPressed() == false)
        {
            sloth.GetComponent<SlothController>().NotHolding();
            GetComponent<Animator>().enabled = true;
        }
    }

    public void WhilePressed()
    {
        if(sloth.GetComponent<SlothController>().canFly == true)
        {
            sloth.GetComponent<SlothController>().Fly(); 
            GetComponent<Animator>().enabled = false;
        }
        else
        {
            return;
        }
    }
}
