/*
 * Moves a Rigidbody2D left at a speed derived from SlothController.currentMovementSpeed.
 */
using UnityEngine;

public class ScrollingObject : MonoBehaviour {

    private Rigidbody2D rb2d;
    public float scrollSpeed;

    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.velocity = new Vector2(scrollSpeed*SlothController.currentMovementSpeed, 0);
    }

    private void FixedUpdate()
    {
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;

            if (SlothController.currentMovementSpeed >= 0)
            {
                // Moves 20% from 0.4 toward speed times scrollSpeed, so 5 and 2 give 0.32 + 2 =
                // 2.32, which is negated to move left.
                velocity = Vector2.Lerp(new Vector2(0.4f, 0), new Vector2(SlothController.currentMovementSpeed * scrollSpeed, 0), 0.2f);
                GetComponent<Rigidbody2D>().velocity = -velocity;
            }

    }
}
