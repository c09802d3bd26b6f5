using UnityEngine;

public class LevelTexts : MonoBehaviour
{
    public GameObject Text;

    bool isEnabled;

    // Start is called before the first frame update
    void Start()
    {
        isEnabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Text state is applied every frame, so EnableObject and DisableObject take effect on the
        // next Update.
        if(isEnabled)
        {
            Text.SetActive(true);
        }

        else
        {
            Text.SetActive(false);
        }
    }

    public void EnableObject()
    {
        isEnabled = true;
    }

    public void DisableObject()
    {
        isEnabled = false;
    }
}
