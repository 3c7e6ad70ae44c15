/*
 * Keeps this object at a fixed x offset from the role, measured in Start, and leaves its y and z
 * unchanged.
 */
using UnityEngine;

public class CloudCam : MonoBehaviour
{
    public GameObject role;
    Vector3 cp;

    void Start()
    {
        cp = this.transform.position - role.transform.position;
    }

    void FixedUpdate()
    {
        Vector3 v = this.transform.position;
        v.x = role.transform.position.x + cp.x;
        this.transform.position = v;
    }
}
