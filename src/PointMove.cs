/*
 * Moves its object through the world positions of the "point" child's children, forward to the
 * last and back to the first, over and over, once play or revive starts it.
 */
using UnityEngine;

public class PointMove : MonoBehaviour
{
    private Vector3 oldP;
    private Vector3 moveP;
    private Transform point;
    private int index;
    private int addInx;
    private bool isPlay;

    private Vector3[] moveList;
    private float[] speedList;

    void Start()
    {
        oldP = this.gameObject.transform.position;
        moveP = oldP;
        point = this.gameObject.transform.Find("point");


        moveList = new Vector3[point.childCount];
        speedList = new float[moveList.Length];
        for (int i = 0, len = moveList.Length; i < len; i++)
        {
            Transform obj = point.GetChild(i);
            // A waypoint's speed in units per second is the length of its local scale vector;
            // scale (1,1,1) gives about 1.73.
            speedList[i] = obj.localScale.magnitude;
            moveList[i] = obj.position;
        }
        index = 0;
        addInx = 1;
        isPlay = false;
    }

    void Update()
    {
        if ( !isPlay )
        {
            return;
        }
        Vector3 v = moveList[index];
        // When the waypoint is reached, the index moves on. Past the end it turns back to the
        // second-to-last, and below zero it turns to the second, so end points are not repeated.
        // With waypoints 0, 1, 2 the order is 0,1,2,1,0,1 and so on.
        if ( Vector3.Distance(moveP,v) > 0)
        {
            moveP = Vector3.MoveTowards(moveP, v, speedList[index] * Time.deltaTime);
        }
        else
        {
            if ( addInx > 0 )
            {
                index += addInx;
                if (index >= point.childCount)
                {
                    addInx = -1;
                    index = point.childCount - 2;
                }
            }
            else
            {
                index += addInx;
                if (index < 0)
                {
                    addInx = 1;
                    index = 1;
                }
            }
        }
        this.gameObject.transform.position = moveP;

    }

    public void play() {
        isPlay = true;
    }

    /// <summary>
    /// Resets the position and route and starts moving at once, unlike Start, which waits for play.
    /// </summary>
    public void revive()
    {
        this.gameObject.transform.position = oldP;
        moveP = oldP;
        isPlay = true;

        index = 0;
        addInx = 1;
    }
}
