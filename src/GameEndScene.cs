/*
 * Runs when a level is won. It resets the failure count, credits addGold, moves selectTollData to
 * the next level and raises the user's Level to it, saves, then spawns the role and map and opens
 * GameEndBox. On the last level GetTollgateDataByLv returns null, so the selection and Level stay
 * unchanged.
 */
using UnityEngine;

public class GameEndScene : MonoBehaviour
{
    private static GameEndScene _instance;
    public static GameEndScene Instance
    {
        get { return _instance; }
    }

    public GameObject mapData;
    public GameObject roleData;
    public GameObject uiData;
    public GameObject gameEndBox;
    private TollgateData nextTollgate;
    private userData.UserInfo userInfo;


    // Use this for initialization
    void Start()
    {
        _instance = this;
        comm.GameData.failNum = 0;
        umeng.UMeng.finishLevel(comm.GameData.selectTollData.level);
        userInfo = comm.GameData.Userinfo;
        userInfo.gold += comm.GameData.addGold;
        nextTollgate = DataCenter.dataCenter.GetTollgateDataByLv(comm.GameData.selectTollData.level + 1);
        if (nextTollgate != null)
        {
            comm.GameData.selectTollData = nextTollgate;
            // Level only goes up, so replaying an earlier level never lowers it.
            if (userInfo.Level < nextTollgate.level)
            {
                userInfo.Level = nextTollgate.level;
            }
        }
        comm.GameData.SaveUserinfo();
        initMapRole();
        GameEndBox.ShowBox();
    }

    private void initMapRole()
    {
        Instantiate(Resources.Load(comm.GameData.Userinfo.RoleData.anim), roleData.transform, false);
        // Uses selectTollData after the advance above, so the next level's map loads.
        Instantiate(Resources.Load(comm.GameData.selectTollData.Url), mapData.transform, false);
    }

    public void OnDestroy()
    {
        _instance = null;
    }
}
