/*
 * Keeps one "Music"-tagged object alive across scene loads and destroys any extra copy that
 * appears.
 */
using UnityEngine;

public class MusicLoader : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        GameObject[] objs = GameObject.FindGameObjectsWithTag("Music");

        if(objs.Length > 1)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this.gameObject);
    }
}
