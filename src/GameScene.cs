/*
 * Runs one level. Start resets the run's gold and fail counters, registers the static instance and
 * starts music. It then shows the guide box and instantiates the selected tollgate's map prefab
 * under mapui, passing the map's Block and Normal children to ElementManage. Nothing moves until
 * startGame sets startGo, which RoleManager checks every frame, and starts the role and the
 * elements. reliveRole restarts play from a given position.
 */
using comm;
using UnityEngine;

public class GameScene : MonoBehaviour
{

    private static GameScene _instance;
    public static GameScene Instance
    {
        get
        {
            return _instance;
        }
    }
    public GameObject uidata;
    public GameObject mapui;
    public GameObject roledata;
    public GameObject guidebox;
    public GameObject gameuibox;
    public GameObject gameFailBox;
    public GameObject allroledata;

    public bool startGo;
    private TollgateData tollgate;
    GameObject gameMap;
    // Use this for initialization
    void Start()
    {
        umeng.UMeng.startLevel(GameData.selectTollData.level);
        Application.targetFrameRate = 60;
        GameData.addGold = 0;
        GameData.failNum = 0;
        // This is set before GuideBox.ShowBox, which reads GameScene.Instance for its prefab and
        // parent.
        _instance = this;
        startGo = false;
        AudioManage.Instance.playBgMusic("m4");

        tollgate = GameData.selectTollData;
        GuideBox.ShowBox();
        setMap();
        AdManager.vADLoad();
    }
    void setMap()
    {
        gameMap = (GameObject)Instantiate(Resources.Load(tollgate.Url), mapui.transform, false);
        ElementManage.setElement(gameMap.transform.Find("Block"));
        ElementManage.setElement(gameMap.transform.Find("Normal"));
    }

    public void startGame()
    {
        startGo = true;
        // If no RoleManager exists yet, only startGo is set, and neither the role nor
        // ElementManage starts.
        if (RoleManager.Instance != null)
        {
            RoleManager.Instance.StartGame();
            ElementManage.play();
        }
    }
    Transform reliveps;
    public Transform Reliveps
    {
        get
        {
            // The lookup happens lazily under the loaded map, so it needs setMap to have run.
            if (reliveps == null)
            {
                reliveps = gameMap.transform.Find("Relivepos");
            }
            return reliveps;
        }
    }

    public void reliveRole(Vector3 _v)
    {
        // The position is set first because RoleManager.reliveRole places the camera relative to
        // it.
        RoleManager.Instance.transform.position = _v;
        RoleManager.Instance.reliveRole();
        startGame();
        ElementManage.revive();
    }
    public void OnDestroy()
    {
        ElementManage.destroy();
        _instance = null;
    }
}
