/*
 * Controls a shotgun enemy that patrols back and forth between two edge transforms. When the
 * player is within MinDistance and also horizontally between those edges, it stops to shoot,
 * draining health each time its gunshot effect finishes. Update moves or shoots using the previous
 * frame's isNearPlayer, then recomputes it and reverses direction at the edges. A collision with
 * the attacking player kills it for good and awards 50 points; while the player is dead, it keeps
 * patrolling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ManWithShotgun : MonoBehaviour
{
    public float DamageGivin = 15f;

    GameObject Canvas;
    Animator CanvasAnim;
    PlayerMovement PlayerScript;

    Animator Anim;
    public ParticleSystem GunShot;
    public float MinDistance;

    public Transform Player;
    public Transform RightEdge;
    public Transform LeftEdge;
    public GameObject ExplinationMark;


    public bool isFacingRight;
    float Speed = 1.13f;
    bool isNearPlayer;
    bool isDead;

    BoxCollider2D BC;
    CircleCollider2D CC;
    GameObject Manager;
    Manager ManagerScript;
    PauseMenu PauseMenuScript;

    void Start()
    {
        Speed = 1.13f;
        isDead = false;
        Anim = GetComponent<Animator>();
        ExplinationMark.SetActive(false);
        Canvas = GameObject.Find("Canvas");
        CanvasAnim = Canvas.GetComponent<Animator>();
        PlayerScript = Player.GetComponent<PlayerMovement>();
        Manager = GameObject.Find("Manager");
        ManagerScript = Manager.GetComponent<Manager>();
        BC = GetComponent<BoxCollider2D>();
        CC = GetComponent<CircleCollider2D>();
        PauseMenuScript = Manager.GetComponent<PauseMenu>();
    }

    // Update is called once per frame
    void Update()
    {
        // Pausing only sets the step to zero, so the detection and edge checks below still run.
        if(PauseMenuScript.isPaused)
        {
            Speed = 0;
        }

        else
        {
            Speed = 1.13f;
        }

        // At 1.13 units per second and 60 fps, each frame moves about 0.019 units.
        float Step = Speed * Time.deltaTime;

        if (!PlayerScript.isDead && !isDead)
        {
            if (!isNearPlayer)
            {
                ExplinationMark.SetActive(false);
                Anim.SetBool("isWalking", true);
                Anim.SetBool("isShooting", false);

                if (!isFacingRight)
                {
                    transform.position = new Vector3(transform.position.x - Step, transform.position.y, transform.position.z);
                    // The sign of the x scale mirrors the sprite so it faces the walking
                    // direction.
                    transform.localScale = new Vector3(-1f, 1f, 1f);
                }

                if (isFacingRight)
                {
                    transform.position = new Vector3(transform.position.x + Step, transform.position.y, transform.position.z);
                    transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }

            else
            {
                ExplinationMark.SetActive(true);
                Anim.SetBool("isShooting", true);
                Anim.SetBool("isWalking", false);

                // The particle system acts as the fire-rate timer. A new shot and its DamageGivin
                // hit happen only once the previous playback has stopped.
                if(!GunShot.isPlaying && !PlayerScript.isDead && !isDead)
                {
                    GunShot.Play();
                    PlayerScript.Health -= DamageGivin;
                    CanvasAnim.SetBool("isTakingDamage", true);
                    StartCoroutine(StopAnim());
                }

                // While shooting, it turns to face the player. If both x values are equal, the
                // facing stays as it was.
                if (Player.position.x > transform.position.x)
                {
                    transform.localScale = new Vector3(1f, 1f, 1f);
                }

                if (Player.position.x < transform.position.x)
                {
                    transform.localScale = new Vector3(-1f, 1f, 1f);
                }
            }
        }

        else
        {
            // Reached when the player or this enemy is dead, and only a dead enemy stands still.
            if(!isDead)
            {
                ExplinationMark.SetActive(false);
                Anim.SetBool("isWalking", true);
                Anim.SetBool("isShooting", false);

                if (!isFacingRight)
                {
                    transform.position = new Vector3(transform.position.x - Step, transform.position.y, transform.position.z);
                    transform.localScale = new Vector3(-1f, 1f, 1f);
                }

                if (isFacingRight)
                {
                    transform.position = new Vector3(transform.position.x + Step, transform.position.y, transform.position.z);
                    transform.localScale = new Vector3(1f, 1f, 1f);
                }
            }
            
        }

        


        float Distance;

        Distance = Vector3.Distance(transform.position, Player.position);


        // Distance is measured in 3D, including z. The player must also lie strictly between the
        // edges, so a player beyond the patrol range is never shot.
        if (Distance <= MinDistance)
        {
            if(Player.position.x < RightEdge.position.x)
            {
                if(Player.position.x > LeftEdge.position.x)
                {
                    isNearPlayer = true;
                }

                else
                {
                    isNearPlayer = false;
                }
            }

            else
            {
                isNearPlayer = false;
            }
        }

        else
        {
            isNearPlayer = false;
        }
        
        
        SwitchDirection();
         
    }

    void SwitchDirection()
    {
        // This check runs after moving. Once x reaches or passes an edge the direction flips, so
        // the enemy can pass the edge by up to one step.
        if (transform.position.x >= RightEdge.position.x)
        {
            isFacingRight = false;
        }

        if (transform.position.x <= LeftEdge.position.x)
        {
            isFacingRight = true;
        }

    }

    IEnumerator StopAnim()
    {
        yield return new WaitForSeconds(0.5f);
        CanvasAnim.SetBool("isTakingDamage", false);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.name == "Player" && PlayerScript.isAttacking && !isDead)
        {
            Anim.SetBool("isDead", true);
            ExplinationMark.SetActive(false);
            // Both colliders are switched off, and isDead halts all movement and shooting in
            // Update.
            BC.enabled = false;
            CC.enabled = false;

            ManagerScript.Score += 50;

            isDead = true;
        }
    }
}
