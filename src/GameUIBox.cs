/*
 * Shows the in-level HUD with the run's gold count and the level label. Start registers the static
 * instance that RoleManager uses to refresh the gold after each coin. showOver, after the base
 * handling, starts play through GameScene.startGame.
 */
using UnityEngine;
using UnityEngine.UI;
using comm;

public class GameUIBox : BaseBox
{

    private static GameUIBox _instance;
    public static GameUIBox Instance
    {
        get
        {
            return _instance;
        }
    }
    public Text txt_gold;
    public Text txt_lv;
    void Start()
    {
        _instance = this;
        init();
        setGold();
        txt_lv.text = Language.getMsgByKey(1,GameData.selectTollData.level.ToString());
    }

    protected void showOver()
    {
        base.showOver();
        GameScene.Instance.startGame();
    }
   



    public void setGold()
    {
        txt_gold.text = GameData.addGold.ToString();
    }



    public static void ShowBox()
    {
        Instantiate(GameScene.Instance.gameuibox, GameScene.Instance.uidata.transform, false);
    }

    public void OnDestroy()
    {
        _instance = null;
    }
}
