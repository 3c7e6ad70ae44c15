/*
 * The failure panel for a level. On Start it counts the failure, shows an interstitial on every
 * second failure, and offers a free restart or an ad-for-revive button depending on which
 * checkpoint the role reached. A successful revive sets isAdOver and hides the box. When the box
 * is destroyed it revives the role at restV in that case, and otherwise loads MainScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class FailBox : BaseBox
{
    private bool isAdOver;
    private Vector3 restV;
    public GameObject spr_rest;
    public GameObject spr_ad;
    public Button btn_ad;
    private bool isUpdate;
    void Start()
    {
        umeng.UMeng.failLevel(comm.GameData.selectTollData.level);
        comm.GameData.failNum++;
        init();
        setRest();
        // failNum was just increased, so the 2nd, 4th and later even failures show an
        // interstitial. OnDestroy applies the same test to replace it.
        if ( comm.GameData.failNum %2 == 0)
        {
            //显示插屏广告
            AdManager.showInterAD();
        }
        isUpdate = false;
    }

    private void setRest()
    {
        // A free restart is offered only when the role is in the first checkpoint segment; later
        // segments require a video.
        spr_rest.SetActive(getRelivePos());
        spr_ad.SetActive(!spr_rest.activeSelf);
        if (spr_ad.activeSelf)
        {
            // The ad button stays disabled until a video can play.
            btn_ad.interactable = AdManager.vADLoadOk();
        }
        else
        {
            btn_ad.interactable = true;
        }
    }

    public void onBack()
    {
        umeng.UMeng.onEvent(10);
        hideBox();
    }

    /// <summary>
    /// Finds the checkpoint segment that holds the role's x, stores that segment's start in restV,
    /// and returns whether it is the first segment. Children are compared in order by x. With
    /// checkpoints at x 0, 50 and 120, a role at 70 gives restV at 50 and false; a role at 120 or
    /// beyond takes the last checkpoint.
    /// </summary>
    private bool getRelivePos()
    {
        Vector3 rv = RoleManager.Instance.transform.position;
        Transform restParent = GameScene.Instance.Reliveps;
        for (int i = 0, len = restParent.childCount; i < len; i++)
        {
            Vector3 v = restParent.GetChild(i).position;
            int inx = i+1;
            if ( inx == len)
            {
                restV = v;
                return i == 0;
            }else
            {
                Vector3 v2 = restParent.GetChild(inx).position;
                if (rv.x >= v.x && rv.x < v2.x)
                {
                    restV = v;
                    return i == 0;
                }
            }
        }
        return false;
    }

    public void onAd()
    {
        AudioManage.Instance.playSound("m10");
        if (spr_rest.activeSelf)
        {
            Debug.Log("直接复活");
            onAdBack(true);
            umeng.UMeng.onEvent(11);
        }else
        {
            AdManager.playAd(onAdBack);
            Debug.Log("看广告复活");
        }
    }

    /// <summary>
    /// true means revive. The event is reported only on the video path, and isAdOver makes
    /// OnDestroy revive the role instead of leaving. false turns on polling, so the button becomes
    /// active once another video loads.
    /// </summary>
    private void onAdBack(bool _over)
    {
        Debug.Log("看复活广告返回：" + _over);
        if (_over)
        {
            if (spr_ad.activeSelf)
            {
                umeng.UMeng.onEvent(6);
            }
            isAdOver = true;
            isUpdate = false;
            hideBox();
        }
        else
        {
            isUpdate = true;
            btn_ad.interactable = AdManager.vADLoadOk();
        }
    }

    /// <summary>
    /// While polling, checks each frame only while the button is disabled, then runs BaseBox's
    /// Update.
    /// </summary>
    protected new void Update()
    {
        if ( isUpdate && (!btn_ad.interactable))
        {
            btn_ad.interactable = AdManager.vADLoadOk();
        }
        base.Update();
    }

    public void OnDestroy()
    {
        if (comm.GameData.failNum % 2 == 0)
        {
            AdManager.destroyInterAD();
        }
        Debug.Log("failbox isAdOver:" + isAdOver);
        if (!isAdOver)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
            return;
        }
        GameScene.Instance.reliveRole(restV);
    }

    public static void ShowBox()
    {
        Instantiate(GameScene.Instance.gameFailBox, GameScene.Instance.uidata.transform, false);
    }
}
