/*
 * Plays role Animator states by name and adds their sound, vibration and particle side effects.
 * Once DIE is played, every later request is ignored until reliveRole clears playName. For timed
 * states, Update waits until the layer-0 animation has passed one full cycle, and onAnimOver then
 * moves on: GROUND goes to RUN, DIE to RoleManager.onDieOver, and JUMP or AIRHIKE to
 * RoleManager.onJumpOver, which plays DOWN.
 */
using comm;
using UnityEngine;

public class RoleAnim : MonoBehaviour
{
    Animator roleAnim;
    public string playName;

    /// <summary>
    /// These constants double as Animator state names, so they must match the controller's states.
    /// </summary>
    public const string RUN = "running";
    public const string JUMP = "jump";
    public const string DOWN = "down";
    public const string AIRHIKE = "airhike";
    public const string GROUND = "ground";
    public const string DIE = "die";
   

    // Use this for initialization
    void Start()
    {
        roleAnim = gameObject.GetComponent<Animator>();
        
    }
	public void play(string name=null)
	{
        if (playName == DIE)
        {
            return;
        }
		playName = name;
		roleAnim.Play(name);
	    if (name == DIE)
	    {
            AudioManage.Instance.playSound("m6");
		    utils.VibratorManage.startVi(20);
            ParticleManage.Instance.playByName(ParticleManage.DIE);
        }
        else  if (name == JUMP)
        {
            AudioManage.Instance.playSound("m5");
        }
        else if (name == DOWN)
        {
            ParticleManage.Instance.stopAll();
        }
        else if (name == GROUND)
        {
            ParticleManage.Instance.playByName(ParticleManage.GROUND);
        }
        else if (name == RUN)
        {
            ParticleManage.Instance.playByName(ParticleManage.RUN);
        }

    }



    // Update is called once per frame
    void Update () {
        // RUN and DOWN have no end; they last until a collision or input changes the state.
        if (playName == RUN||playName == DOWN)
        {
            return;
        }
	    AnimatorStateInfo stateInfo = roleAnim.GetCurrentAnimatorStateInfo(0);
	    if (stateInfo.IsName(playName))
	    {
		    // normalizedTime counts loops, so a value past 1 means at least one full play has
		    // finished.
		    if (stateInfo.normalizedTime > 1f)
		    {
			    onAnimOver();
		    }
	    }
    }
	public void onAnimOver()
	{
		switch (playName)
		{
			case GROUND:
				play(RUN);
				break;

			case DIE:
				RoleManager.Instance.onDieOver();
				break;


			case JUMP:
			case AIRHIKE:
				RoleManager.Instance.onJumpOver();
				break;
		}
	}

    public bool IsplayName(string name)
    {
        return roleAnim.GetCurrentAnimatorStateInfo(0).IsName(name);
    }
    public void reliveRole()
    {
        playName = "";
    }
}
