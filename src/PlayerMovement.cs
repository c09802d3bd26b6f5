/*
 * Moves a 2D player and drives its Animator booleans for running, jumping, crouching, attacking
 * and death, using either keyboard input or public methods called by mobile buttons. Start finds
 * the object named "Manager" and keeps its PauseMenu; Update reads that menu's isPaused every
 * frame and does nothing while it is true. The player has three forms: normal, winged (HasWings)
 * and gravestone (Gravestone), and each form changes which body objects are shown and how Speed
 * and jumps behave. isJumping is set by a jump and cleared only by touching "Ground", while
 * coroutines reset the animator's attack and jump flags after fixed delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public AudioSource Jump;

    public GameObject[] GraveyardPoints;
    public GameObject[] HoursePoints;
    public ParticleSystem Particle;
    public ParticleSystem Blood;

    public GameObject Body;
    public GameObject Wings;
    public GameObject GraveStone;

    public float JumpSpeed;
    public float Speed;
    public float Health;

    private bool isJumping;
    public bool isAttacking;
    public bool HasWings;
    public bool Gravestone;
    public bool isDead;
    private bool isRunningMobile;

    public bool usingMobile;

    private Rigidbody2D RB;

    private Animator Anim;

    /// <summary>
    /// Start needs an object named exactly "Manager" with a PauseMenu; otherwise GetComponent is
    /// called on null and Start throws.
    /// </summary>
    private GameObject Manager;
    private PauseMenu PauseMenuScript;

    /// <summary>
    /// On keyboard this is rewritten each frame from the Horizontal axis; on mobile it keeps the
    /// last value set by the run buttons (-1, 0 or 1).
    /// </summary>
    private float HorizontalValue;

    void Start()
    {
        isRunningMobile = false;

        Manager = GameObject.Find("Manager");

        PauseMenuScript = Manager.GetComponent<PauseMenu>();
        Health = 100;
        isDead = false;
        Gravestone = false;
        isJumping = false;

        RB = GetComponent<Rigidbody2D>();


        Anim = GetComponent<Animator>();
        // Overrides any gravity scale set on the Rigidbody2D, so gravity acts on the player at
        // twice its normal strength.
        RB.gravityScale = 2f;
    }

    // Update is called once per frame

    void Update()
    {
        // While paused, the death check and the movement below are skipped as well as the input
        // handling.
        if (PauseMenuScript.isPaused == false)
        {
            if (HasWings == false && Gravestone == false && isDead == false)
            {
                Body.SetActive(true);

                GraveStone.SetActive(false);

                Wings.SetActive(false);

                if (usingMobile == false)
                {
                    if (Input.GetKeyDown(KeyCode.Mouse0) || Input.GetKeyDown(KeyCode.Q))
                    {
                        Anim.SetBool("isAttacking", true);
                        StartCoroutine(StopAttacking());
                    }
                }
                // Mirrors the animator flag so other scripts can read it; it stays true for the
                // 0.75 seconds until StopAttacking clears the flag.
                if (Anim.GetBool("isAttacking") == true)
                {
                    isAttacking = true;
                }
                else
                {
                    isAttacking = false;
                }

                // isCrouching is read here before the crouch block below sets it, so this test
                // uses the value from the previous frame.
                if (Input.GetKey(KeyCode.D) && Anim.GetBool("isCrouching") == false
                    || Input.GetKey(KeyCode.A) && Anim.GetBool("isCrouching") == false
                    || Input.GetKey(KeyCode.RightArrow) && Anim.GetBool("isCrouching") == false
                    || Input.GetKey(KeyCode.LeftArrow) && Anim.GetBool("isCrouching") == false
                    || isRunningMobile == true && Anim.GetBool("isCrouching") == false)
                {
                    // Only this running jump plays the sound, and it accepts W or Space but not
                    // UpArrow.
                    if (Input.GetKeyDown(KeyCode.W) && isJumping == false || Input.GetKeyDown(KeyCode.Space) && isJumping == false)
                    {
                        Jump.Play();
                        RB.AddForce(new Vector2(0, JumpSpeed), ForceMode2D.Impulse);
                        Anim.SetBool("RunToJump", true);
                        Anim.SetBool("isJumping", true);

                        isJumping = true;

                        StartCoroutine(StopJumpAnim());
                    }
                    else
                    {
                        // RunToJump is cleared here only while running, so a standing jump leaves
                        // it true until a later frame spent running.
                        Anim.SetBool("RunToJump", false);
                    }
                    Anim.SetBool("isRunning", true);
                }
                else
                {
                    // Standing jump: it also accepts UpArrow but plays no sound.
                    if (Input.GetKeyDown(KeyCode.W) && isJumping == false || Input.GetKeyDown(KeyCode.Space) && isJumping == false || Input.GetKeyDown(KeyCode.UpArrow) && isJumping == false)
                    {
                        RB.AddForce(new Vector2(0, JumpSpeed), ForceMode2D.Impulse);
                        Anim.SetBool("RunToJump", true);
                        Anim.SetBool("isJumping", true);

                        isJumping = true;

                        StartCoroutine(StopJumpAnim());


                    }
                    Anim.SetBool("isRunning", false);
                }

                // C uses GetKeyDown, so it crouches for a single frame, while S and LeftControl
                // hold it. Speed is overwritten every frame: 2 crouched, 5 otherwise.
                // On mobile, StartCrouch holds it until StopCrouch.
                if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.LeftControl) || Input.GetKeyDown(KeyCode.C) || usingMobile && Anim.GetBool("isCrouching"))
                {
                    // Only D, A or a mobile run button switch on CrouchWalk; the arrow keys move
                    // the player but do not.
                    if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.A) || isRunningMobile == true)
                    {
                        Anim.SetBool("CrouchWalk", true);
                    }
                    else
                    {
                        Anim.SetBool("CrouchWalk", false);
                    }
                    Anim.SetBool("isCrouching", true);
                    Speed = 2;
                }
                else
                {
                    Anim.SetBool("CrouchWalk", false);
                    Anim.SetBool("isCrouching", false);
                    Speed = 5;
                }
            }
            else
            {
                // In winged form the impulse neither checks nor sets isJumping in a way that
                // blocks it, so each press adds another JumpSpeed, allowing repeated flaps in the
                // air.
                if (HasWings == true)
                {
                    GraveStone.SetActive(false);
                    Body.SetActive(true);
                    Wings.SetActive(true);

                    if (Input.GetKeyDown(KeyCode.W) && isJumping == false || Input.GetKeyDown(KeyCode.Space) && isJumping == false || Input.GetKeyDown(KeyCode.UpArrow) && isJumping == false)
                    {
                        RB.AddForce(new Vector2(0, JumpSpeed), ForceMode2D.Impulse);
                    }
                }

                // Speed is 0 in gravestone form and 5 in every other form handled here, including
                // winged.
                if (Gravestone == true)
                {
                    Body.SetActive(false);
                    Wings.SetActive(false);
                    GraveStone.SetActive(true);
                    Speed = 0;
                }
                else
                {
                    Speed = 5f;
                }
            }

            if (usingMobile == false)
            {
                HorizontalValue = Input.GetAxis("Horizontal");
            }

            // For example, Speed 5, deltaTime 0.02 and HorizontalValue 1 give a step of 0.1 units
            // to the right; crouched at Speed 2 the same frame gives 0.04.
            float newTrans = Speed * Time.deltaTime * HorizontalValue;

            // Facing follows the sign of HorizontalValue; a value of exactly 0 keeps the last
            // facing.
            if (HorizontalValue > 0.0f)
            {
                transform.localScale = new Vector3(1f, 1f, 1f);
            }

            if (HorizontalValue < 0.0f)
            {
                transform.localScale = new Vector3(-1f, 1f, 1f);
            }

            // A dead player still turns to face the input but no longer moves.
            if (isDead == false)
            {
                transform.position = new Vector3(transform.position.x + newTrans, transform.position.y, transform.position.z);
            }

            // GraveyardPoints needs at least four entries, read in pairs as right edge then left
            // edge. Inside a span, Gravestone equals "E held this frame"; outside every span the
            // flag is left as it was.
            if (transform.position.x < GraveyardPoints[0].transform.position.x && transform.position.x > GraveyardPoints[1].transform.position.x)
            {
                if (Input.GetKey(KeyCode.E))
                {
                    Gravestone = true;
                }
                else
                {
                    Gravestone = false;
                }

            }

            if (transform.position.x < GraveyardPoints[2].transform.position.x && transform.position.x > GraveyardPoints[3].transform.position.x)
            {
                if (Input.GetKey(KeyCode.E))
                {
                    Gravestone = true;
                }
                else
                {
                    Gravestone = false;
                }

            }

            // Setting isDead inside Die makes this run once, even though Health can keep falling.
            if (Health <= 0 && isDead == false)
            {
                Die();
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only an object named exactly "Ground" ends a jump; landing on anything else leaves
        // isJumping true and blocks the guarded jumps.
        if (collision.transform.name == "Ground")
        {
            isJumping = false;
        }
    }

    IEnumerator StopJumpAnim()
    {
        yield return new WaitForSeconds(0.5f);

        Anim.SetBool("isJumping", false);
    }

    IEnumerator StopAttacking()
    {
        yield return new WaitForSeconds(0.75f);

        Anim.SetBool("isAttacking", false);
    }

    /// <summary>
    /// Blood starts only if it is not already playing. The one-degree tilt and the cleared
    /// constraints let the body rotate freely and topple under physics.
    /// </summary>
    public void Die()
    {
        isDead = true;
        if (Blood.isPlaying == false)
        {
            Blood.Play();
        }

        transform.Rotate(0, 0, -1f);

        Anim.SetBool("isDead", true);
        RB.constraints = RigidbodyConstraints2D.None;


    }

    /// <summary>
    /// Pressing and releasing a mobile button set a direction and then clear it. Either Stop method
    /// sets HorizontalValue back to 0, whatever the direction.
    /// </summary>
    public void RunMobileRight()
    {
        isRunningMobile = true;
        HorizontalValue = 1f;
    }

    public void StopRunMobileRight()
    {
        isRunningMobile = false;
        HorizontalValue = 0;
    }
    public void RunMobileLeft()
    {
        isRunningMobile = true;
        HorizontalValue = -1f;
    }

    public void StopRunMobileLeft()
    {
        isRunningMobile = false;
        HorizontalValue = 0f;
    }

    public void Attack()
    {
        Anim.SetBool("isAttacking", true);
        StartCoroutine(StopAttacking());
    }

    /// <summary>
    /// With usingMobile set, Update's crouch check reads this flag, so the crouch lasts until
    /// StopCrouch.
    /// </summary>
    public void StartCrouch()
    {
        Anim.SetBool("isCrouching", true);
        Speed = 2;
    }

    public void StopCrouch()
    {
        Anim.SetBool("CrouchWalk", false);
        Anim.SetBool("isCrouching", false);
        Speed = 5;
    }

    /// <summary>
    /// Mobile jump, with the same guards as the keyboard jump plus pause, death and gravestone
    /// checks. HasWings is not checked, so winged players get one impulse per landing here.
    /// </summary>
    public void Jumping()
    {
        if (isJumping == false && isDead == false && Gravestone == false && PauseMenuScript.isPaused == false)
        {
            RB.AddForce(new Vector2(0, JumpSpeed), ForceMode2D.Impulse);
            Anim.SetBool("RunToJump", true);
            Anim.SetBool("isJumping", true);

            isJumping = true;

            StartCoroutine(StopJumpAnim());
        }
    }
}
