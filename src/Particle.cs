/*
 * Plays one named child particle system at a time. play deactivates all children, activates this
 * object and the named child, and starts it. Update polls until a non-looping system has stopped;
 * onPlayOver then rewinds it, hides everything and reports to ParticleManage.deleteItem. A looping
 * system is never reported as over.
 */
using UnityEngine;
using UnityEngine.UI;

public class Particle : MonoBehaviour {
   private Transform  playT;
   private ParticleSystem playPa;
   private string playName;
	void Start () {
        gameObject.SetActive(false);
    }


    public void stopAll()
    {
        for (int i = 0,max= gameObject.transform.childCount; i < max;i++)
        {
            gameObject.transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    public void play(string _name)
    {
        stopAll();
        playName = _name;
        gameObject.SetActive(true);
        playT = gameObject.transform.Find(_name);
        playT.gameObject.SetActive(true);
        playPa = playT.GetComponent<ParticleSystem>();
        playPa.Play();
    }
	// Update is called once per frame
	void Update () {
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
        gameObject.SetActive(false);
        playPa.Simulate(0);
        playPa.Stop();
        playT.gameObject.SetActive(false);
        playName = null;
        playPa = null;
        ParticleManage.Instance.deleteItem(this);
    }
}
