using UnityEngine;

public class TransformArea : MonoBehaviour
{
    public ParticleSystem Particle;
    public bool Graveyard;
    public bool HouseLot;
    public bool Field;

    private GameObject Player;
    private PlayerMovement PlayerScript;
    private bool isInArea;
    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.Find("Player");
        PlayerScript = Player.GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isInArea && Input.GetKeyDown(KeyCode.E))
        {
            PlayerScript.Gravestone = !PlayerScript.Gravestone;
        }
    }

    /// <summary>
    /// While the player stays in the trigger, each E press flips the player's gravestone form.
    /// PlayerMovement's graveyard bounds also rewrite that flag every frame.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
            isInArea = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
            isInArea = false;
        }
    }

}
