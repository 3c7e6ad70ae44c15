/*
 * Exercises the running role and the scene parts around it: running and the double jump, gliding,
 * coin pickup, the slowed-time hint, the moving blocks and their reset on revive, the fps label,
 * the slope sensor and particle effects. Input goes through Engine.press and release, wrapped by
 * tap, and progress is awaited with until on the role's x position or on the animation name read
 * through anim. Private handlers such as OnTriggerEnter are called by reflection to replay a
 * collider event at a chosen moment, and body reads the role's Rigidbody for velocity checks.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
    private static Rigidbody body
    {
        get { return role.GetComponent<Rigidbody>(); }
    }

    [Fact]
    public void roleRunsJumpsTwiceAndLands()
    {
        // The level label is checked both in the guide box and after btn_next, and gold starts at
        // 0.
        enterGame();
        Assert.Equal("Level 1", text("txt_lv"));
        click("btn_next");
        wait(1.2f);
        Assert.Equal("0", text("txt_gold"));
        Assert.Equal("Level 1", text("txt_lv"));
        until(() => GameScene.Instance.startGo);
        Assert.Equal("running", anim);
        Assert.Equal(1, count("music: m4"));
        float x = role.position.x;
        // The cloud camera's offset from the role is kept so its following can be checked after
        // the jumps.
        float cloud = find("CloudCam").position.x - x;
        wait(0.1f);
        Assert.True(role.position.x > x);

        // The first tap jumps with m5, the second gives airhike, and a third in the air changes
        // nothing; m5 stays at one through all three taps.
        tap();
        Assert.Equal("jump", anim);
        Assert.Equal(1, count("sound: m5"));
        tap();
        Assert.Equal("airhike", anim);
        tap();
        Assert.Equal("airhike", anim);
        Assert.Equal(1, count("sound: m5"));
        List<string> seen = new List<string>();
        // The animation is recorded after every frame until running, so the entry before the last
        // one is the state just before landing.
        until(() => anim == "running", () => seen.Add(anim));
        Assert.Equal("ground", seen[seen.Count - 2]);
        Assert.Equal(0.5f, role.position.y, 2);
        Assert.InRange(find("CloudCam").position.x - role.position.x, cloud - 0.5f, cloud + 0.5f);
        // The main camera stays between 15 units behind the role and the role itself.
        Assert.InRange(Camera.main.transform.position.x, role.position.x - 15, role.position.x);

        // Holding glides: the fall is held at MAX_KEY_LAND_SPEEDY, and falls faster once let go.
        Engine.press();
        float lowest = 0;
        int frames = 0;
        // Over 100 frames the lowest vertical speed is kept; it must sit between -2.12 and -1.9,
        // and after release the speed drops below -2.5.
        until(() => ++frames > 100, () => lowest = Math.Min(lowest, body.velocity.y));
        Assert.InRange(lowest, -2.12f, -1.9f);
        Assert.NotEqual("running", anim);
        Engine.release();
        until(() => body.velocity.y < -2.5f);
    }

    [Fact]
    public void coinCountsOnceWhenItsPickupEnds()
    {
        play();
        // Waiting for the pickup sound finds the coin in its get state while gold still shows 0.
        until(() => count("sound: m8") == 1);
        Animator coin = find("Coin1").GetComponent<Animator>();
        Assert.True(coin.GetCurrentAnimatorStateInfo(0).IsName("get"));
        Assert.Equal("0", text("txt_gold"));
        // The trigger fires again while the pickup plays.
        typeof(RoleManager).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(RoleManager.Instance, new object[] { coin.GetComponent<Collider>() });
        // Gold rises only when the coin object is removed, and only once despite the repeated
        // trigger.
        until(() => find("Coin1") == null);
        Assert.Equal("1", text("txt_gold"));
        Assert.Equal(1, count("sound: m8"));
    }

    [Fact]
    public void hintSlowsTimeUntilATap()
    {
        play();
        // The hint slows time to 0.1 and shows novice1; a tap jumps and hides it.
        until(() => Time.timeScale < 1);
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Equal("hint 1", text("novice1"));
        tap();
        Assert.Equal("jump", anim);
        Assert.False(shown("novice1"));
        wait(1);
        // Time returns gradually: between 0.2 and 0.9 one second after the tap and back to 1 by
        // 2.5 seconds.
        Assert.InRange(Time.timeScale, 0.2f, 0.9f);
        wait(1.5f);
        Assert.Equal(1, Time.timeScale);

        // Past the block, the role lands and runs on the ground, then runs off its end and falls.
        until(() => role.position.x > 59);
        Assert.Equal("running", anim);
        Assert.Equal(0.5f, role.position.y, 2);
        until(() => role.position.x > 60.6f);
        // Past x 60.6 the animation turns to down and y falls within 0.1 seconds.
        Assert.Equal("down", anim);
        float y = role.position.y;
        wait(0.1f);
        Assert.True(role.position.y < y);

        // It stops at the gap's far wall until a tap lifts it out.
        until(() => role.position.x >= 63.5f);
        wait(0.5f);
        // Half a second later x is still 63.5, so the wall holds the role until the tap.
        Assert.Equal(63.5f, role.position.x, 2);
        tap();
        until(() => anim == "running");
        Assert.True(role.position.x > 64);
        Assert.Equal(0.5f, role.position.y, 2);
    }

    [Fact]
    public void movingPartsRunWithTheLevelAndResetOnRevive()
    {
        enterGame();
        Transform point = find("BlockPoint"), rotation = find("BlockRotation"), ball = find("BlockBall");
        // Each moving part carries its script before the run starts, and the point block rests at
        // y 1.
        Assert.NotNull(point.GetComponent<PointMove>());
        Assert.NotNull(rotation.GetComponent<RotationMove>());
        Assert.NotNull(ball.GetComponent<BlockBallItem>());
        Assert.NotNull(find("Seesaw1").GetComponent<Seesaw>());
        wait(0.5f);
        Assert.Equal(1, point.position.y);
        click("btn_next");
        until(() => GameScene.Instance.startGo);

        float top = 0, low = 4, maxZ = 0, zAfterPass = 0;
        bool passed = false, earlyDrop = false;
        // Each frame keeps the point block's highest y and, once it reached 4, its lowest; the
        // rotation's largest z; the largest z seen after it went from 30 back to 0; and whether
        // the ball's gravity switched on before x 75.
        reachBlock2(() => {
            top = Math.Max(top, point.position.y);
            low = top >= 4 ? Math.Min(low, point.position.y) : low;
            float z = rotation.localEulerAngles.z;
            maxZ = Math.Max(maxZ, z);
            zAfterPass = passed ? Math.Max(zAfterPass, z) : 0;
            passed |= maxZ >= 30 && z == 0;
            earlyDrop |= ball.GetComponent<Rigidbody>().useGravity && role.position.x < 75;
        });
        // The moving block turns back at its last point; the rotating part stops after one pass.
        Assert.Equal(4, top, 3);
        // A low near 1 after reaching 4 shows the block came back.
        Assert.Equal(1, low, 1);
        Assert.Equal(30, maxZ, 3);
        Assert.True(passed);
        Assert.Equal(0, zAfterPass);
        Assert.False(earlyDrop);
        // By the fail the ball has fallen below y 5.
        Assert.True(ball.position.y < 5);

        // Reviving puts the role at (70, 0.5, 0) and returns the point block, the rotation and the
        // ball to their start values, with the ball's gravity off again.
        click("btn_ad");
        until(() => !shown("FailBox(Clone)"));
        Assert.Equal(new Vector3(70, 0.5f, 0), role.position);
        Assert.Equal(new Vector3(85, 1, 3), point.position);
        Assert.Equal(0, rotation.localEulerAngles.z);
        Assert.Equal(new Vector3(100, 5, 3), ball.position);
        Assert.False(ball.GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void fpsLabelShowsTheFrameTime()
    {
        play();
        wait(1);
        // After one second of play there is one label; a 1/60 second frame reads as 16.7 ms and 60
        // fps.
        Assert.Equal(new[] { "16.7 ms (60 fps)" }, GUI.labels);
    }

    [Fact]
    public void slopeSensorTakesControlWhileTheFeetAreInside()
    {
        enterGame();
        RoleManager player = RoleManager.Instance;
        // A 4 by 2 by 4 box named Normal_slope is built here and placed beside the role for each
        // case.
        Transform slope = new GameObject("Normal_slope").transform;
        slope.gameObject.AddComponent<BoxCollider>().size = new Vector3(4, 2, 4);

        // Uphill: the feet are the role's lower corner; below the surface control goes and the
        // role stops.
        slope.localEulerAngles = new Vector3(0, 0, 30);
        body.velocity = new Vector3(5, 0, 0);
        // Entering with the feet under the 30 degree surface takes control away and sets x speed
        // to 0.
        place(slope, 0.25f, -0.433f, "OnTriggerEnter");
        Assert.False(player.Controlled);
        Assert.Equal(0, body.velocity.x);
        // One unit lower the slope leaves the feet above it, and control returns.
        place(slope, 0.25f, -1.433f, "OnTriggerStay");
        Assert.True(player.Controlled);

        // Downhill, read back as 330: the upper corner; above the surface control goes.
        slope.localEulerAngles = new Vector3(0, 0, -30);
        place(slope, 0.25f, -0.567f, "OnTriggerStay");
        Assert.False(player.Controlled);
        // One unit higher the downhill slope leaves the corner below its surface, and control
        // returns.
        place(slope, 0.25f, 0.433f, "OnTriggerStay");
        Assert.True(player.Controlled);

        // Flat: the feet past its edge take control, and leaving it gives control back.
        slope.localEulerAngles = Vector3.zero;
        // With the box 4 wide, an x offset of 2.05 sets its centre just past the role.
        place(slope, 2.05f, -0.5f, "OnTriggerStay");
        Assert.False(player.Controlled);
        // Exit gives control back wherever the slope is.
        place(slope, 0, 50, "OnTriggerExit");
        Assert.True(player.Controlled);
    }

    // Puts the slope's centre at an offset from the role and sends the Sensor's own message; the
    // stand-in's physics can't tilt a box.
    private static void place(Transform slope, float x, float y, string message)
    {
        // The offset is applied to the role's current position, so each case depends only on the
        // offset.
        slope.position = role.position + new Vector3(x, y, 0);
        // The message goes straight to the Sensor component on the role's Sensor child.
        typeof(Sensor).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(role.Find("Sensor").GetComponent<Sensor>(), new object[] { slope.GetComponent<Collider>() });
    }

    [Fact]
    public void effectPlayerShowsItsEffectThenHides()
    {
        enterGame();
        // A copy of particle/role1 is made under the role and given a Particle component; after
        // one frame it is hidden.
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("particle/role1"), role, false);
        Particle particle = copy.AddComponent<Particle>();
        Engine.frame();
        Assert.False(copy.activeSelf);
        // play shows only the named child; the copy is still shown at 0.5 seconds and by 1.1 it is
        // hidden, with its child stopped.
        particle.play("die");
        Transform die = copy.transform.Find("die");
        Assert.True(die.gameObject.activeSelf);
        Assert.False(copy.transform.Find("run").gameObject.activeSelf);
        wait(0.5f);
        Assert.True(copy.activeSelf);
        wait(0.6f);
        Assert.False(copy.activeSelf);
        Assert.False(die.gameObject.activeSelf);
        Assert.True(die.GetComponent<ParticleSystem>().isStopped);
    }

    [Fact]
    public void roleEffectsStopAfterTheEnd()
    {
        enterGame();
        Transform effects = RoleManager.Instance.partdata.transform.GetChild(0);
        ParticleManage.Instance.playByName(ParticleManage.END);
        // After END is played, EAT shows nothing, so the role's effects stay stopped once the end
        // has played.
        ParticleManage.Instance.playByName(ParticleManage.EAT);
        Assert.True(effects.Find(ParticleManage.END).gameObject.activeSelf);
        Assert.False(effects.Find(ParticleManage.EAT).gameObject.activeSelf);
    }
}
