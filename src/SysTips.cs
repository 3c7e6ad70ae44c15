/*
 * Toast message. showBox instantiates the Resources prefab "gameui/Tips" under the given parent
 * and sets its text. Each frame it checks whether the "Tips_1" state has played through, then
 * destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class SysTips : MonoBehaviour
{
    public Text txt_info;
    private Animator boxAnim;

    public void showTips(string _info) {
        txt_info.text = _info;
        boxAnim = gameObject.GetComponent<Animator>();
    }

    void Update() {
        onBoxHideOver();
    }

    public static void showBox(string _info,Transform trans) {

        GameObject item = Instantiate(Resources.Load("gameui/Tips"), trans, false) as GameObject;
        SysTips tips = item.GetComponent<SysTips>();
        tips.showTips(_info);

    }

    private void onBoxHideOver() {
        // boxAnim is set only in showTips, so nothing is polled until then.
        if (boxAnim == null)
            return;
        AnimatorStateInfo nowInfo = boxAnim.GetCurrentAnimatorStateInfo(0);
        if (nowInfo.IsName("Tips_1") && nowInfo.normalizedTime > 1)
        {
            Destroy(gameObject);
        }
    }
}
