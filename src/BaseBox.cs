/*
 * Base for popup boxes that close through an Animator state named "BoxHide". Subclasses call init
 * to fetch the Animator, and hideBox plays that state. Update then polls each frame until the
 * state has played through, then destroys the GameObject.
 */
using UnityEngine;

public class BaseBox : MonoBehaviour
{
    //动画相关
    private readonly string HIDEBOX = "BoxHide";
    private Animator boxAnim;
    private string playName;

    protected void init() {
        playName = null;
        boxAnim = gameObject.GetComponent<Animator>();
    }

    protected void showOver() {//弹出动画结束后
        Debug.Log("showOver");
    }

    protected void Update()
    {
        onBoxHideOver();
    }

    /// <summary>  
    /// 隐藏界面
    /// </summary>  
    public void hideBox() {
        playName = HIDEBOX;
        boxAnim.Play(playName);
    }

    protected void onBoxHideOver()
    {
        if (HIDEBOX != playName)
            return;
        AnimatorStateInfo nowInfo = boxAnim.GetCurrentAnimatorStateInfo(0);
        // A normalizedTime above 1 means one full pass of the state has finished.
        if (nowInfo.IsName(HIDEBOX) && nowInfo.normalizedTime > 1) {
            Debug.Log("onBoxHideOver");
            Destroy(gameObject);
        }
    }
}
