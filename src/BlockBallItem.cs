/*
 * Holds a rigid body still until the role passes a marker, then lets it fall. ElementManage adds
 * this to level pieces that have a "start" child and calls play and revive on it.
 */
using UnityEngine;

public class BlockBallItem : MonoBehaviour
{
    private Vector3 startP;
    private Vector3 oldP;
    private bool isPlay;
    private Rigidbody rig;
    void Start()
    {
        isPlay = false;
        startP = this.gameObject.transform.Find("start").position;

        oldP = this.gameObject.transform.position;
        rig = this.gameObject.GetComponent<Rigidbody>();
        rig.useGravity = false;
    }

    // Update is called once per frame
    void Update()
    {
        if ( !isPlay )
        {
            return;
        }
        if (RoleManager.Instance == null)
        {
            return;
        }
        // Gravity turns on once the role's x reaches the x of the "start" child, which was
        // captured in Start.
        if ( RoleManager.Instance.transform.position.x >= startP.x )
        {
            if (!rig.useGravity)
            {
                rig.useGravity = true;
            }
        }
    }

    public void play()
    {
        isPlay = true;
    }

    /// <summary>
    /// Puts the body back at its Start position with zero velocity and gravity off. isPlay stays
    /// true, so the body drops again once the role passes the marker.
    /// </summary>
    public void revive()
    {
        rig.useGravity = false;
        rig.velocity = Vector3.zero;
        this.gameObject.transform.position = oldP;
    }
}
