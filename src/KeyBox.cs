/*
 * Runs a key chest that the player must stand at. On desktop, pressing E plays the opening
 * animation; after four seconds a second E press takes the key, and the prompts change to match.
 * On mobile, entering the trigger takes the key at once. Taking the key sets the manager's HasKey
 * flag, which Manager and Gate read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KeyBox : MonoBehaviour
{
    public GameObject OpenBoxText;
    public GameObject GrabKeyText;
    public GameObject Key;
    public GameObject Box;

    Animator KeyAnim;
    GameObject Manager;
    bool isOpen;
    bool isInBox;

    public bool usingMobile;

    Manager ManagerScript;
    // Start is called before the first frame update
    void Start()
    {
        OpenBoxText.SetActive(false);
        GrabKeyText.SetActive(false);
        Key.SetActive(true);
        isOpen = false;
        Manager = GameObject.Find("Manager");
        ManagerScript = Manager.GetComponent<Manager>();
        KeyAnim = Box.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // isInBox is set by the player entering and cleared by the player leaving.
        if(isInBox)
        {
            if (usingMobile)
            {
                GrabKey();
            }

            else
            {
                if (!isOpen)
                {
                    OpenBoxText.SetActive(true);
                }

                else
                {
                    OpenBoxText.SetActive(false);
                    GrabKeyText.SetActive(true);
                }



                // Every E press starts its own four-second wait, and whichever wait finishes first
                // marks the box open.
                if (Input.GetKeyDown(KeyCode.E))
                {
                    KeyAnim.SetBool("isOpening", true);
                    StartCoroutine(WaitForKey());
                }

                // Once the box is open, the same press also sets the opening animation flag above
                // again.
                if (isOpen && Input.GetKeyDown(KeyCode.E))
                {
                    GrabKey();
                }
            }
            
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
            isInBox = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
            OpenBoxText.SetActive(false);
            GrabKeyText.SetActive(false);
            // isOpen is not reset here, so a player who comes back later can take the key with a
            // single E press.
            KeyAnim.SetBool("isClosing", true);
            isInBox = false;
        }
    }

    void GrabKey()
    {
        ManagerScript.HasKey = true;
        Key.SetActive(false);
    }

    IEnumerator WaitForKey()
    {
        yield return new WaitForSeconds(4);
        isOpen = true;
    }
}
