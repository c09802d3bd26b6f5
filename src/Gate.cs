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
    bool isAtGate;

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
        // Read here, not in the physics callback, so each key-down is seen once on its frame.
        if (isAtGate && ManagerScript.HasKey && Input.GetKeyDown(KeyCode.E))
        {
            GateDisappear.Play();
            GateMesh.SetActive(false);
            // EndGame guards itself, so repeated calls while standing here add the win bonus
            // only once.
            ManagerScript.EndGame();
        }
    }

    /// <summary>
    /// On desktop the prompt text updates while the player stays inside.
    /// </summary>
    void OnTriggerStay2D(Collider2D collision)
    {
        if (!usingMobile && collision.name == "Player")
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

            isAtGate = true;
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
        if (!usingMobile && collision.name == "Player")
        {
            NoKeyText.SetActive(false);
            EscapeText.SetActive(false);
            isAtGate = false;
        }

        
    }
}
