/*
 * Pre-level guide box that shows the level label and, from level 3 upward, calls
 * AdManager.showRaterAD; its destruction opens GameUIBox, which in turn starts play.
 */
using UnityEngine;
using UnityEngine.UI;
using comm;

public class GuideBox : BaseBox
{
    public Text txt_lv;
    void Start()
    {
        init();
        txt_lv.text = Language.getMsgByKey(1, GameData.selectTollData.level.ToString());
        if (GameData.selectTollData.level >= 3)
        {
            AdManager.showRaterAD();
        }
    }


    public void nextClick()
    {
        hideBox();
    }

    public void OnDestroy()
    {
        GameUIBox.ShowBox();
    }

    public static void ShowBox()
    {
        Instantiate(GameScene.Instance.guidebox, GameScene.Instance.uidata.transform, false);
    }
}
