using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Patrols between LeftEdge and RightEdge, turns toward the player, and attacks inside
/// MinDistanceFromPlayer. Each hit costs 25 health, and death at 0 awards 100 score.
/// </summary>
public class Monster : MonoBehaviour
{
    private GameObject Player;
    public float NextCheck = 0.2f;
    public float MinDistanceFromPlayer;
    public float Speed;
    public Transform RightEdge;
    public Transform LeftEdge;
    public float Health = 100;
    private float LastXPos;
    private float NextHitTime;
    private float DamageRate;
    private bool isWalking;
    private bool FacingRight;
    private bool CloseToPlayer;
    public bool isAttacking;
    public bool HasDied;

    private PlayerMovement PlayerScript;
    private GameObject Manager;
    private Manager ManagerScript;

    private Animator Anim;
    private BoxCollider2D BC;
    private CircleCollider2D CC;

    // Use this for initialization
    void Start()
    {
        //Locates the player and initializes the Animator
        HasDied = false;
        Player = GameObject.Find("Player");
        BC = GetComponent<BoxCollider2D>();
        CC = GetComponent<CircleCollider2D>();
        
        Manager = GameObject.Find("Manager");
        ManagerScript = Manager.GetComponent<Manager>();

        PlayerScript = Player.GetComponent<PlayerMovement>();
        Anim = GetComponent<Animator>();
       
    }

    // Update is called once per frame
    void Update()
    {
        
        var Dist = Speed * Time.deltaTime;
        SwitchDirection();

        //If the player is not near the Zombie, walk towards the player
        if(CloseToPlayer == false)
        {
            if (FacingRight == true)
            {
                transform.localScale = new Vector3(1, 1, 1);
                // Y and Z are forced to -3.22 and -1 every frame, so any vertical placement set in
                // the scene is overwritten.
                transform.position = new Vector3(transform.position.x + (Dist), -3.22f, -1f);
            }
            if (FacingRight == false)
            {
                transform.localScale = new Vector3(-1, 1, 1);
                transform.position = new Vector3(transform.position.x - (Dist), -3.22f, -1f);
            }
        }

        //Checks the distance of the player to the zombie
        float dis = Vector3.Distance(Player.transform.position, transform.position);

        //If the player is close to the zombie, attack the player
        if(dis < MinDistanceFromPlayer)
        {
            CloseToPlayer = true;
            Anim.SetBool("isWalking", false);
            Anim.SetBool("isAttacking", true);
        }
        else
        {
            CloseToPlayer = false;
            Anim.SetBool("isWalking", true);
            Anim.SetBool("isAttacking", false);

        }

        // Mirrors the animator's attack flag but stays false once dead, even while the animator
        // still reports attacking.
        if(Anim.GetBool("isAttacking") == true)
        {
            if(HasDied == true)
            {
                isAttacking = false;
            }
            else if (HasDied == false)
            {
                 isAttacking = true;
            }
        }
        else
        {
            isAttacking = false;
        }

        // Facing the player runs after SwitchDirection, so it overrides the edge turn, but only
        // while the player is inside the edges.
        if(Player.transform.position.x > LeftEdge.transform.position.x)
        {
            if(transform.position.x > Player.transform.position.x)
            {
                FacingRight = false;
            }
        }

        if (Player.transform.position.x < RightEdge.position.x)
        {
            if (transform.position.x < Player.transform.position.x)
            {
                FacingRight = true;
            }
        }

        // NextHitTime limits damage to one 25-point hit per 0.75 s. From 100 health that is four
        // hits, at least 2.25 s from first to last.
        if (dis < MinDistanceFromPlayer && PlayerScript.isAttacking == true && HasDied == false && Time.time > NextHitTime)
        {
            Health = Health - 25;
            NextHitTime = Time.time + 0.75f;
        }

        // The HasDied guard makes this block run once, so score is added only once per monster.
        if(Health <= 0 && HasDied == false)
        {
            HasDied = true;
            Anim.SetBool("isDead", true);
            isAttacking = false;
            BC.enabled = false;
            CC.enabled = false;
            Speed = 0f;

            ManagerScript.Score = ManagerScript.Score + 100f;
        }
            
    }

   //Code in so monster knows when to switch directions
    void SwitchDirection()
    {
        // Comparisons are inclusive so that overshooting an edge by one frame's step still turns
        // the monster back.
        if(transform.position.x >= RightEdge.position.x)
        {
            FacingRight = false;
        }      
        if(transform.position.x <= LeftEdge.position.x)
        {
            FacingRight = true;
        }
    }

}
