/*
 * Drives the sloth's side-scrolling run. Awake adds up the stat bonuses of the accessories
 * equipped in PlayerStats. Update turns taps or Space into a target speed and runs stamina on the
 * slider. FixedUpdate applies that target to the Rigidbody2D and handles flight and falling. Fly
 * and NotHolding set the holding flag that FixedUpdate reads. The trigger callbacks handle
 * hazards, pickups, water and fruit counts. The shared value is speedToLerpTo: input raises it, a
 * once-per-second tick lowers it, and pickups and coconuts overwrite it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class SlothController : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// FixedUpdate copies this from the GroundCheck object. Update uses it to restore the ground
    /// visuals and level the body.
    /// </summary>
    private bool isGrounded;
    /// <summary>
    /// Set when stamina drops below 10 or holding stops, and cleared on landing. While it is set
    /// and the sloth is airborne, FixedUpdate forces a downward velocity.
    /// </summary>
    private bool startFalling;

    public Slider staminaBar;

    //Movement
    public float forwardMovementSpeed = 3f;
    /// <summary>
    /// Extra horizontal speed added on top of the current velocity during flight.
    /// </summary>
    public float defaultMovementSpeed;
    /// <summary>
    /// A static copy of speedToLerpTo, refreshed at the start of every Update. It can be read
    /// without a reference to this instance.
    /// </summary>
    public static float currentMovementSpeed;
    /// <summary>
    /// Caps speedToLerpTo after input. Start adds the walking bonus once, and SpeedPickup replaces
    /// the cap for the length of a boost.
    /// </summary>
    public float maxForwardMovementSpeed;
    /// <summary>
    /// Target forward speed. Each Space press adds 0.5, and each tap adds 0.5 plus the walking
    /// bonus. The one-second tick subtracts 1 and floors it at 0.
    /// </summary>
    public float speedToLerpTo;
    public float distanceTravelled;
    /// <summary>
    /// Time.time of the last stamina tick.
    /// </summary>
    private float lastUpdate;
    /// <summary>
    /// The x position at Start; distanceTravelled is measured from here.
    /// </summary>
    private float startingPos;
    private bool lerping;


    /// <summary>
    /// Target speed and cap during a speed pickup, and how many seconds the boost lasts.
    /// </summary>
    public float speedPickupBoost = 16f;
    public float speedBoostDuration = 5f;

    //Player Points
    int playerPoints;

    //Fruit Counters
    public int bananasCollected;
    public int strawberriesCollected;
    public int grapesCollected;

    //Flying
    public float flyingForce = 75f;
    public Animator anim;
    /// <summary>
    /// Set by Fly and cleared by NotHolding. FixedUpdate applies lift only while this and canFly
    /// are both true.
    /// </summary>
    public bool holding;
    /// <summary>
    /// Works with two thresholds: it turns false below 10 stamina and true again only above 15, so
    /// flight cannot flicker around one value.
    /// </summary>
    public bool canFly = true;

    /// <summary>
    /// Decides whether flight shows the wing slot or the cape slot.
    /// </summary>
    private bool wingsEquipped;
    /// <summary>
    /// Limits the Flying sound to once per takeoff; landing resets it.
    /// </summary>
    private bool alreadyPlayed;
    

    /// <summary>
    /// Sums of the equipped accessories' bonuses, built in Awake. The swimming total is added to
    /// stamina regeneration while swimming. The flying total is multiplied by 4 into flight
    /// velocity.
    /// </summary>
    public float totalStaminaIncrease;
    public float totalFlyingSpeedIncrease;
    public float totalSwimmingSpeedIncrease;
    public float totalWalkingSpeedIncrease;

    /// <summary>
    /// Set on every physics step the sloth spends inside a Water trigger and cleared on exit. It
    /// chooses which bonus the stamina tick adds.
    /// </summary>
    public bool swimming;
    /// <summary>
    /// Nothing in this class sets this back to false, so the splash in Update fires at most once
    /// per component.
    /// </summary>
    bool dontPlayMultipleTimes;
    #endregion

    /// <summary>
    /// Accessory display slots. Awake hides empty ones and hands each equipped accessory to its
    /// slot's Item child.
    /// </summary>
    public GameObject capeSlot;
    public GameObject wingSlot;
    public GameObject backSlot;
    public GameObject tailSlot;
    public GameObject eyeSlot;
    public GameObject headSlot;
    /// <summary>
    /// Parent point for the speed boost particle effect. The pairs below are the prefab and spawn
    /// point for the sparkle and confusion effects.
    /// </summary>
    public GameObject speedBoostAnimLocation;
    public GameObject speedBoostAnim;

    public GameObject sparkleAnimLocation;
    public GameObject sparkleAnim;

    public GameObject confusionAnimLocation;
    public GameObject confusionAnim;



    /// <summary>
    /// Awake runs before Start, so these totals exist when Start raises the cap.
    /// PlayerStats.instance must already be set. For each of the six slots, a null accessory hides
    /// the slot. Otherwise the slot's Item gets the accessory's GameObject and its four bonuses are
    /// added. For example, a head stamina bonus of 2 plus a cape bonus of 3 gives a
    /// totalStaminaIncrease of 5.
    /// </summary>
    void Awake()
    {
        if(PlayerStats.instance.equippedHeadAccessory == null)
        {
            headSlot.SetActive(false);
        }
        else
        {
            headSlot.GetComponentInChildren<Item>().item = PlayerStats.instance.equippedHeadAccessory.gameObject;
            totalStaminaIncrease = totalStaminaIncrease + PlayerStats.instance.equippedHeadAccessory.staminaStatIncrease;
            totalFlyingSpeedIncrease = totalFlyingSpeedIncrease + PlayerStats.instance.equippedHeadAccessory.flyingSpeedIncrease;
            totalSwimmingSpeedIncrease = totalSwimmingSpeedIncrease + PlayerStats.instance.equippedHeadAccessory.swimingSpeedIncrease;
            totalWalkingSpeedIncrease = totalWalkingSpeedIncrease + PlayerStats.instance.equippedHeadAccessory.walkingSpeedIncrease;
        }

        if(PlayerStats.instance.equippedCapeAccessory == null)
        {
            capeSlot.SetActive(false);
        }
        else
        {
            capeSlot.GetComponentInChildren<Item>().item = PlayerStats.instance.equippedCapeAccessory.gameObject;
            totalStaminaIncrease = totalStaminaIncrease + PlayerStats.instance.equippedCapeAccessory.staminaStatIncrease;
            totalFlyingSpeedIncrease = totalFlyingSpeedIncrease + PlayerStats.instance.equippedCapeAccessory.flyingSpeedIncrease;
            totalSwimmingSpeedIncrease = totalSwimmingSpeedIncrease + PlayerStats.instance.equippedCapeAccessory.swimingSpeedIncrease;
            totalWalkingSpeedIncrease = totalWalkingSpeedIncrease + PlayerStats.instance.equippedCapeAccessory.walkingSpeedIncrease;
        }

        if(PlayerStats.instance.equippedEyeAccessory == null)
        {
            eyeSlot.SetActive(false);
        }
        else
        {
            eyeSlot.GetComponentInChildren<Item>().item = PlayerStats.instance.equippedEyeAccessory.gameObject;
            totalStaminaIncrease = totalStaminaIncrease + PlayerStats.instance.equippedEyeAccessory.staminaStatIncrease;
            totalFlyingSpeedIncrease = totalFlyingSpeedIncrease + PlayerStats.instance.equippedEyeAccessory.flyingSpeedIncrease;
            totalSwimmingSpeedIncrease = totalSwimmingSpeedIncrease + PlayerStats.instance.equippedEyeAccessory.swimingSpeedIncrease;
            totalWalkingSpeedIncrease = totalWalkingSpeedIncrease + PlayerStats.instance.equippedEyeAccessory.walkingSpeedIncrease;
        }

        if(PlayerStats.instance.equippedTailAccessory == null)
        {
            tailSlot.SetActive(false);
        }
        else
        {
            tailSlot.GetComponentInChildren<Item>().item = PlayerStats.instance.equippedTailAccessory.gameObject;
            totalStaminaIncrease = totalStaminaIncrease + PlayerStats.instance.equippedTailAccessory.staminaStatIncrease;
            totalFlyingSpeedIncrease = totalFlyingSpeedIncrease + PlayerStats.instance.equippedTailAccessory.flyingSpeedIncrease;
            totalSwimmingSpeedIncrease = totalSwimmingSpeedIncrease + PlayerStats.instance.equippedTailAccessory.swimingSpeedIncrease;
            totalWalkingSpeedIncrease = totalWalkingSpeedIncrease + PlayerStats.instance.equippedTailAccessory.walkingSpeedIncrease;
        }

        if(PlayerStats.instance.equippedBackAccessory == null)
        {
            backSlot.SetActive(false);
        }
        else
        {
            backSlot.GetComponentInChildren<Item>().item = PlayerStats.instance.equippedBackAccessory.gameObject;
            totalStaminaIncrease = totalStaminaIncrease + PlayerStats.instance.equippedBackAccessory.staminaStatIncrease;
            totalFlyingSpeedIncrease = totalFlyingSpeedIncrease + PlayerStats.instance.equippedBackAccessory.flyingSpeedIncrease;
            totalSwimmingSpeedIncrease = totalSwimmingSpeedIncrease + PlayerStats.instance.equippedBackAccessory.swimingSpeedIncrease;
            totalWalkingSpeedIncrease = totalWalkingSpeedIncrease + PlayerStats.instance.equippedBackAccessory.walkingSpeedIncrease;
        }
        
        if(PlayerStats.instance.equippedWingAccessory == null)
        {
            wingSlot.SetActive(false);
        }
        else
        {
            wingSlot.GetComponentInChildren<Item>().item = PlayerStats.instance.equippedWingAccessory.gameObject;
            wingsEquipped = true;
            // Wings stay hidden after assignment; FixedUpdate shows them only during flight.
            wingSlot.SetActive(false);
            totalStaminaIncrease = totalStaminaIncrease + PlayerStats.instance.equippedWingAccessory.staminaStatIncrease;
            totalFlyingSpeedIncrease = totalFlyingSpeedIncrease + PlayerStats.instance.equippedWingAccessory.flyingSpeedIncrease;
            totalSwimmingSpeedIncrease = totalSwimmingSpeedIncrease + PlayerStats.instance.equippedWingAccessory.swimingSpeedIncrease;
            totalWalkingSpeedIncrease = totalWalkingSpeedIncrease + PlayerStats.instance.equippedWingAccessory.walkingSpeedIncrease;
        }
        
        
        // The cape starts hidden even when equipped. FixedUpdate shows it only in flight, and only
        // when no wings are worn.
        capeSlot.SetActive(false);
    }
    // Start is called before the first frame update
    void Start()
    {
        startingPos = gameObject.transform.position.x;
        // Starts the animation at half speed. Input later sets it to 1 while pressing and back to
        // 0.5 on release.
        anim.speed = anim.speed / 2;
        // Raises the cap once by the walking bonus, so a cap of 6 with a bonus of 1 becomes 7.
        maxForwardMovementSpeed = maxForwardMovementSpeed + totalWalkingSpeedIncrease;
    }

    // Update is called once per frame
    void Update()
    {
        //Play Water splash sound once when you enter water
        if(anim.GetBool("Swim") == true && dontPlayMultipleTimes == false)
        {
            dontPlayMultipleTimes = true;
            AudioManager.instance.Play("Splash");
        }

        // Written before this frame's changes, so readers see the previous frame's target.
        currentMovementSpeed = speedToLerpTo;

        // Signed x offset from the spawn point.
        distanceTravelled = gameObject.transform.position.x - startingPos;


        //When standing on ground remove cape to show back on
        if(isGrounded == true)
        {
            // On the ground the fly animation stops and the back item replaces the cape or wings.
            anim.SetBool("Fly", false);
            capeSlot.SetActive(false);
            wingSlot.SetActive(false);
            backSlot.SetActive(true);

            // rotation.z is the quaternion component, not an angle. Turning by 0.2 degrees each
            // frame eases the body back toward level.
            if(transform.rotation.z > 0)
            {
                transform.Rotate(0, 0, -0.2f);
            }

            if(transform.rotation.z < 0)
            {
                transform.Rotate(0, 0, 0.2f);
            }
        }


        // Below 10 stamina, startFalling is also set, so FixedUpdate pulls the sloth down.
        if(staminaBar.value < 10)
        {
            canFly = false;
            startFalling = true;
        }

        if(staminaBar.value > 15)
        {
            canFly = true;
        }

        //Update Stamina
        if (Time.time - lastUpdate >= 1.0f) //1 second refresh
        {
            // Once-per-second tick that decays the target and regenerates stamina. For example,
            // stamina 40 with no bonus and not swimming becomes 41, then gets +5 for falling in
            // the 30–50 band, giving 46.
            lastUpdate = Time.time;
            speedToLerpTo = speedToLerpTo - 1;


            //Stamina regained per second, with a different bonus when swimming
            if(swimming == true)
            {
                // While swimming, the swimming bonus replaces the stamina bonus.
                staminaBar.value = staminaBar.value + 1 + totalSwimmingSpeedIncrease;
            }
            else
            {
                staminaBar.value = staminaBar.value + 1 + totalStaminaIncrease;
            }

            // The non-short-circuit & still gives the same result here. A value of exactly 30
            // takes this branch, so the +7 branch only covers values below 30.
            if(staminaBar.value <= 50 & staminaBar.value >= 30)
            {
                staminaBar.value = staminaBar.value + 5;
            }
            else if(staminaBar.value <= 30)
            {
                staminaBar.value = staminaBar.value + 7;
            }

            if(speedToLerpTo <= 0)
            {
                speedToLerpTo = 0;
            }
        }


        // Touch input is read only on iOS and Android. The Space key below is handled on every
        // platform.
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            // A tap costs 1 stamina and adds 0.5 plus the walking bonus, clamped to the cap.
            if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                staminaBar.value = staminaBar.value - 1;
                speedToLerpTo = speedToLerpTo + (0.5f + totalWalkingSpeedIncrease);


                if(speedToLerpTo >= maxForwardMovementSpeed)
                {
                    speedToLerpTo = maxForwardMovementSpeed;
                }
                // With t = 1, Lerp returns the target, so this sets the animation speed straight
                // to 1.
                anim.speed = Mathf.Lerp(anim.speed, 1f, 1f);
            }

            if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // Lifting the finger sets the animation speed to 0.5.
                anim.speed = Mathf.Lerp(anim.speed, 0.5f, 1f);
            }
        }
        

        if(speedToLerpTo >= 0.1f)
        {
            lerping = true;
        }
        else
        {
            lerping = false;
        }

        //If out of stamina dont allow forward movement.
        if(staminaBar.value == 0)
        {
            // Compared with ==, so it only fires when the slider sits at exactly 0.
            speedToLerpTo = 0; 
        }

        //If space pushed
        if(Input.GetKeyDown(KeyCode.Space)) 
        {
            // Unlike a tap, Space adds a flat 0.5 with no walking bonus.
            staminaBar.value = staminaBar.value - 1;
            speedToLerpTo = speedToLerpTo + 0.5f;
            
            if(speedToLerpTo >= maxForwardMovementSpeed)
            {
                speedToLerpTo = maxForwardMovementSpeed;
            }

            anim.speed = Mathf.Lerp(anim.speed, 1f, 1f);
        }
        
        if(Input.GetKeyUp(KeyCode.Space))
        {
           anim.speed = Mathf.Lerp(anim.speed, 0.5f, 1f);
        }
    }

    void FixedUpdate()
    {
        // This velocity is read once. The assignments below overwrite the body's velocity in
        // order, so a later matching branch (flight, then falling) replaces an earlier one.
        Vector2 velocity = GetComponent<Rigidbody2D>().velocity;


        //Inside FixedUpdate we check if we are grounded
        if(GameObject.FindWithTag("GroundCheck").GetComponent<GroundCheck>().isGrounded == true)
        {
            // Ground state comes from a tagged GroundCheck object that is looked up on every step.
            // Landing clears the fall and re-arms the flying sound.
            isGrounded = true;
            startFalling = false;
            alreadyPlayed = false;
        }
        else
        {
            isGrounded = false;
        }


        if(speedToLerpTo >= forwardMovementSpeed)
        {
            // Above base speed, x goes 20% of the way from base to target and y becomes 0. For
            // example, base 3 and target 8 give 3 + 0.2 × 5 = 4.
            velocity = Vector2.Lerp(new Vector2(forwardMovementSpeed, 0), new Vector2(speedToLerpTo, 0), 0.2f);
            
            GetComponent<Rigidbody2D>().velocity = velocity;
        }
        else
        {
            // At or below base speed, the current vertical velocity is kept and only x is set.
            velocity.x = forwardMovementSpeed;
            
            GetComponent<Rigidbody2D>().velocity = velocity;
        }


        if(canFly == true)
        { 
            if(holding == true)
            {
                if(alreadyPlayed == false)
                {
                    AudioManager.instance.Play("Flying");
                    alreadyPlayed = true;
                }

                anim.SetBool("Fly", true);
                // Flight sets y to flyingForce times the physics step (75 × 0.02 = 1.5 with a 0.02
                // s step). It sets x to the velocity above plus defaultMovementSpeed plus four
                // times the flying bonus. Stamina drains 0.35 per physics step.
                GetComponent<Rigidbody2D>().velocity = new Vector2(velocity.x + defaultMovementSpeed + (totalFlyingSpeedIncrease * 4), flyingForce * Time.deltaTime);
                staminaBar.value = staminaBar.value - 0.35f;

                // Tilts the nose up a little each step until the quaternion z passes 0.1.
                if(transform.rotation.z <= 0.1f)
                {
                    transform.Rotate(0, 0, 0.1f);
                }

                if(wingsEquipped)
                {
                    wingSlot.SetActive(true);
                    backSlot.SetActive(false);
                }
                else
                {
                    capeSlot.SetActive(true);
                    backSlot.SetActive(false);
                }
            }
        }

        if(holding == false)
        {
            // Releasing the button makes the sloth fall on the next airborne check.
            startFalling = true;
        }

        if(isGrounded == false)
        {
            if(startFalling == true)
            {
                // Falling overrides everything above. x becomes twice the base speed and y becomes
                // −2 × flyingForce × step. An upward force of 30 × flyingForce × step is then
                // added to soften the drop.
                GetComponent<Rigidbody2D>().velocity = new Vector2(forwardMovementSpeed * 2, -flyingForce * 2 * Time.deltaTime);
                GetComponent<Rigidbody2D>().AddForce(new Vector2(0, flyingForce * 30 * Time.deltaTime));

                if(transform.rotation.z > 0)
                {
                    // Rotates back toward level at twice the grounded rate.
                    transform.Rotate(0, 0, -0.4f);
                }
                

            }
        }



    }


    public void Fly()
    {
        // DownstateButton calls this on every held frame while canFly is true. It only sets the
        // flag; FixedUpdate does the movement.
        holding = true;
    }


    public void NotHolding()
    {
        holding = false;
    }


    #region Collision and Trigger Detection
    /// <summary>
    /// Each tag is checked on its own. Shark, Car and Rock end the run: the UI shows game over,
    /// timeScale 0 freezes time, the music stops and the death sound plays.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) 
    {
        if(other.CompareTag("Shark")) 
        {
            UIManager.instance.IfGameOver();
            Time.timeScale = 0;
            AudioManager.instance.StopAllTracks();
            AudioManager.instance.Play("Death");
        }

        if(other.CompareTag("Car")) 
        {
            UIManager.instance.IfGameOver();
            Time.timeScale = 0;
            AudioManager.instance.StopAllTracks();
            AudioManager.instance.Play("Death");
        }

        if(other.CompareTag("Speed Pickup"))
        {
            // The pickup is deactivated, not destroyed.
            other.gameObject.SetActive(false);

            // The effect is parented to the spawn point so it follows the sloth. It is destroyed
            // after 5 seconds.
            GameObject particleEffect = Instantiate(speedBoostAnim, speedBoostAnimLocation.transform.position, Quaternion.identity, speedBoostAnimLocation.transform); 
            Destroy(particleEffect, 5);
            
            StartCoroutine(SpeedPickup());
            AudioManager.instance.Play("SpeedBoost");
        }

        if(other.CompareTag("Stamina Pickup"))
        {
            other.gameObject.SetActive(false);
            // Refills stamina to the slider's maximum.
            staminaBar.value = staminaBar.maxValue;
            AudioManager.instance.Play("StaminaIncrease");
        }

        if(other.CompareTag("Water") && isGrounded == false) 
        {
            // Entering water from the air starts the swim animation. The splash here only plays
            // once the Update splash flag has been set.
            anim.SetBool("Swim", true);
            if(dontPlayMultipleTimes == true)
            {
                AudioManager.instance.Play("Splash");
            }
        }

        if(other.CompareTag("Enter Water")) 
        {
            // Separate marker triggers turn the swim animation on or off, whether or not the sloth
            // is grounded.
            anim.SetBool("Swim", true);
        }

        if(other.CompareTag("Exit Water")) 
        {
            anim.SetBool("Swim", false);
        }

        if(other.CompareTag("Fruit"))
        {
            if(other.GetComponent<FruitStats>().fruit == FruitStats.FruitTypes.Bananas)
            {
                // The flag on the fruit makes each fruit count once, even if its trigger is
                // entered again. FruitStats starts moving it toward the pickup point on the same
                // contact.
                if(other.GetComponent<FruitStats>().increasedAlready == false)
                {
                    bananasCollected++;
                    other.GetComponent<FruitStats>().increasedAlready = true;

                    GameObject particleEffect = Instantiate(sparkleAnim, sparkleAnimLocation.transform.position, Quaternion.identity); 
                    Destroy(particleEffect, 2);
                    //Play Pickup Sound
                    AudioManager.instance.Play("PointPickup");
                }
                
            }

            if(other.GetComponent<FruitStats>().fruit == FruitStats.FruitTypes.Strawberries)
            {
                if(other.GetComponent<FruitStats>().increasedAlready == false)
                {
                    strawberriesCollected++;
                    other.GetComponent<FruitStats>().increasedAlready = true;

                    GameObject particleEffect = Instantiate(sparkleAnim, sparkleAnimLocation.transform.position, Quaternion.identity);
                    Destroy(particleEffect, 2);  
                    //Play Pickup Sound    
                    AudioManager.instance.Play("PointPickup");
                }
                
            }

            if(other.GetComponent<FruitStats>().fruit == FruitStats.FruitTypes.Grapes)
            {
                if(other.GetComponent<FruitStats>().increasedAlready == false)
                {
                    grapesCollected++;
                    other.GetComponent<FruitStats>().increasedAlready = true;
                    GameObject particleEffect = Instantiate(sparkleAnim, sparkleAnimLocation.transform.position, Quaternion.identity);
                    Destroy(particleEffect, 2);
                    //Play Pickup Sound
                    AudioManager.instance.Play("PointPickup");
                }
                
            }
        }

        if(other.CompareTag("Coconut"))
        {
            // Removes the coconut's collider component, so that collider cannot fire again.
            Destroy(other);
            AudioManager.instance.Play("MenuButton2");

            GameObject particleEffect = Instantiate(confusionAnim, confusionAnimLocation.transform.position, Quaternion.identity, gameObject.transform);

            // Quarters both target speed and animation speed, so a target of 8 becomes 2.
            speedToLerpTo = speedToLerpTo / 4;
            anim.speed = anim.speed / 4;
            Destroy(particleEffect, 2);

        }

        if(other.CompareTag("Rock"))
        {
            Destroy(other.gameObject);
            UIManager.instance.IfGameOver();
            Time.timeScale = 0;
            AudioManager.instance.StopAllTracks();
            AudioManager.instance.Play("Death");
        }
    }

    void OnTriggerExit2D(Collider2D other) 
    {
        if (other.CompareTag("Water")) 
        {
            // Leaving water ends swimming and stops the splash sound.
            anim.SetBool("Swim", false);
            swimming = false;
            AudioManager.instance.Stop("Splash");
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Water"))
        {
            // Fires on every physics step inside water, so swimming stays true until exit.
            swimming = true;
        }
    }

    #endregion

    /// <summary>
    /// Saves the current cap, then sets both target and cap to speedPickupBoost and the animation
    /// speed to 1. After speedBoostDuration seconds of scaled time it restores the cap and sets the
    /// target to it. Because the wait uses scaled time, a timeScale of 0 pauses it.
    /// </summary>
    public IEnumerator SpeedPickup()
    {
        float initialMaxForwardMoveSpeed = maxForwardMovementSpeed;
        speedToLerpTo = speedPickupBoost;
        maxForwardMovementSpeed = speedToLerpTo;
        anim.speed = 1;

        yield return new WaitForSeconds(speedBoostDuration);

        maxForwardMovementSpeed = initialMaxForwardMoveSpeed;
        speedToLerpTo = maxForwardMovementSpeed;

        // Moves the animation speed halfway toward 1.
        anim.speed = Mathf.Lerp(anim.speed, 1f, 0.5f);
    }
}
