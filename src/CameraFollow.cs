/*
 * Each frame pins the camera to the player's x, with y fixed at 0 and z at -10.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform Player;

    void Start()
    {

    }

    void Update()
    {
        transform.position = new Vector3(Player.position.x, 0, -10);
    }
}
