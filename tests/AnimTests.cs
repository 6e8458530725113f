/*
 * Checks the small animation and utility components frame by frame with fixed time steps, so that
 * each expected value can be traced from elapsed time through a curve or speed. The components
 * cover a countdown and count-up timer, colour, sprite-sequence, texture-offset and particle
 * curves, facing the way of travel, fixed world rotation and scale under a changing parent,
 * sibling order, enabling targets, timed disable or destroy, sending messages and a logging
 * disable hook. Most objects are built inactive so their fields are set before they wake.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimTests : EngineTest
{
    /// <summary>
    /// Linear from 0 to 1 over one second, so each default quarter-second frame adds 0.25 and the
    /// curve holds at 1 afterwards.
    /// </summary>
    static AnimationCurve Rise() => new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    /// <summary>
    /// Built inactive with its Text so the times, floor flag and format are set before the timer
    /// wakes; the caller activates it.
    /// </summary>
    static DCTimerNumberAnim Timer(float startTime, float finalTime, bool floatToFloor, string format)
    {
        GameObject obj = Inactive("timer");
        obj.AddComponent<Text>();
        DCTimerNumberAnim timer = obj.AddComponent<DCTimerNumberAnim>();
        timer.startTime = startTime;
        timer.finalTime = finalTime;
        timer.floatToFloor = floatToFloor;
        timer.formatString = format;
        return timer;
    }

    [Fact]
    public void TimerCountsDownThroughAPauseAndEndsOnceAtFinalTime()
    {
        // A countdown from 3 to 0, floored, that starts on enable. Eight frames paused (two
        // seconds) add nothing, since one frame after resume it reads 2. Six more frames of 0.375
        // s (2.25 s) end it at exactly 0, not below, and fire onTimeEnd only once.
        DCTimerNumberAnim timer = Timer(3, 0, true, "");
        int ended = 0;
        timer.onTimeEnd.AddListener(() => ended++);
        timer.startWithEnable = true;
        timer.gameObject.SetActive(true);
        Frames(3);
        Assert.Equal("3", timer.timeText.text);
        timer.pauseTimer();
        Frames(8);
        timer.resumeTimer();
        Frames(1);
        Assert.Equal("2", timer.timeText.text);
        Frames(6, 0.375f);
        Assert.Equal("0", timer.timeText.text);
        Assert.Equal(1, ended);
        Assert.Equal(0, timer.getCurrentTime());
    }

    [Fact]
    public void TimerCountsUpWhenStartedAndStopsAtFinalTime()
    {
        // A count-up that does not start on enable stays at 0.00. After startTimer, two
        // quarter-second frames show 0.50. Three frames of 0.375 s (1.125 s more) would overshoot,
        // but it stops at 1.00.
        DCTimerNumberAnim timer = Timer(0, 1, false, "0.00");
        timer.gameObject.SetActive(true);
        Frames(2);
        Assert.Equal("0.00", timer.timeText.text);
        timer.startTimer();
        Frames(2);
        Assert.Equal("0.50", timer.timeText.text);
        Frames(3, 0.375f);
        Assert.Equal("1.00", timer.timeText.text);
        Assert.Equal(1, timer.getCurrentTime());
    }

    [Fact]
    public void SpriteAndTextColoursFollowTheCurve()
    {
        // One quarter-second frame on the linear curve moves black a quarter of the way to white
        // in each channel. By 1.25 s the sprite is fully white, and OnRefresh puts both back to
        // the start colour.
        Color black = new Color(0, 0, 0), white = new Color(1, 1, 1);
        SpriteRenderer sprite = Inactive("sprite").AddComponent<SpriteRenderer>();
        DCSpriteColorAnim spriteAnim = sprite.gameObject.AddComponent<DCSpriteColorAnim>();
        Text text = Inactive("text").AddComponent<Text>();
        DCTextColorAnim textAnim = text.gameObject.AddComponent<DCTextColorAnim>();
        spriteAnim.animCurve = textAnim.animCurve = Rise();
        spriteAnim.startColor = textAnim.startColor = black;
        spriteAnim.endColor = textAnim.endColor = white;
        textAnim.ignoreTimeScale = true;
        sprite.gameObject.SetActive(true);
        text.gameObject.SetActive(true);
        Frames(1);
        Assert.Equal(0.25f, sprite.color.g);
        Assert.Equal(0.25f, text.color.b);
        Frames(4);
        Assert.Equal(1, sprite.color.r);
        spriteAnim.OnRefresh();
        textAnim.OnRefresh();
        Assert.Equal(0, sprite.color.r);
        Assert.Equal(0, text.color.r);
    }

    [Fact]
    public void SpriteSequencePicksTheFrameByTheCurveClamped()
    {
        // With four frames the curve value scales to an index. At 0.5 s the curve gives 0.5 and
        // the index is 2. At 1.5 s the curve holds at 1, which would give 4, so the index is
        // clamped to the last frame, 3.
        Sprite[] frames = { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        DCSpriteSeqAnim anim = Make<DCSpriteSeqAnim>(a =>
        {
            a.spriteSeq = frames;
            a.animCurve = Rise();
            a.sprite = a.gameObject.AddComponent<SpriteRenderer>();
        });
        Frames(2);
        Assert.Same(frames[2], anim.sprite.sprite);
        Frames(4);
        Assert.Same(frames[3], anim.sprite.sprite);
    }

    [Fact]
    public void TextureOffsetScrollsBySpeedWrappedUnderOne()
    {
        // Four half-second frames are 2 s. x gives 0.75 × 2 = 1.5, wrapped to 0.5; y gives 0.5 × 2
        // = 1.0, wrapped to 0.
        DCTextureTilingAnim anim = Make<DCTextureTilingAnim>(a =>
        {
            a.render = a.gameObject.AddComponent<Renderer>();
            a.speed = new Vector2(0.75f, 0.5f);
        });
        Frames(4, 0.5f);
        Vector2 offset = anim.render.material.GetTextureOffset("_MainTex");
        Assert.Equal(0.5f, offset.x);
        Assert.Equal(0, offset.y);
    }

    [Fact]
    public void ParticleValuesFollowOnlyTheCurvesWhoseFlagIsCleared()
    {
        // Only dontUseRate is cleared, so after 0.5 s the rate follows its curve to 50, while
        // startSize stays 0 although the size curve would give 0.5.
        DCParticleRateAnim anim = Make<DCParticleRateAnim>(a =>
        {
            a.gameObject.AddComponent<ParticleSystem>();
            a.rateCrv = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 100));
            a.sizeCrv = Rise();
            a.dontUseRate = false;
        });
        Frames(2);
        Assert.Equal(50, anim.ptc.emissionRate);
        Assert.Equal(0, anim.ptc.startSize);
    }

    [Fact]
    public void AnchorFacesTheWayOfTravel()
    {
        // The object moves one unit along +x each frame, so the anchor ends with a yaw of 90
        // degrees.
        DCRotateToForward rotate = Make<DCRotateToForward>(r => r.rotAnchor = new GameObject("anchor").transform);
        for (int i = 1; i <= 6; i++)
        {
            rotate.transform.position = new Vector3(i, 0, 0);
            Frames(1);
        }
        Assert.Equal(90, rotate.rotAnchor.eulerAngles.y, 0.001);
    }

    [Fact]
    public void WorldRotationAndScaleHoldWhileTheParentChanges()
    {
        // The rotation fix sets a world yaw of 45 on enable and keeps it after the parent turns 30
        // degrees. The scale fix keeps the world scale at 1: local 0.5 under a parent scale of 2.
        // A zero parent x leaves local x at 0.5, while y and z become 0.25.
        Transform parent = new GameObject("parent").transform;
        GameObject child = Inactive("child");
        child.transform.parent = parent;
        child.AddComponent<DCWorldRotFix>().rot = new Vector3(0, 45, 0);
        child.AddComponent<DCWorldScaleFix>();
        child.SetActive(true);
        Assert.Equal(45, child.transform.eulerAngles.y);
        parent.eulerAngles = new Vector3(0, 30, 0);
        parent.localScale = new Vector3(2, 2, 2);
        Frames(1);
        Assert.Equal(45, child.transform.eulerAngles.y);
        Assert.Equal(1, child.transform.lossyScale.x);
        Assert.Equal(0.5f, child.transform.localScale.x);
        parent.localScale = new Vector3(0, 4, 4);
        Frames(1);
        Assert.Equal(new Vector3(0.5f, 0.25f, 0.25f), child.transform.localScale);
        parent.localScale = new Vector3(4, 4, 4);
        Frames(1);
        Assert.Equal(0.25f, child.transform.localScale.x);
    }

    [Fact]
    public void SiblingIndexIsSetAtOnceFromTheEndOrAtTheEndOfTheFrame()
    {
        Transform parent = new GameObject("parent").transform;
        GameObject[] children = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            children[i] = Inactive("child" + i);
            children[i].transform.parent = parent;
        }
        // fromLast with index 1 among four children gives position 3, set at once because
        // immediatly is set. With child0 moved to the end, child1 sits at 0 and only reaches its
        // index 2 after a frame.
        DCSiblingControl last = children[0].AddComponent<DCSiblingControl>();
        last.siblingIndex = 1;
        last.fromLast = true;
        last.immediatly = true;
        children[0].SetActive(true);
        Assert.Equal(3, children[0].transform.GetSiblingIndex());
        children[1].AddComponent<DCSiblingControl>().siblingIndex = 2;
        children[1].SetActive(true);
        Assert.Equal(0, children[1].transform.GetSiblingIndex());
        Frames(1);
        Assert.Equal(2, children[1].transform.GetSiblingIndex());
    }

    [Fact]
    public void TargetsAreSwitchedOnEnableAndOnDisable()
    {
        GameObject target = Inactive("target"), listed = Inactive("listed");
        // Make enables the component, which activates both the single target and the listed one.
        // With enableTarget false and onDiableExec set, disabling the object deactivates both.
        DCSimpleEnable enable = Make<DCSimpleEnable>(e =>
        {
            e.targetObj = target;
            e.targetList = new[] { listed };
        });
        Assert.True(target.activeSelf && listed.activeSelf);
        enable.enableTarget = false;
        enable.onDiableExec = true;
        enable.gameObject.SetActive(false);
        Assert.False(target.activeSelf || listed.activeSelf);
    }

    [Fact]
    public void AfterItsTimeAnObjectIsDisabledOrKilled()
    {
        Make<GameObjectProvider>();
        // Both have a destroyTime of 0.5. After two quarter-second frames the first is still
        // active, and the third frame disables it. The one without disableObject is destroyed
        // instead (Unity's == null).
        DCSimpleDestroy disable = Make<DCSimpleDestroy>(d => { d.destroyTime = 0.5f; d.disableObject = true; });
        DCSimpleDestroy kill = Make<DCSimpleDestroy>(d => d.destroyTime = 0.5f);
        Frames(2);
        Assert.True(disable.gameObject.activeSelf);
        Frames(1);
        Assert.False(disable.gameObject.activeSelf);
        Assert.True(disable != null);
        Assert.True(kill == null);
    }

    [Fact]
    public void MessageRunsOnTheTargetAndAMissingReceiverIsIgnored()
    {
        // SaveSetting reached by message writes the "fps" key, and an unknown method name must
        // leave no "Error" in the log.
        SettingData setting = Make<SettingData>(tag: "StartScene");
        DCSendMessage send = Make<DCSendMessage>(s => s.target = setting.gameObject);
        send.SendMessageToTarget("SaveSetting");
        send.SendMessageToTarget("NoSuchMethod");
        Assert.True(PlayerPrefs.HasKey("fps"));
        Assert.DoesNotContain("Error", Log);
    }

    [Fact]
    public void DisableIsLogged()
    {
        // Disabling the object writes "break!" to the log.
        Make<OnDisableDebuger>().gameObject.SetActive(false);
        Assert.Contains("break!", Log);
    }
}
