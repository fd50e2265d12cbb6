/*
 * Drives the game's notice widgets in a running level: rising tips, the confirm panel, the reward
 * panel, queued tips, the advertising panel and kill notices. It then checks small helper
 * components and utilities on bare game objects: animator keys, following, orbiting, timed
 * destruction, fireworks, colour, enum, vector, string and byte helpers. Shown steps frames at 30
 * per second and collapses what it sees into a sequence of distinct texts, so queued notices can
 * be checked for order without timing each one. Both tests end by asserting the engine logged no
 * errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PieceTests : GameTest
{
    /// <summary>
    /// Sample gives GetEnumDes one member with a Description attribute and one without, so the
    /// utility test can check both the attribute text and the fallback to the member name.
    /// </summary>
    enum Sample { [Description("甲")] A, B }

    /// <summary>
    /// BinaryFormatter only accepts types marked Serializable; the default n of 3 lets the round
    /// trip show that the set value 7, not the default, came back.
    /// </summary>
    [Serializable]
    class Saved { public int n = 3; }

    /// <summary>Runs the frames and lists, in order, the texts shown by active objects whose name starts with name.</summary>
    static string Shown(string name, float seconds)
    {
        var seen = new List<string>();
        // Frames are counted by adding 1/30 to t, so 6 seconds gives about 180 steps.
        for (float t = 0; t < seconds; t += 1 / 30f)
        {
            Engine.Step();
            foreach (var go in Engine.SceneObjects.Where(o => o.name.StartsWith(name) && o.activeInHierarchy))
            {
                // GetComponentInChildren checks the object itself before its children and takes
                // the first Text it meets.
                string text = go.GetComponentInChildren<Text>().text;
                // Only a change from the last recorded text is kept, so a notice visible over many
                // frames counts once, while the same text shown again after a different one is
                // recorded again.
                if (seen.Count == 0 || seen[seen.Count - 1] != text)
                {
                    seen.Add(text);
                }
            }
        }
        return string.Join(" ", seen);
    }

    [Fact]
    public void Notices_tip_kill_queue_confirm_reward_queued_tips_and_ad_panel()
    {
        hero = StartLevel(0);
        TipsUtils.ShowTips("a");
        TipsUtils.ShowTips("b");                   // one rising tip at a time
        Engine.Step();
        Assert.Equal(new[] { "b" }, GameObject.FindGameObjectsWithTag("Tips").Select(t => t.GetComponentInChildren<Text>().text));
        Engine.Run(2.1f);                           // rises, fades out, then goes
        Assert.Empty(GameObject.FindGameObjectsWithTag("Tips"));

        int ok = 0, cancel = 0;
        // The last argument decides whether a cancel button is built; with false, the later call
        // leaves no ConfirmCancel to find.
        TipsUtils.ShowConifrmPanel("确定吗？", () => ok++, () => cancel++, true);
        Assert.Equal("确定吗？", TextOf("Content"));
        Assert.Equal(Ui.transform.position, Find("Content").transform.parent.position);   // at the canvas centre
        Engine.Click(Find("ConfirmOk"));
        Engine.Step();
        // Clicking ConfirmOk ran only the ok callback, and one frame later the panel is gone, so
        // Find returns null.
        Assert.Equal((1, 0, null), (ok, cancel, Find("Content")));
        TipsUtils.ShowConifrmPanel("?", () => ok++, () => cancel++, false);
        Assert.Null(Find("ConfirmCancel"));

        int closed = 0;
        var reward = Ui.GetComponentInChildren<RewardsPanelController>(true);
        // The callback passed to Show runs when the panel closes; the half second after Continue
        // lets the closing finish before closed is read.
        reward.Show(new RewardContent { Title = "奖励", Tip = "金币" }, () => closed++);
        Engine.Step();
        Assert.Equal(("奖励", "继续"), (TextOf("RewardTitle"), TextOf("Continue/Text")));
        Engine.Click(Find("Continue"));
        Engine.Run(0.5f);
        Assert.Equal((null, 1), (Find("RewardPanel"), closed));

        TipsManager.Show("x");
        TipsManager.Show("y");
        Assert.Equal("x y", Shown("Tips2", 6));

        int rewarded = 0;
        // WatchAd runs the reward callback and closes the panel, while CloseAd closes without it,
        // so two openings leave rewarded at 1.
        Ui.advertisingPanel.OpenPanel(() => rewarded++);
        Engine.Click(Find("WatchAd"));
        Assert.Null(Find("AdPanel"));
        Ui.advertisingPanel.OpenPanel(() => rewarded++);
        Engine.Click(Find("CloseAd"));
        Assert.Equal(1, rewarded);

        TipsUtils.ShowKillTips("k1");              // kill notices queue up, each shown in turn
        TipsUtils.ShowKillTips("k2");
        TipsUtils.ShowKillTips("k3");
        // Nine seconds of frames covers all three notices in turn, and Shown merges the frames
        // that show the same text.
        Assert.Equal("k1 k2 k3", Shown("KillTips", 9));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Helpers_animator_keys_follow_orbit_fireworks_and_utilities()
    {
        var go = new GameObject("Helpers", typeof(Animator), typeof(Animation));
        var controller = go.AddComponent<AnimatorController>();
        // The setters each take a single string holding a parameter name and value, split on a
        // comma or a semicolon as both appear here, and apply them to every Animator in animators.
        controller.animators = new[] { go.GetComponent<Animator>() };
        controller.SetFloat("Speed,1.5");
        controller.SetInt("Int;3");
        controller.SetBool("Run,true");
        controller.SetTrigger("Hit");
        var animator = go.GetComponent<Animator>();
        // The trigger is read back with GetBool, which is true while a set trigger has not been
        // consumed.
        Assert.Equal((1.5f, 3, true, true), (animator.GetFloat("Speed"), animator.GetInteger("Int"), animator.GetBool("Run"), animator.GetBool("Hit")));
        var speed = go.AddComponent<AnimationSpeed>();
        speed.anim = new AnimationClip { name = "Fly" };
        speed.speedAnim = 2;
        var target = new GameObject("Target");
        target.transform.position = new Vector3(4, 5, 6);
        var follower = new GameObject("Follower", typeof(FollowTarget));
        // The follower starts at height 1 and ends at the target's x and z with its own y kept: a
        // target at 4, 5, 6 gives 4, 1, 6.
        follower.transform.position = new Vector3(0, 1, 0);
        follower.GetComponent<FollowTarget>().target = target;
        var orbit = new GameObject("Orbit").AddComponent<MouseOrbitImproved>();
        orbit.target = target.transform;
        new GameObject("Timed").AddComponent<DestroyForTime>().time = 0.5f;
        var spark = new GameObject("Spark");
        var fireworks = new GameObject("Fireworks");
        fireworks.SetActive(false);
        fireworks.transform.position = new Vector3(1, 0, 1);
        // Fireworks is added while its object is inactive, so splash, explosion and
        // splashExplosion are set before its Awake and OnEnable run when the object is activated.
        var f = fireworks.AddComponent<Fireworks>();
        f.splash = f.explosion = f.splashExplosion = spark;
        fireworks.SetActive(true);
        Engine.Run(1);
        Assert.Equal(2, go.GetComponent<Animation>()["Fly"].speed);
        Assert.Equal(new Vector3(4, 1, 6), follower.transform.position);
        Assert.Equal(5, Vector3.Distance(orbit.transform.position, target.transform.position), 3);
        Assert.Null(Find("Timed"));
        // The original spark stays at the origin, so only the two copies raised by 3 above the
        // fireworks, at 1, 3, 1, are counted.
        Assert.Equal(2, Engine.SceneObjects.Count(o => o.name.StartsWith("Spark") && o.transform.position == new Vector3(1, 3, 1)));
        // Hex pairs are read as red, green, blue, alpha: FF is 255, 80 is 128, 00 is 0 and 40 is
        // 64.
        Assert.Equal(new Color32(255, 128, 0, 64), (Color32)ColorUtils.hexToColor("#FF800040"));
        Assert.Equal(("甲", "B"), (Sample.A.GetEnumDes(), Sample.B.GetEnumDes()));
        Assert.Equal(("1|2.5|3", "a|b"), (new Vector3(1, 2.5f, 3).ToSaveString(), new List<string> { "a", "b" }.ToSaveString()));
        // Unity's Vector3 == allows for the tiny error a 90 degree rotation leaves; the two
        // helpers turn in opposite senses, taking right to +z and to -z.
        Assert.True(Vector3.right.Vector3RotateInXZ(90) == new Vector3(0, 0, 1));
        Assert.True(Vector3.right.Vector3RotateInXZ2(90) == new Vector3(0, 0, -1));
        Assert.Equal((true, false), (StringUtils.isExistLetters("12a"), StringUtils.isExistLetters("123")));
#pragma warning disable SYSLIB0011
        // The bytes from Object2Bytes deserialize with BinaryFormatter, so they form a
        // BinaryFormatter stream of the object.
        var copy = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new System.IO.MemoryStream(ByteTool.Object2Bytes(new Saved { n = 7 })));
#pragma warning restore SYSLIB0011
        Assert.Equal(7, ((Saved)copy).n);
        Assert.Empty(Engine.Errors);
    }
}
