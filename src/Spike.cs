using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spike : MonoBehaviour
{
    private GameObject Canvas;
    private GameObject Player;

    private Animator DamageAnim;
    private PlayerMovement PlayerScript;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.Find("Player");
        Canvas = GameObject.Find("Canvas");
        DamageAnim = Canvas.GetComponent<Animator>();
        PlayerScript = Player.GetComponent<PlayerMovement>();

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
            // Each entry of the player costs 12 health. From 100, eight hits leave 4 and the
            // ninth reaches -8, so the player dies.
            PlayerScript.Health -= 12f;

            DamageAnim.SetBool("isTakingDamage", true);

            // The Canvas damage flash is cleared after 0.5 s; overlapping hits share the one bool.
            StartCoroutine(StopAnim());
        }
    }

    IEnumerator StopAnim()
    {
        yield return new WaitForSeconds(.5f);
        DamageAnim.SetBool("isTakingDamage", false);

    }
}
