/*
 * Rotates its object's z angle through targets taken from the "rotation" child's children, going
 * forward and back like PointMove. Each child's name holds the target z and the speed in degrees
 * per second, separated by '_'; the target's x and y come from the child's own local angles. If a
 * "startm" child exists, rotation waits until the role's x reaches it.
 */
using UnityEngine;

public class RotationMove : MonoBehaviour
{
    private Vector3 startP;
    private bool isPlay;
    private Vector3 oldR;
    private Vector3 moveR;
    private Transform point;
    private int index;
    private int addInx;

    private Vector3[] moveList;
    private float[] speedList;
    private Transform start;

    void Start()
    {
        start = this.gameObject.transform.Find("startm");
        if ( start != null)
        {
            startP = start.position;
        }
        oldR = this.gameObject.transform.localEulerAngles;
        moveR = oldR;
        point = this.gameObject.transform.Find("rotation");


        moveList = new Vector3[point.childCount];
        speedList = new float[moveList.Length];
        for (int i = 0, len = moveList.Length; i < len; i++)
        {
            Transform obj = point.GetChild(i);
            string[] sl = obj.name.Split('_');
            // A name of "90_45" gives target z 90 at speed 45. A name without '_' throws
            // IndexOutOfRangeException, and a non-numeric part throws FormatException.
            speedList[i] = System.Convert.ToSingle(sl[1]);
            moveList[i] = new Vector3(obj.localEulerAngles.x,obj.localEulerAngles.y, System.Convert.ToSingle(sl[0]));
        }
        index = 0;
        addInx = 1;
        isPlay = false;
    }

    void Update()
    {
        if (!isPlay)
        {
            return;
        }
        if (start != null)
        {
            if (RoleManager.Instance.transform.position.x < startP.x)
            {
                return;
            }
        }
        Vector3 v = moveList[index];
        if (Vector3.Distance(moveR, v) > 0)
        {
            moveR = Vector3.MoveTowards(moveR, v, speedList[index] * Time.deltaTime);
        }
        else
        {
            if (addInx > 0)
            {
                index += addInx;
                if ( index >= point.childCount)
                {
                    // With more than two targets the route turns back. With one or two targets it
                    // stops after the last, so a two-target swing runs once until revive.
                    if (point.childCount > 2)
                    {
                        addInx = -1;
                        index = point.childCount - 2;
                    } else
                    {
                        isPlay = false;
                    }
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
        this.gameObject.transform.localEulerAngles = moveR;

    }

    public void play()
    {
        isPlay = true;
    }

    /// <summary>
    /// Resets the angles and route and resumes at once, so a two-target piece plays its swing
    /// again.
    /// </summary>
    public void revive()
    {
        this.gameObject.transform.localEulerAngles = oldR;
        moveR = oldR;
        isPlay = true;

        index = 0;
        addInx = 1;
    }
}
