/*
 * Trigger sensor under the player that, while it overlaps an object whose name contains "Normal",
 * decides whether the player stands on that object's tilted face and toggles
 * RoleManager.Controlled. Each callback turns the object's z rotation into a signed radian angle;
 * DeltaAngle maps 350° to -10°. It then builds four reference points from the object's world
 * bounds, shifted by getH and getW, and takes a corner of the player's collider from getPlayerP.
 * isIn compares that corner with the face line. Enter also zeroes the player's velocity on a hit,
 * and Exit hands control back using the player cached by Enter or Stay.
 */
using UnityEngine;

/// <summary>
/// 传感器，当玩家飞机底部碰到斜面的时候改变飞机的轨迹
/// </summary>
public class Sensor : MonoBehaviour
{
    //角色信息
    RoleManager player;
    //角色刚体
    private Rigidbody playerRigidbody;
    public Vector2 force;
    void OnTriggerEnter(Collider other) {
        if (other.gameObject.name.IndexOf("Normal") != -1) {
            //传感器扫描到平面的倾角
            float angles = Mathf.Deg2Rad * Mathf.DeltaAngle(0, other.transform.eulerAngles.z);
            //平面的size
            Vector3 parentSize = Vector3.Scale(other.transform.lossyScale, other.gameObject.GetComponent<BoxCollider>().size);
            //获取角色信息
            player = transform.parent.GetComponent<RoleManager>();
            // bounds.size is the axis-aligned box of the rotated object, while parentSize is its
            // unrotated scaled size, which getH and getW use.
            Vector3[] otherPList = getOtherP(other.transform.position, other.bounds.size,getH(parentSize, angles), getW(parentSize, angles));
            if (isIn(otherPList, angles)) {
                Debug.Log("ddddddddddddddddddddddddddd11" + other.transform.eulerAngles.z);
                // isIn defaults to true and returns false only when the point lies inside the
                // face's x span and passes its branch's height test.
                player.Controlled = false;
                // Only Enter stops motion; Stay just switches control on each physics step.
                player.setVelocityZero();
            }
        }
    }
    void OnTriggerStay(Collider other) {
        if (other.gameObject.name.IndexOf("Normal") != -1) {
            //传感器扫描到平面的倾角
            float angles = Mathf.Deg2Rad * Mathf.DeltaAngle(0, other.transform.eulerAngles.z);
            //平面的size
            Vector3 parentSize = Vector3.Scale(other.transform.lossyScale, other.gameObject.GetComponent<BoxCollider>().size);
            //获取角色信息
            player = transform.parent.GetComponent<RoleManager>();
            Vector3[] otherPList = getOtherP(other.transform.position, other.bounds.size, getH(parentSize, angles), getW(parentSize, angles));
            if (isIn(otherPList, angles)) {
                Debug.Log("ddddddddddddddddddddddddddd22" + other.transform.eulerAngles.z);
                player.Controlled = false;
            } else {
                player.Controlled = true;
            }
        }
    }
    void OnTriggerExit(Collider other) {
        if (other.gameObject.name.IndexOf("Normal") != -1) {
            player.Controlled = true;
        }
    }

    /// <summary>
    /// The angle is in radians. With size.y 2 and 30° (0.5236 rad)
    /// the result is 2 * cos = 1.732.
    /// </summary>
    private float getH(Vector3 size, float angle) {
        // A flat object gets no offsets, so getOtherP returns the plain bounds corners.
        if (angle == 0) {
            return 0;
        }
        if (angle < 0) {
            angle = -angle;
        }
        return size.y * Mathf.Cos(angle);
    }
    private float getW(Vector3 size, float angle) {
        if (angle == 0) {
            return 0;
        }
        if (angle < 0) {
            angle = -angle;
        }
        // With size.y 2 and 30°, 2 * sin gives 1.
        return size.y * Mathf.Sin(angle);
    }
    //左上，右下，左下，右上
    private Vector3[] getOtherP(Vector3 _centreP, Vector3 _otherSize,float _addH,float _addW) {
        float _w = _otherSize.x / 2;
        float _h = _otherSize.y / 2;
        // For a positive angle, point 0 sits addH above the bottom on the left edge, and point 1
        // sits addW in from the right on the top edge. isIn treats the line falling leftward from
        // point 1 at the angle's tangent as the face.
        return new Vector3[4] {
            new Vector3(_centreP.x - _w,_centreP.y - _h+_addH,_centreP.z),
            new Vector3(_centreP.x + _w-_addW, _centreP.y + _h, _centreP.z),
            new Vector3(_centreP.x - _w+_addW,_centreP.y-_h,_centreP.z),
            new Vector3(_centreP.x + _w,_centreP.y + _h-_addH,_centreP.z)
        };
    }
    bool isIn(Vector3[] otherPList,float angles) {
        // isIn reads the player field, so callers must set it first.
        if (angles > 0) {//右边高，左边低，左边的悬空脚在左边
            //跳转UI，碰到物体下坡的悬空脚
            Vector3 _player_pos = getPlayerP(player, angles, true);
            //大于左下点且小于右下点
            if (_player_pos.x > otherPList[0].x && _player_pos.x < otherPList[1].x) {
                //过点水平线(Y=otherPList[1].y)与右下竖边的交点
                float w = otherPList[1].x - _player_pos.x;
                // Example: at angle 30° (tan 0.577), with point 1 at (5, 3) and player x at 3, w
                // is 2 and ll is 3 - 1.155 = 1.845. A player y of 1.9 gives -0.055, which is at
                // most 0.01, so the result is false.
                float ll = otherPList[1].y - w * Mathf.Tan(angles);
                Debug.Log("#############################22   :" + angles+"   "+ll+"   "+(_player_pos * 100)+"    "+(ll - _player_pos.y));
                //玩家位置在交点上边
                if (ll- _player_pos.y <= 0.01f) {
                    return false;
                }
            }
        } else if (angles < 0) {
            //跳转UI，碰到物体上坡的悬空脚
            Vector3 _player_pos = getPlayerP(player, angles, false);
            //大于左下点且小于右下点
            if (_player_pos.x > otherPList[2].x && _player_pos.x < otherPList[3].x) {
                //过点水平线(Y=otherPList[3].y)与右下竖边的交点
                float w = otherPList[3].x - _player_pos.x;
                float ll = otherPList[3].y + w * Mathf.Tan(-angles);
                // In this branch the result is false when the point is at or below ll, the height
                // of the line rising leftward from point 3.
                if (ll >= _player_pos.y) {
                    return false;
                }
            }
        } else {
            Vector3 _playerPos = getPlayerP(player, angles, true);
            Vector3 ppos = this.transform.position;
            //大于左下点且小于右下点
            if (_playerPos.x > otherPList[0].x && _playerPos.x < otherPList[1].x) {
                if (ppos.y > otherPList[0].y) {
                    return false;
                }
                if (ppos.y < otherPList[2].y) {
                    return false;
                }
            }
        }
        return true;
    }
    Vector3 getPlayerP(RoleManager _player, float angle, bool up) {
        // The base point is the transform position, not bounds.center; the bounds only supply the
        // half extents.
        Collider c = _player.gameObject.GetComponent<Collider>();
        Vector3 center = c.transform.position;
        Vector3 size = c.bounds.size;
        if (angle > 0) {
            if (up) {
                // Example: bounds of 1×1 at 30° move x by +0.25 and y by -0.433. Only this case
                // also adds the SphereCollider center.
                center.x += size.x / 2 * Mathf.Sin(angle);
                center.y -= size.y / 2 * Mathf.Cos(angle);

                SphereCollider sc = _player.gameObject.GetComponent<SphereCollider>();
                center.x += sc.center.x;
                center.y += sc.center.y;
            } else {
                center.x -= size.x / 2 * Mathf.Sin(angle);
                center.y += size.y / 2 * Mathf.Cos(angle);
            }
        } else {
            if (up) {
                center.x -= size.x / 2 * Mathf.Sin(-angle);
                center.y -= size.y / 2 * Mathf.Cos(-angle);
            } else {
                center.x += size.x / 2 * Mathf.Sin(-angle);
                center.y += size.y / 2 * Mathf.Cos(-angle);
            }
        }
        return center;
    }
}
