/*
 * The level-complete reward panel. It shows the gold earned, lets the player watch a video to add
 * the same amount again, and on close loads GameScene for the next level or MainScene. It shows an
 * interstitial in showOver and replaces it when destroyed. Instance lives from Start to OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEndBox : BaseBox
{
    private static GameEndBox _instance;
    public static GameEndBox Instance
    {
        get { return _instance; }
    }


    public Text txt_gold;
    public Button btn_ad;
    private bool isNext;
    private bool isUpdate;
    // Use this for initialization
    void Start()
    {
        _instance = this;
        isNext = false;
        init();
        txt_gold.text = "+" + comm.GameData.addGold;
        btn_ad.interactable = AdManager.vADLoadOk();
        isUpdate = true;
    }

    protected void showOver()
    {
        base.showOver();
        AdManager.showInterAD();
    }

    public void onAd()
    {
        AudioManage.Instance.playSound("m10");
        AdManager.playAd(onAdBack);
    }

    private void onAdBack(bool _over)
    {
        Debug.Log("双倍奖励！11" + _over);
        if ( _over)
        {
            // Polling stops and the button stays disabled, so the doubled reward can be claimed
            // only once.
            isUpdate = false;
            Debug.Log("双倍奖励！22");
            umeng.UMeng.onEvent(5);
            btn_ad.interactable = false;
            // GameEndScene already credited addGold once, so adding it again doubles the reward;
            // 30 becomes 60 in total, which matches the text.
            comm.GameData.Userinfo.gold += comm.GameData.addGold;
            txt_gold.text = "+" + (comm.GameData.addGold * 2);
            comm.GameData.SaveUserinfo();
        }else
        {
            isUpdate = true;
            btn_ad.interactable = AdManager.vADLoadOk();
        }
    }

    protected new void Update()
    {
        if (isUpdate && (!btn_ad.interactable))
        {
            btn_ad.interactable = AdManager.vADLoadOk();
        }
        base.Update();
    }

    public void onNext()
    {
        AudioManage.Instance.playSound("m10");
        isNext = true;
        hideBox();
    }

    /// <summary>
    /// isNext is set only by onNext; any other way of destroying the box returns to MainScene.
    /// </summary>
    public void OnDestroy()
    {
        _instance = null;
        AdManager.destroyInterAD();
        if (isNext)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
        }
        else
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("MainScene");
        }
    }

    public static void ShowBox()
    {
        Instantiate(GameEndScene.Instance.gameEndBox, GameEndScene.Instance.uiData.transform,false);
    }
}
