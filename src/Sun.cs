using UnityEngine;

public class Sun : MonoBehaviour
{
    public Transform Camera;
    public float XOffset;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
            // Tracks the camera horizontally at a fixed XOffset; Y and Z stay put.
            transform.position = new Vector3(XOffset+ Camera.position.x, transform.position.y, transform.position.z);
        
    }
}
