/*
 * Moves this bat toward an assigned target point at a constant speed every frame. When it overlaps
 * the object named Player, it takes DamageGivin from the player's health and plays the canvas
 * damage animation for half a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BatAttack : MonoBehaviour
{
    GameObject Canvas;
    Animator CanvasAnim;
    public float DamageGivin = 3f;

    public Transform FollowingPoint;
    GameObject Player;
    PlayerMovement PlayerScript;


    public float StartSpeed;
    float CurrentSpeed;

    void Start()
    {
        Canvas = GameObject.Find("Canvas");
        Player = GameObject.Find("Player");
        CanvasAnim = Canvas.GetComponent<Animator>();
        PlayerScript = Player.GetComponent<PlayerMovement>();
        CurrentSpeed = StartSpeed;
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTowards never overshoots, so the bat comes to rest on the point. For example, a
        // speed of 4 at 60 fps covers about 0.067 units per frame.
        gameObject.transform.position = Vector3.MoveTowards(transform.position, FollowingPoint.position, CurrentSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
            PlayerScript.Health -= DamageGivin;
            CanvasAnim.SetBool("isTakingDamage", true);
            // Each hit starts its own half-second timer, and the first timer to finish clears the
            // flag.
            StartCoroutine(StopAnim());
        }
    }

    IEnumerator StopAnim()
    {
        yield return new WaitForSeconds(0.5f);
        CanvasAnim.SetBool("isTakingDamage", false);
    }
}
