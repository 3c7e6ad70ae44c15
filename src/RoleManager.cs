/*
 * Controls the player in the level. It turns taps into jumps, sets the Rigidbody velocity each
 * physics step, reacts to collisions and triggers by object name, counts coins and moves the
 * camera. The role visual loaded in Start carries the RoleAnim whose playName all movement rules
 * read. Nothing moves until GameScene.startGame sets startGo and calls StartGame, and stopMove
 * clears startGo on death or finish. Death runs setDie, then the DIE animation, then onDieOver and
 * FailBox; GameScene.reliveRole brings the role back through reliveRole and StartGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using comm;
public class RoleManager : MonoBehaviour
{
    private static RoleManager _instance;
    public static RoleManager Instance
    {
        get
        {
            return _instance;
        }
    }
    public GameObject roledata;
    public GameObject partdata;
    public GameObject cam;

    public GameObject instancePanel;

    private GameObject gameRole;
    private bool isDie;
    /// <summary>
    /// Counts presses since the last touch of a Normal object: 1 is a jump, 2 an air jump, and
    /// further presses are ignored.
    /// </summary>
    private int jumpNum;
    /// <summary>
    /// Coins whose get animation is playing; each is counted only once that animation finishes.
    /// </summary>
    private List<Animator> goldAnimList;

    private Rigidbody character;

    private RoleAnim roleAnim;

    private bool isMouseDown;
    private int downNum;

    /// <summary>
    /// Base physics step at normal speed. fixedDeltaTime is kept at timeScale times this value, so
    /// at the 0.1 slow-motion factor a step is 0.002 s and the same number of steps run per real
    /// second.
    /// </summary>
    public const float NOVICE_TIME = 0.02f;
    public float XSPEED = 15;

	public float XSPEED_JUMP = 17;

    public float XSPEED_LAND = 15;
    public float JUMP_SPEEDY = 6;

    public float JUMP_SPEEDY2 = 7;

    public float JUMP_SPEEDY3 = 15;

    public float JUMP_ADD_SPEEDY = 0.2f;

    /// <summary>
    /// Holding adds lift on steps 11 to 19 after a press and gentles the fall from step 20 on; see
    /// updateDown.
    /// </summary>
    public int KEY_DOWN_NUM = 10;

    public float MAX_KEY_DOWN_NUM = 20;
    public float LAND_ADD_SPEEDY = 0.3f;

    public float MAX_LAND_SPEEDY = -4;

    public float LAND_KEY_ADD_SPEEDY = 0.1f;


    public float MAX_KEY_LAND_SPEEDY = -2;

    public float ASSIST_G = 0.2f;

    private Vector3 newVelocity;

    public const string TYPE_COIN = "Coin";
    public const string TYPE_BLOCK = "Block";
    public const string TYPE_ENDFLAG = "Finish";
    public const string TYPE_NORMAL = "Normal";
    public const string TYPE_NOVICE = "Novice";

    public const string ANIM_GET = "get";

    public float SLOWDOWNFACTOR = 0.1f;

    public float SMOOTH = 3;
    public float MAX_SMOOTH = 10;

    public float add_smooth = 0.2f;

    private bool controlled;

    /// <summary>
    /// Camera offset from the role; Start replaces its y with the height difference placed in the
    /// scene.
    /// </summary>
    public Vector3 D_VALUE = new Vector3(-7.3f, 1.44f, -5f);

    private Animator endFlag;
    public const string END_ANIM = "finish";
    public bool Controlled {
        get {
            return controlled;
        }

        set {
            controlled = value;
        }
    }

    NoviceManager noviceManager;
    private float camSmooth;
    // Use this for initialization
    void Start()
    {
        _instance = this;
        isDie = false;
        goldAnimList = new List<Animator>();
        character = gameObject.GetComponent<Rigidbody>();
        gameRole = (GameObject)Instantiate(Resources.Load(GameData.Userinfo.RoleData.anim), roledata.transform, false);
        roleAnim = gameRole.GetComponent<RoleAnim>();

        instancePanel.SetActive(false);

        D_VALUE.y = cam.transform.position.y - transform.position.y;
    }

    public void StartGame()
    {
        controlled = true;
        camSmooth = MAX_SMOOTH;
        roleAnim.play(RoleAnim.RUN);
    }
    

    // Update is called once per frame
    void Update()
    {
        // While stopped, picked coins still count when their animation ends, and the finish flag
        // animation is waited on before leaving the scene.
        if (!GameScene.Instance.startGo)
        {
            UpdateGold();
            if (endFlag != null)
            {
                AnimatorStateInfo stateInfo = endFlag.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName(END_ANIM))
                {
                    if (stateInfo.normalizedTime >= 1f)
                    {
                        // Destroying only the Animator component makes endFlag compare as null
                        // afterwards, so this branch does not repeat before the scene change.
                        Destroy(endFlag);
                        onEnd();
                    }
                }
            }
            return;
        }
        if (Input.GetMouseButtonDown(0))
        {
            OnDown();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            OnUp();
        }
        UpdateGold();
    }


    void FixedUpdate()
    {
        if (!GameScene.Instance.startGo || isDie)
        {
            return;
        }

        if (controlled)
        {
            newVelocity = character.velocity;
            // Horizontal speed follows the animation state; with the default values it is 15 when
            // falling, 17 in a jump or air jump, and 15 otherwise.
            if (roleAnim.playName == RoleAnim.DOWN)
            {
                newVelocity.x = XSPEED_LAND;
            }
            else if (roleAnim.playName == RoleAnim.JUMP || roleAnim.playName == RoleAnim.AIRHIKE)
            {

                newVelocity.x = XSPEED_JUMP;
            }
            else
            {
                newVelocity.x = XSPEED;
            }
            character.velocity = newVelocity;
        }
        updateDown();
        UpdateCam();
    }
    void updateDown()
    {
        newVelocity = character.velocity;
        // Scales per-step changes to a 60 fps basis; inside FixedUpdate, deltaTime is the fixed
        // step, so at 0.02 s tn is 1.2.
        float tn = Time.deltaTime * 60;
        if (newVelocity.y > 0)
        {
            // Extra pull while rising: 0.2 times 1.2 takes 0.24 off y per step.
            newVelocity.y -= ASSIST_G * tn;
        }

        if (isMouseDown)
        {
            downNum++;
            // With the defaults, steps 11 to 19 of a hold add 0.24 each, which cancels the rising
            // pull so a longer press jumps higher. From step 20 on, only a 0.12 extra pull applies
            // and it stops at -2, gentler than the pull used when not holding.
            if (downNum > KEY_DOWN_NUM)
            {
                if (downNum < MAX_KEY_DOWN_NUM)
                {
                    newVelocity.y += JUMP_ADD_SPEEDY * tn;
                }
                else if (newVelocity.y > MAX_KEY_LAND_SPEEDY)
                {
                    newVelocity.y -= LAND_KEY_ADD_SPEEDY * tn;
                }
            }
        }

        else if (roleAnim.playName != RoleAnim.RUN && newVelocity.y <= 0 && newVelocity.y > MAX_LAND_SPEEDY)
        {
            // When not holding and falling outside RUN, 0.3 times 1.2 adds 0.36 of downward speed
            // per step until y reaches -4; past that only normal gravity and the -16 cap act.
            newVelocity.y -= LAND_ADD_SPEEDY * tn;
        }
        if (newVelocity.y < -16)
        {
            newVelocity.y = -16;
        }
        character.velocity = newVelocity;
    }
    void UpdateGold()
    {
        if (goldAnimList.Count > 0)
        {
            Animator scriptAnim;
            AnimatorStateInfo stateInfo;
            // The index advances only when nothing is removed, so RemoveAt does not skip the next
            // coin.
            for (int i = 0; i < goldAnimList.Count;)
            {
                scriptAnim = goldAnimList[i];
                stateInfo = scriptAnim.GetCurrentAnimatorStateInfo(0);
                if (stateInfo.IsName(ANIM_GET))
                {
                    if (stateInfo.normalizedTime >= 1f)
                    {
                        goldAnimList.RemoveAt(i);
                        // Destroys the coin, adds one to GameData.addGold and refreshes the HUD,
                        // so GameUIBox.Instance must exist.
                        onGoldPlayOver(scriptAnim.gameObject);
                    }
                    else
                    {
                        i++;
                    }
                }
                else
                {
                    i++;
                }
            }
        }
    }
    void UpdateCam()
    {
        bool isDownBlock = roleAnim.playName == RoleAnim.DOWN ||roleAnim.playName == RoleAnim.JUMP||roleAnim.playName == RoleAnim.AIRHIKE;
        Vector3 camPos = transform.position;
        camPos += D_VALUE;
        float targetSmooth = isDownBlock ? SMOOTH : MAX_SMOOTH;
        // Steps the follow rate by add_smooth per physics step toward the target, so switching
        // between air and ground rates does not jerk the camera.
        if (camSmooth > targetSmooth)
        {
            camSmooth -= add_smooth;
        }
        else  if (camSmooth < targetSmooth)
        {
            camSmooth += add_smooth;
        }
        
        // The Lerp factor is camSmooth times the step, so at rate 10 and 0.02 s the camera covers
        // a fifth of the remaining gap each step.
        cam.transform.position = Vector3.Lerp(cam.transform.position, camPos, camSmooth * Time.deltaTime);

    }
    void OnDown()
    {
        // Each press restarts the hold count, so the hold boost applies afresh to the air jump.
        downNum = 0;
        jumpNum++;
        if (jumpNum > 2)
        {
            return;
        }
        roleAnim.play(jumpNum == 1 ? RoleAnim.JUMP : RoleAnim.AIRHIKE);
        if (!controlled)
        {
            setVelocity(0, JUMP_SPEEDY3);
        }
        else
        {
            setVelocity(character.velocity.x, jumpNum == 1 ? JUMP_SPEEDY : JUMP_SPEEDY2);
        }
        isMouseDown = true;
        // A tap while the tutorial panel is up dismisses it and starts restoring normal speed.
        if (instancePanel.activeSelf)
        {
			instancePanel.SetActive(false);
            StartCoroutine(ResetTimeScale());
        }
    }
    void OnUp()
    {
        downNum = 0;
        isMouseDown = false;
    }
    void OnCollisionEnter(Collision collision)
    {

        if (!GameScene.Instance.startGo)
        {
            return;
        }
        string ty = collision.gameObject.name;
        if (ty.IndexOf(TYPE_BLOCK) != -1)
        {
            setDie();
        }
        else if (ty.IndexOf(TYPE_NORMAL) != -1)
        {
		    if (jumpNum >=2)
		    {
            	utils.VibratorManage.startVi(20);
		    }
            // Any contact with a Normal object, sides included, re-enables both jumps.
            clearJumpNum();
            // Objects whose name contains Top reset the jumps but never change the animation.
            if (ty.IndexOf("Top") == -1)
            {
                if (roleAnim.playName == RoleAnim.JUMP || roleAnim.playName == RoleAnim.AIRHIKE || roleAnim.playName == RoleAnim.DOWN)
                {
                    // The role lands only when the surface is rotated about z or its pivot is not
                    // above the role. Landing plays GROUND and zeroes vertical speed, and GROUND
                    // later leads back to RUN.
                    if(Mathf.Abs(collision.transform.localEulerAngles.z)  != 0 || collision.transform.position.y <= transform.position.y)
                    {
                        roleAnim.play(RoleAnim.GROUND);
                        setVelocity(character.velocity.x, 0);
                    }
                }
            }
        }
    }
    void OnCollisionExit(Collision collision)
    {

        if (!GameScene.Instance.startGo)
        {
            return;
        }
        string ty = collision.gameObject.name;
        if (ty.IndexOf(TYPE_NORMAL) != -1)
        {
            if (ty.IndexOf("Top") == -1)
            {
                // Running off the edge of a Normal object switches to DOWN, the falling state.
                if (roleAnim.playName == RoleAnim.RUN)
                {
                    roleAnim.play(RoleAnim.DOWN);
                }
            }
        }
    }
    void OnTriggerEnter(Collider collision)
    {
        if (!GameScene.Instance.startGo || isDie)
        {
            return;
        }
        string ty = collision.gameObject.name;
        if (ty.IndexOf(TYPE_BLOCK) != -1)
        {
            setDie();
        }
        else  if (ty.IndexOf(TYPE_ENDFLAG) != -1)
        {
            // On the finish flag, movement stops and the flag's animation plays; Update then waits
            // for that animation to end before loading GameOverScene.
            AudioManage.Instance.playSound("m7");
            ParticleManage.Instance.playByName(ParticleManage.END);
            stopMove();
            utils.VibratorManage.startVi(20);
            endFlag = collision.gameObject.GetComponent<Animator>();
            endFlag.Play(END_ANIM);
        }
        else if (ty.IndexOf(TYPE_COIN) != -1)
        {
            Animator cAnim = collision.gameObject.GetComponent<Animator>();
            // A coin already in the list is ignored, so re-entering its trigger while its
            // animation plays counts it only once.
            if (goldAnimList.IndexOf(cAnim)==-1)
            {
                AudioManage.Instance.playSound("m8");
                utils.VibratorManage.startVi(20);
                cAnim.Play(ANIM_GET);
                goldAnimList.Add(cAnim);
                ParticleManage.Instance.playByName(ParticleManage.EAT);
            }
        }
        else if ( ty.IndexOf(TYPE_NOVICE) != -1)
        {
            Time.timeScale = SLOWDOWNFACTOR;
            Time.fixedDeltaTime = Time.timeScale * NOVICE_TIME;
            instancePanel.SetActive(true);
            noviceManager = instancePanel.GetComponent<NoviceManager>();
            // The step number is the last character of the object name: Novice3 gives 3, and a
            // name not ending in a digit makes int.Parse throw.
            noviceManager.show(int.Parse(ty.Remove(0, ty.Length - 1)));
        } 
    }

    private void OnTriggerExit(Collider collision)
    {
        if (!GameScene.Instance.startGo || isDie)
        {
            return;
        }
        string ty = collision.gameObject.name;
       // This is skipped if a tap already closed the panel, so a tap and the exit do not both
       // start a restore.
       if (ty.IndexOf(TYPE_NOVICE) != -1 && instancePanel.activeSelf)
        {
            instancePanel.SetActive(false);
            StartCoroutine(ResetTimeScale());
        }
    }
    IEnumerator ResetTimeScale()
    {
        while (Time.timeScale < 1)
        {
            // Unscaled time makes the ramp run in real seconds: 0.1 times 4 gives 0.4 per second,
            // so going from 0.1 to 1 takes about 2.25 s.
            Time.timeScale += Time.unscaledDeltaTime * SLOWDOWNFACTOR * 4;
            if (Time.timeScale > 1)
                Time.timeScale = 1;

            Time.fixedDeltaTime = Time.timeScale * NOVICE_TIME;
            yield return null;
        }
    }
    void clearJumpNum()
    {
        jumpNum = 0;
    }

    void setDie()
    {
        // Normal time is restored first in case death comes during the tutorial slow motion.
        Time.timeScale = 1;
        Time.fixedDeltaTime = NOVICE_TIME;
        controlled = false;
        roleAnim.play(RoleAnim.DIE);
        isDie = true;
        stopMove();
    }
    public void onDieOver()
    {
        FailBox.ShowBox();
        // Deactivating this object stops its Update and FixedUpdate until reliveRole reactivates
        // it.
        gameObject.SetActive(false);
    }


    public void stopMove()
    {
        GameScene.Instance.startGo = false;
        setVelocity(0, 0,0);
    }
    public void onJumpOver()
    {
        roleAnim.play(RoleAnim.DOWN);
    }
    private void onGoldPlayOver(GameObject _goldSpr)
    {
        Destroy(_goldSpr);
        GameData.addGold ++;
        GameUIBox.Instance.setGold();
    }
	public void reliveRole()
    {
        Vector3 camPos = transform.position;
        camPos += D_VALUE;
        // The camera snaps to its offset instead of easing, since the role has just been moved.
        cam.transform.position = camPos;
        gameObject.SetActive(true);
        clearJumpNum();
        // Clears the DIE lock in RoleAnim so that later play calls work again; StartGame then
        // plays RUN.
        roleAnim.reliveRole();
        isDie = false;
        downNum = 0;
        isMouseDown = false;
        controlled = true;
    }
    void onEnd()
    {
        // Time settings are global and outlive the scene, so they are reset before loading.
        Time.timeScale = 1;
        Time.fixedDeltaTime = NOVICE_TIME;
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameOverScene");
    }
    public void OnDestroy()
    {
        _instance = null;
    }


    public void setVelocity(float x,float y,float z=0)
    {
        newVelocity = character.velocity;
        newVelocity.x = x;
        newVelocity.y = y;
        // z defaults to 0, so every call also clears z velocity.
        newVelocity.z = z;
        character.velocity = newVelocity;
    }
    public void setVelocityZero()
    {
        newVelocity = character.velocity;
        newVelocity.x = 0;
        newVelocity.y = Mathf.Max(newVelocity.y, 0);
        newVelocity.z = 0;
        character.velocity = newVelocity;
    }

    void setObjPos(float _x, float _y)
    {
        Vector3 pos = gameObject.transform.position;
        pos.x += _x;
        pos.y += _y;
        gameObject.transform.position = pos;
    }

}
