/*
 * Holds the role's effect particles. Start instantiates the particle and trail prefabs named by
 * the role data under this object and hides the particle children. playByName activates the child
 * whose name matches a constant and restarts it, and Update clears the state once that non-looping
 * system stops. Effects other than END and DIE layer over those already active.
 */
using UnityEngine;
public class ParticleManage : MonoBehaviour
{

    private static ParticleManage _instance;
    public static ParticleManage Instance
    {
        get
        {
            return _instance;
        }
    }
    /// <summary>
    /// These values must match child object names in the role's particle prefab, since playByName
    /// finds children by them.
    /// </summary>
    public const string GROUND = "ground";
    public const string RUN = "run";
    public const string DIE = "die";
    public const string EAT = "eat";

    public const string END  = "end";

    GameObject particleRole;
    public GameObject[] particleList;

    private string playName;
    private ParticleSystem playPa;
   
    public GameObject trail;
    void Start()
    {

        _instance = this;
        particleRole = (GameObject)Instantiate(Resources.Load(comm.GameData.Userinfo.RoleData.particle), gameObject.transform, false);
        trail = (GameObject)Instantiate(Resources.Load(comm.GameData.Userinfo.RoleData.trail), gameObject.transform, false);
        stopAll();
    }
    public void stopAll()
    {
        for (int i = 0, max = particleRole.transform.childCount; i < max; i++)
        {
            particleRole.transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    public void playByName(string _name)
    {
        // After END, further requests are ignored until onPlayOver clears playName, so later run
        // or coin effects cannot cut off the finish effect.
        if (playName ==END)
        {
            return;
        }
        if (_name == END|| _name == DIE)
        {
            stopAll();
        }
        playName = _name;
       
        Transform findT = particleRole.transform.Find(playName);
        findT.gameObject.SetActive(true);
        playPa = findT.GetComponent<ParticleSystem>();
        // Simulate(0) rewinds before Play so that an already running effect restarts from its
        // beginning.
        playPa.Simulate(0);
        playPa.Play();
    }
    // Update is called once per frame
    void Update()
    {
        if (playPa == null)
        {
            return;
        }
        if (!playPa.main.loop && !playPa.isEmitting && playPa.isStopped)
        {
            onPlayOver();
        }
    }
    void onPlayOver()
    {
        Debug.Log("Particle play over");
        playPa.Stop();
        playName = null;
        playPa = null;
    }

    public void deleteItem(Particle _particle)
    {
    }

    public void OnDestroy()
    {
        Destroy(particleRole);
        Destroy(trail);
        _instance = null;
    }

}
