/*
 * Main menu box. Awake clears MainScene.selectBox and syncs the gold, level, music and vibration
 * displays. Each navigation handler plays a sound, stores the prefab to open next in selectBox and
 * hides the box. OnDestroy then calls MainScene.showSelectBox, so the chosen box appears only once
 * this one is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainBox : BaseBox
{

    public Text txt_gold;
    public Text txt_level;
    public GameObject btn_mclose;
    public GameObject btn_mopen;

    public GameObject btn_vibclose;
    public GameObject btn_vibopen;
    public AndroidJavaClass showClass;
    void Awake()
    {
       

        init();
        // Cleared so that a destroy without a choice opens nothing.
        MainScene.Instance.selectBox = null;
        setMusicBtn();
        shockBtn();
        setGold();
        
    }

    private void setGold()
    {
        txt_gold.text = comm.GameData.Userinfo.gold.ToString();
        txt_level.text = Language.getMsgByKey(1, comm.GameData.selectTollData.level.ToString());
    }

    public void onStart()
    {
        umeng.UMeng.onEvent(12);

        AudioManage.Instance.playSound("m9");
        MainScene.Instance.selectBox = MainScene.Instance.noviceguideBox;
        hideBox();
    }

    void onCheck()
    {
        umeng.UMeng.onEvent(9);

        AudioManage.Instance.playSound("m10");
        MainScene.Instance.selectBox = MainScene.Instance.checkpointBox;
        hideBox();
    }
    public  void onShop()
    {
       
        AudioManage.Instance.playSound("m10");
        MainScene.Instance.selectBox = MainScene.Instance.shopBox;
        hideBox();
    }
    public void onMusic()
    {
        // Music and sound effects are both set from the inverse of the music status, so they end
        // up equal even if they had differed.
        bool b = !AudioManage.Instance.getPlayStatus();
        AudioManage.Instance.setPlayStatus(b);
        AudioManage.Instance.setSoundStatus(b);
        umeng.UMeng.onEvent(7);
        setMusicBtn();
      
    }
    void setMusicBtn()
    {
        btn_mclose.SetActive(!AudioManage.Instance.getPlayStatus());
        // The open button is shown exactly when the closed one is not; shockBtn uses the same
        // pairing.
        btn_mopen.SetActive(!btn_mclose.activeSelf);
    }

    public void onShock()
    {
        umeng.UMeng.onEvent(8);
        utils.VibratorManage.setStatus(!utils.VibratorManage.getStatus());
        shockBtn();
    }
    void shockBtn()
    {
        btn_vibclose.SetActive(!utils.VibratorManage.getStatus());
        btn_vibopen.SetActive(!btn_vibclose.activeSelf);
    }
    public void OnDestroy()
    {
        Debug.Log("mainbox ondestroy");
        MainScene.Instance.showSelectBox();
    }
}
