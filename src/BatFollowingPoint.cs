/*
 * Repositions this target point at random inside a band between a pair of edge objects. It then
 * waits a random whole number of seconds and repeats, as a self-restarting coroutine chain that
 * Start begins once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BatFollowingPoint : MonoBehaviour
{
    public bool Group1 = true;
    public bool Group2 = true;

    GameObject RightEdge;
    GameObject LeftEdge;

    float XPos;
    float YPos;

    void Start()
    {
        // Group2 is checked only when Group1 is false. With both false, the third edge pair is
        // used.
        if (Group1)
        {
            RightEdge = GameObject.Find("BatRightEdge");
            LeftEdge = GameObject.Find("BatLeftEdge");
        }
        else if (Group2)
        {
            RightEdge = GameObject.Find("BatRightEdge1");
            LeftEdge = GameObject.Find("BatLeftEdge1");
        }
        else
        {
            RightEdge = GameObject.Find("BatRightEdge2");
            LeftEdge = GameObject.Find("BatLeftEdge2");
        }

        NewPos();
    }

    // Update is called once per frame
    void Update()
    {


    }

    IEnumerator NewPosWait()
    {
        // Both bounds are integers, so the integer overload is used and the wait is 1 to 5 whole
        // seconds.
        float RandomTime = Random.Range(1, 6);
        yield return new WaitForSeconds(RandomTime);
        NewPos();
    }

    void NewPos()
    {
        XPos = Random.Range(LeftEdge.transform.position.x, RightEdge.transform.position.x);
        // The float overload accepts reversed bounds, so y lands between -3.85 and 5.
        YPos = Random.Range(5, -3.85f);
        transform.position = new Vector3(XPos, YPos, -1);
        StartCoroutine(NewPosWait());
    }
}
