using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using comm;
/// <summary>  
/// 预加载的场景 负责初始化所有要用的东西
/// </summary>  
public class LogoScene : MonoBehaviour
{

    void Start()
    {
        // The data center must start before the user info, and both before selectTollData reads the
        // last played level.
        umeng.UMeng.init();
        Application.targetFrameRate = 60;
        DataCenter.Init();//预先初始化数据中心
        GameData.InitUserInfo();//初始化用户信息
        utils.VibratorManage.init();
        GameData.selectTollData = GameData.Userinfo.TollgateInfo;//选中游戏最后玩的关卡
        // The scene switch takes effect after this frame, so the ad calls below still run.
        SceneManager.LoadScene("MainScene");
        AdManager.initInterAD();
        AdManager.setFirstShowTime();
    }

}
