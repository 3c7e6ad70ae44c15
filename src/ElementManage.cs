/*
 * Adds behaviours to a level's moving pieces and drives them together. setElement scans the direct
 * children of a parent and adds PointMove, RotationMove, BlockBallItem or Seesaw based on marker
 * children or the child's name, recording each in a static list. play starts the movers and revive
 * returns every piece to its start. destroy removes the added components and nulls the lists, so
 * the next setElement starts fresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElementManage : MonoBehaviour
{
    private static List<BlockBallItem> ballList;
    private static List<RotationMove> rotationList;
    private static List<PointMove> pointList;
    private static List<Seesaw> seesawList;
    public static void setElement(Transform _elementP)
    {
        if ( _elementP == null )
        {
            return;
        }
        // The four lists are created together, so checking ballList covers all of them. A second
        // setElement without destroy appends to the same lists.
        if ( ballList == null )
        {
            pointList = new List<PointMove>();
            ballList = new List<BlockBallItem>();
            rotationList = new List<RotationMove>();
            seesawList = new List<Seesaw>();
        }
        for ( int i = 0,len = _elementP.childCount; i < len; i++ )
        {
            Transform obj = _elementP.GetChild(i);
            // The checks are independent, so one child can receive several components; a child
            // with both "point" and "start" gets PointMove and BlockBallItem.
            if ( obj.Find("point") != null )
            {
                PointMove pm = obj.gameObject.AddComponent<PointMove>();
                pointList.Add(pm);
            }
            if (obj.Find("rotation") != null)
            {
                RotationMove rm = obj.gameObject.AddComponent<RotationMove>();
                rotationList.Add(rm);
            }
            if (obj.Find("start") != null)
            {
                BlockBallItem ball = obj.gameObject.AddComponent<BlockBallItem>();
                ballList.Add(ball);
            }
            // Matches any child name containing "Seesaw", with exact case.
            if (obj.name.IndexOf("Seesaw") != -1)
            {
                Seesaw seesaw = obj.gameObject.AddComponent<Seesaw>();
                seesawList.Add(seesaw);
            }
        }
    }
    public static void revive()
    {
        if (ballList == null)
        {
            return;
        }
        int len = pointList.Count;
        int i = 0;
        for (i = 0; i < len; i++)
        {
            pointList[i].revive();
        }

        len = ballList.Count;
        for (i = 0; i < len; i++)
        {
            ballList[i].revive();
        }

        len = rotationList.Count;
        for (i = 0; i < len; i++)
        {
            rotationList[i].revive();
        }

        len = seesawList.Count;
        for (i = 0; i < len; i++)
        {
            seesawList[i].revive();
        }
    }

    /// <summary>
    /// Seesaws have no play step; revive is the only call that resets them.
    /// </summary>
    public static void play()
    {
        if (ballList == null)
        {
            return;
        }
        int len = pointList.Count;
        int i = 0;
        for (i = 0; i < len; i++)
        {
            pointList[i].play();
        }

        len = ballList.Count;
        for (i = 0; i < len; i++)
        {
            ballList[i].play();
        }

        len = rotationList.Count;
        for (i = 0; i < len; i++)
        {
            rotationList[i].play();
        }
    }

    /// <summary>
    /// Destroy removes only the added components, not the game objects. Nulling the lists makes
    /// play and revive return early until setElement runs again.
    /// </summary>
    public static void destroy()
    {
        if (pointList == null)
        {
            return;
        }
        while (pointList.Count > 0)
        {
            Destroy(pointList[0]);
            pointList.RemoveAt(0);
        }
        pointList = null;
        while (ballList.Count > 0)
        {
            Destroy(ballList[0]);
            ballList.RemoveAt(0);
        }
        ballList = null;
        while (rotationList.Count > 0)
        {
            Destroy(rotationList[0]);
            rotationList.RemoveAt(0);
        }
        rotationList = null;
        while (seesawList.Count > 0)
        {
            Destroy(seesawList[0]);
            seesawList.RemoveAt(0);
        }
        seesawList = null;
    }
}
