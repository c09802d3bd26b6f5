using UnityEngine;

public class Gate : MonoBehaviour
{
    public GameObject GateMesh;
    public ParticleSystem GateDisappear;
    public GameObject NoKeyText;
    public GameObject EscapeText;

    GameObject ManagerGO;
    Manager ManagerScript;

    public bool usingMobile;

    // Start is called before the first frame update
    void Start()
    {
        ManagerGO = GameObject.Find("Manager");
        ManagerScript = ManagerGO.GetComponent<Manager>();
        NoKeyText.SetActive(false);
        EscapeText.SetActive(false);
        GateMesh.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// On desktop the prompt text updates for any collider staying inside, not only the player.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (!usingMobile)
        {
            if (ManagerScript.HasKey)
            {
                EscapeText.SetActive(true);
                NoKeyText.SetActive(false);
            }

            if (!ManagerScript.HasKey)
            {
                EscapeText.SetActive(false);
                NoKeyText.SetActive(true);
            }

            // GetKeyDown inside OnTriggerStay2D only fires when a physics step runs on the frame
            // the key went down.
            if (collision.name == "Player" && ManagerScript.HasKey && Input.GetKeyDown(KeyCode.E))
            {
                GateDisappear.Play();
                GateMesh.SetActive(false);
                // EndGame guards itself, so repeated calls while standing here add the win bonus
                // only once.
                ManagerScript.EndGame();
            }
        }

        else if (collision.name == "Player" && ManagerScript.HasKey)
        { 
            GateDisappear.Play();
            GateMesh.SetActive(false);
            ManagerScript.EndGame();
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (!usingMobile)
        {
            NoKeyText.SetActive(false);
            EscapeText.SetActive(false);
        }

        
    }
}
