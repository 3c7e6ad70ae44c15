/*
 * Records the "Normal" child's starting local rotation so revive can snap it back, freezing
 * rotation on its Rigidbody while the angles are set.
 */
using UnityEngine;
using UnityEngine.UI;

public class Seesaw : MonoBehaviour
{
    private Vector3 oldR;
    private Transform gameO;
    private Rigidbody rig;
    void Start()
    {
        gameO = this.gameObject.transform.Find("Normal");
        rig = gameO.GetComponent<Rigidbody>();

        oldR = gameO.localEulerAngles;
    }

    public void revive()
    {
        rig.freezeRotation = true;
        gameO.localEulerAngles = oldR;
        rig.freezeRotation = false;
    }

}
