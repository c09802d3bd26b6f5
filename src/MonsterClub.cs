/*
 * Takes health from the object named "Player" when it enters this trigger, unless the parent
 * Monster has died, and shows the Canvas damage animation for half a second. Player,
 * PlayerMovement and Canvas are looked up by name in Start, so those objects must exist when this
 * object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonsterClub : MonoBehaviour
{
    private GameObject Canvas;
    private Animator CanvasAnim;

    private GameObject Player;
    private PlayerMovement PlayerScript;

    private Monster MonsterScript;
    public float DamageGivin = 15;
   

    // Use this for initialization
    void Start()
    {
        Canvas = GameObject.Find("Canvas");
        Player = GameObject.Find("Player");

        CanvasAnim = Canvas.GetComponent<Animator>();
        PlayerScript = Player.GetComponent<PlayerMovement>();
        // GetComponentInParent checks this object first, then its parents, so the club may sit on
        // a child of the Monster.
        MonsterScript = GetComponentInParent<Monster>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Player" && MonsterScript.HasDied == false)
        {
            // The damage is halved, so the default 15 takes 7.5 health on each entry.
            PlayerScript.Health = PlayerScript.Health - (DamageGivin / 2);
            CanvasAnim.SetBool("isTakingDamage", true);
            StartCoroutine(StopAnim());
        }
    }

    IEnumerator StopAnim()
    {
        yield return new WaitForSeconds(0.5f);
        CanvasAnim.SetBool("isTakingDamage", false);
    }

}
