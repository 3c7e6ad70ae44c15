/*
 * Menu scene controller. Start registers the instance, opens the main box, plays music and
 * instantiates the current role and the selected level's map as a backdrop. Boxes hand off through
 * selectBox: a box sets it before hiding and calls showSelectBox on destroy to open the next one.
 */
using UnityEngine;

public class MainScene : MonoBehaviour
{
    private static MainScene _instance;
    public static MainScene Instance
    {
        get
        {
            return _instance;
        }
    }
    public GameObject mapData;
    public GameObject roleData;
    public GameObject uiData;

    public GameObject mainBox;
    public GameObject noviceguideBox;
    public GameObject shopBox;
    public GameObject checkpointBox;

    public GameObject selectBox;
    private TollgateData showTollgate;
    GameObject gameMap;
    GameObject gameRole;
    // Use this for initialization
    void Start()
    {
        _instance = this;
        umeng.UMeng.onEvent(1);
        showMainBox();
        AudioManage.Instance.playBgMusic("m1");
        updateRole();
        updateMap();
        AdManager.initAD();
    }

    public void showMainBox()
    {
        Instantiate(mainBox, uiData.transform, false);
    }
    public void updateRole()
    {
        if (gameRole!=null)
        {
            Destroy(gameRole);
        }
        gameRole = (GameObject)Instantiate(Resources.Load(comm.GameData.Userinfo.RoleData.anim), roleData.transform, false);
    }
    public void updateMap()
    {
        // Rebuilds only when the selected level changed: with level 3 shown and level 3 selected
        // the map stays, while selecting level 4 destroys it and loads the new Url.
        if (showTollgate == null || showTollgate.level != comm.GameData.selectTollData.level)
        {
            if (gameMap != null)
            {
                Destroy(gameMap);
            }
            showTollgate = comm.GameData.selectTollData;
            gameMap = (GameObject)Instantiate(Resources.Load(showTollgate.Url), mapData.transform, false);
        }
    }
    public void showSelectBox()
    {
        // A null or destroyed selectBox opens nothing; the novice guide goes through
        // NoviceguideBox.showBox, which may load GameScene directly.
        if (selectBox)
        {
            if (selectBox == noviceguideBox)
            {
                NoviceguideBox.showBox();
            }
            else
            {
                Instantiate(selectBox, uiData.transform, false);
            }
        }
    }

    public void OnDestroy()
    {
        Debug.Log("Mainscene destroy");
        _instance = null;
    }
}
