/*
 * Drives a bat toward a target point that it moves itself. Every 2 to 4 whole seconds the point
 * jumps to a random spot within MaxDistanceFromPlayer of the player horizontally and between -4.75
 * and 5 vertically, and each frame the bat glides toward it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatMovement : MonoBehaviour
{
    public float MaxDistanceFromPlayer = 15f;
    float MaxY = 5f;
    float MinY = -4.75f; 
    float MaxX;
    float MinX;

    public Transform FollowingPoint;
    GameObject Player;
    public float Speed;

    float XValue;
    float YValue;

    void Start()
    {
        Player = GameObject.Find("Player");


        MinX = Player.transform.position.x - MaxDistanceFromPlayer;
        MaxX = Player.transform.position.x + MaxDistanceFromPlayer;
        YValue = Random.Range(MaxY, MinY);
        XValue = Random.Range(MaxX, MinX);
        FollowingPoint.transform.position = new Vector3(XValue, YValue, 0);


        NewSpot();
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position = Vector3.MoveTowards(transform.position, FollowingPoint.position, Speed * Time.deltaTime);

        // These bounds are recomputed every frame, so the next pick uses the player's current
        // position. With the player at x 10 and the default of 15, the new x falls between -5 and
        // 25.
        MinX = Player.transform.position.x - MaxDistanceFromPlayer;
        MaxX = Player.transform.position.x + MaxDistanceFromPlayer;
    }

    IEnumerator FindNewSpotWait()
    {
        float SecondsTime = Random.Range(2, 5);
        yield return new WaitForSeconds(SecondsTime);
        NewSpot();
    }

    void NewSpot()
    {
        YValue = Random.Range(MaxY, MinY);
        XValue = Random.Range(MaxX, MinX);
        FollowingPoint.transform.position = new Vector3(XValue, YValue, 0);


        // Each call schedules the next one, which keeps a single repeating chain going.
        StartCoroutine(FindNewSpotWait());
    }

   

}
