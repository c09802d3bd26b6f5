using UnityEngine;

public class HealthPack : MonoBehaviour
{
    GameObject Player;
    PlayerMovement PlayerScript;

    public float HeathGained = 3f;

    // Start is called before the first frame update
    void Start()
    {
        Player = GameObject.Find("Player");
        PlayerScript = Player.GetComponent<PlayerMovement>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
            // Up to 97 the pack adds HeathGained, so exactly 97 becomes 100.
            if (PlayerScript.Health <= 97)
            {
                PlayerScript.Health += HeathGained;
                Destroy(gameObject);
            }

            // Covers health above 97, e.g. 98.5 is set to 100 instead of going to 101.5; at 100 or
            // more the pack stays.
            else if (PlayerScript.Health >= 97 && PlayerScript.Health < 100)
            {
                PlayerScript.Health = 100;
                Destroy(gameObject);
            }
        }
       
    }
}
