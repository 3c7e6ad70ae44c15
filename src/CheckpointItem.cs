/*
 * One entry in the level strip. setValue shows the locked, unlocked or selected visual and writes
 * the level number into the matching text. A click stores this tollgate as the selection and tells
 * CheckpointBox.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckpointItem : MonoBehaviour
{
    public GameObject btn_lock;
    public GameObject btn_unlock;
    public Text txt_lock_lv;
    public Text txt_unlock_lv;
    public Text txt_select_lv;

    private Text show_lv;
    public GameObject img_select;
    private TollgateData tollInfo;
    public void setValue(TollgateData _tollInfo)
    {
        tollInfo = _tollInfo;
        setInfo();
    }

    private void setInfo()
    {
        // The entry is locked when the user's Level is below this tollgate's level; for example,
        // Level 3 locks levels 4 and up.
        btn_lock.SetActive(comm.GameData.Userinfo.Level < tollInfo.level);
        btn_unlock.SetActive(false);
        img_select.SetActive(false);
        if ( btn_lock.activeSelf )
        {
            show_lv = txt_lock_lv;
        }
        else
        {
            // A reachable level shows exactly one of the selected or unlocked visuals. The match
            // is by level, not id.
            img_select.SetActive(tollInfo.level == comm.GameData.selectTollData.level);

            btn_unlock.SetActive(!img_select.activeSelf);
            if ( img_select.activeSelf)
            {
                show_lv = txt_select_lv;
            }
            else
            {
                show_lv = txt_unlock_lv;
            }
        }
        show_lv.text = tollInfo.level.ToString();
    }

    public void onItemClick()
    {
        AudioManage.Instance.playSound("m10");
        comm.GameData.selectTollData = tollInfo;
        CheckpointBox.Instance.itemClick();
    }
}
