/*
 * Plays the player's side through the loaded Menu, Loading and Initials scenes: scene changes,
 * click-to-walk with its marker, skill keys and cooldown overlays, skill effects and their damage,
 * bars, level-ups, the camera, the cursor and the hover panel. Damage, healing and bar numbers are
 * built from the base stats the Play constructor sets (attack 10000, defence 90, life limit 1000,
 * EXP limit 500). Timings take 60 frames a second, as in the cooldown fill 1 − rate/60 after one
 * frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The player's side, in the start's Menu, Loading and Initials scenes.
public class PlayerTests : Play
{
    /// <summary>
    /// Looked up on each use, so it always refers to the current scene's Player.
    /// </summary>
    GameObject Player => Find("Player");

    [Fact]
    public void PlayButtonStoresInitialsAndLoadsLoading()
    {
        Load("Menu");
        // Cleared first, so the assert shows the button itself set the name.
        GlobelScene.SceneName = null;
        Find<Button>("Play").onClick.Invoke();
        Engine.Step();
        Assert.Equal("Initials", GlobelScene.SceneName);
        Assert.NotNull(Find("LoadingBar"));
    }

    /// <summary>
    /// The loop records the bar's fill each frame until the bar disappears with the scene change,
    /// giving up after 300 frames. Samples after the first rise by at most one percent a frame, end
    /// at 1 and number 100 to 110, so the fill takes about 100 frames; "Progress" is then expected
    /// in the scene that opened.
    /// </summary>
    [Fact]
    public void LoadingFillsItsBarAPercentAFrameThenOpensTheScene()
    {
        GlobelScene.SceneName = "Cemetery";
        Load("Loading");
        var fills = new List<float>();
        for (int i = 0; i < 300 && Find("LoadingBar") != null; i++)
        {
            fills.Add(Find<Image>("LoadingBar").fillAmount);
            Engine.Step();
        }
        Assert.Equal(1f, fills.Last(), 3);
        Assert.All(fills.Skip(1).Zip(fills.Skip(2), (a, b) => b - a), d => Assert.InRange(d, 0f, 0.0101f));
        Assert.InRange(fills.Count, 100, 110);
        Assert.NotNull(Find("Progress"));
    }

    /// <summary>
    /// The click at (3, 0, 2) is reached within 0.5 in the x–z plane in one second, and half a
    /// second more must not move the player.
    /// </summary>
    [Fact]
    public void ClickOnTheFloorWalksThePlayerThereAndStops()
    {
        Load("Initials");
        Vector3 target = new Vector3(3, 0, 2);
        Click(target);
        Engine.Run(1f);
        Assert.True(Flat(Player.transform.position, target) <= 0.5f);
        Vector3 stop = Player.transform.position;
        Engine.Run(0.5f);
        Near(stop, Player.transform.position);
    }

    /// <summary>
    /// A click about 0.71 from the player is ignored. A far click followed by the Atk1 state holds
    /// the player for 1.5 s; back in Stand, the walk resumes and reaches (0, 0, 4).
    /// </summary>
    [Fact]
    public void NearClickIsIgnoredAndASkillStateHoldsTheWalk()
    {
        Load("Initials");
        Click(new Vector3(0.5f, 0, 0.5f));
        Engine.Run(0.5f);
        Assert.True(Flat(Vector3.zero, Player.transform.position) < 0.01f);
        Click(new Vector3(0, 0, 4));
        Player.GetComponent<Animator>().Play("Atk1");
        Engine.Step();
        Vector3 held = Player.transform.position;
        Engine.Run(1.5f);
        Near(held, Player.transform.position);
        Player.GetComponent<Animator>().Play("Stand");
        Engine.Run(1f);
        Assert.True(Flat(new Vector3(0, 0, 4), Player.transform.position) <= 0.5f);
    }

    /// <summary>
    /// The marker appears 0.1 above the clicked point; a second click replaces it rather than
    /// adding one, and it is gone once the player has reached it within two seconds.
    /// </summary>
    [Fact]
    public void ClickLeavesOneMarkerThatGoesOnceReached()
    {
        Load("Initials");
        Click(new Vector3(4, 0, 0));
        Near(new Vector3(4, 0.1f, 0), Find("Pointlizi(Clone)").transform.position, 0.05f);
        Click(new Vector3(-4, 0, 0));
        Engine.Step();
        Assert.Equal(1, Count("Pointlizi(Clone)"));
        Near(new Vector3(-4, 0.1f, 0), Find("Pointlizi(Clone)").transform.position, 0.05f);
        Engine.Run(2f);
        Assert.Equal(0, Count("Pointlizi(Clone)"));
    }

    /// <summary>
    /// A skill key during the walk to (0, 0, -8) removes the marker, and the player stops more than
    /// 1.1 short of the target.
    /// </summary>
    [Fact]
    public void MarkerGoesWhenTheTargetMoves()
    {
        Load("Initials");
        Click(new Vector3(0, 0, -8));
        Press(KeyCode.Alpha1);
        Engine.Run(0.5f);
        Assert.Equal(0, Count("Pointlizi(Clone)"));
        Assert.True(Flat(new Vector3(0, 0, -8), Player.transform.position) > 1.1f);
    }

    /// <summary>
    /// The boss box is centred at z 6, so its near face at 5.5 is where the click lands on it; the
    /// player is expected to end within 1 of the boss.
    /// </summary>
    [Fact]
    public void ClickOnAnEnemyWalksToIt()
    {
        Load("Initials");
        Obj("boss", 0, 0.5f, 6, "Boss").AddComponent<BoxCollider>();
        Click(new Vector3(0, 0.5f, 5.5f));
        Engine.Run(1.5f);
        Assert.True(Flat(new Vector3(0, 0, 6), Player.transform.position) < 1f);
    }

    [Fact]
    public void ClickOnTheDoorWalksThereAndWithinFiveLoadsItsScene()
    {
        // SceneName starts as "Initials"; after the door it is expected to be "Cemetery" with
        // "Initials" kept as LastSceneName. The click alone loads nothing, but within 0.7 s of
        // walking the Loading scene is up.
        GlobelScene.SceneName = "Initials";
        Load("Initials");
        Vector3 door = Find("Door").transform.position;
        Click(door);
        Assert.Null(Find("LoadingBar"));
        // The cursor leaves the door for the floor at once.
        Aim(new Vector3(-3, 0, 0));
        Engine.Run(0.7f);
        Assert.NotNull(Find("LoadingBar"));
        Assert.Equal("Cemetery", GlobelScene.SceneName);
        Assert.Equal("Initials", GlobelScene.LastSceneName);
    }

    /// <summary>
    /// Each key held for one frame from Stand sets "Atk" to its index plus one and shows its
    /// overlay, whose fill after that frame is 1 − rate/60, so a rate of 1 empties in one second.
    /// Overlay six, after 61 frames in all, reads 1 − 61 × 0.08 / 60 ≈ 0.919.
    /// </summary>
    [Fact]
    public void SkillKeysFromStandSetAtkAndRunTheirCooldowns()
    {
        Load("Initials");
        anjian keys = Player.GetComponent<anjian>();
        Image[] overlays = { keys.m_pLengque1, keys.m_pLengque2, keys.m_pLengque3, keys.m_pLengque4, keys.m_pLengque5, keys.m_pLengque6 };
        KeyCode[] codes = { KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4, KeyCode.Alpha5, KeyCode.Mouse1 };
        float[] rates = { 1f, 0.7f, 0.1f, 0.5f, 0.3f, 0.08f };
        for (int i = 0; i < 6; i++)
        {
            Engine.SetKey(codes[i], true);
            Engine.Step();
            Engine.SetKey(codes[i], false);
            Assert.Equal(i + 1, Player.GetComponent<Animator>().GetInteger("Atk"));
            Assert.True(overlays[i].gameObject.activeSelf);
            Assert.Equal(1 - rates[i] / 60, overlays[i].fillAmount, 4);
        }
        Engine.Run(1f);
        Assert.Equal(1 - 61 * 0.08f / 60, overlays[5].fillAmount, 3);
    }

    /// <summary>
    /// Press fires skill one; holding the key again on the next frame is refused during its
    /// cooldown. After one second the overlay is hidden, yet in the Atk1 state the key still does
    /// nothing, because a skill needs Stand.
    /// </summary>
    [Fact]
    public void ASkillWaitsForItsCooldownAndNeedsStand()
    {
        Load("Initials");
        Animator animator = Player.GetComponent<Animator>();
        Image overlay = Player.GetComponent<anjian>().m_pLengque1;
        Press(KeyCode.Alpha1);
        Engine.SetKey(KeyCode.Alpha1, true);
        Engine.Step();
        Assert.Equal(0, animator.GetInteger("Atk"));
        Engine.SetKey(KeyCode.Alpha1, false);
        Engine.Run(1f);
        Assert.False(overlay.gameObject.activeSelf);
        animator.Play("Atk1");
        Engine.SetKey(KeyCode.Alpha1, true);
        Engine.Step();
        Assert.Equal(0, animator.GetInteger("Atk"));
    }

    /// <summary>
    /// After 0.2 s of walking toward (0, 0, 6), skill two stops the player within 0.05; holding
    /// Space with the mouse 5 units to the +x side turns it to face +x within a second.
    /// </summary>
    [Fact]
    public void ASkillKeyStopsAWalkAndSpaceTurnsTowardTheMouse()
    {
        Load("Initials");
        Click(new Vector3(0, 0, 6));
        Engine.Run(0.2f);
        Press(KeyCode.Alpha2);
        Vector3 stop = Player.transform.position;
        Engine.Run(0.5f);
        Near(stop, Player.transform.position, 0.05f);
        Aim(stop + new Vector3(5, 0, 0));
        Engine.SetKey(KeyCode.Space, true);
        Engine.Run(1f);
        Near(new Vector3(1, 0, 0), Player.transform.forward, 0.02f);
    }

    /// <summary>
    /// Each message spawns its effect: three are placed at their scene anchors, two are parented to
    /// the player, and lightning makes eight bolts, four 4 units out along the axes and four on the
    /// diagonals at (±2.5, ±2.5), about 3.54 out. The bolts are compared as formatted positions in
    /// spawn order.
    /// </summary>
    [Fact]
    public void SkillEventsSpawnTheirEffectsWhereTheCodePutsThem()
    {
        Load("Initials");
        foreach (string skill in new[] { "Jiaocai", "Cure", "Feng", "Zhaozi", "Zhiliao", "Shandian" })
        {
            Player.SendMessage(skill);
        }
        Near(Find("JiaocaiAnchor").transform.position, Find("jiaocai(Clone)").transform.position);
        Near(Find("CureAnchor").transform.position, Find("cure(Clone)").transform.position);
        Near(Find("FengAnchor").transform.position, Find("feng(Clone)").transform.position);
        Assert.Same(Player.transform, Find("zhaozi(Clone)").transform.parent);
        Assert.Same(Player.transform, Find("zhiliao(Clone)").transform.parent);
        var lightning = Engine.Scene.Where(g => g.name == "shandian(Clone)").Select(g => g.transform.position.ToString()).ToList();
        Assert.Equal(new[] { "(-4.0, 0.0, 0.0)", "(4.0, 0.0, 0.0)", "(0.0, 0.0, -4.0)", "(0.0, 0.0, 4.0)",
            "(2.5, 0.0, -2.5)", "(-2.5, 0.0, 2.5)", "(-2.5, 0.0, -2.5)", "(2.5, 0.0, 2.5)" }, lightning);
    }

    /// <summary>
    /// Each hit is 2 × attack − defence, that is 20000 minus the enemy's Defence. The enemy 3 away
    /// is hit within half a second and the one 8 away never; 5.5 s later the near one takes a
    /// second hit.
    /// </summary>
    [Fact]
    public void EffectsHitEnemiesInTheirRadiusAtOnceAndEveryFiveAndAHalfSeconds()
    {
        Load("Initials");
        EnemyAttribures near = Target("Enemy", 0, 0, 3), far = Target("Enemy", 0, 0, 8);
        Engine.Step();
        int life = near.CurrentLife, hit = 10000 * 2 - near.Defence;
        Player.SendMessage("Jiaocai");
        Engine.Run(0.5f);
        Assert.Equal(life - hit, near.CurrentLife);
        Assert.Equal(far.Life, far.CurrentLife);
        Engine.Run(5.5f);
        Assert.Equal(life - 2 * hit, near.CurrentLife);
    }

    /// <summary>
    /// An enemy 4.4 from the player is expected to take a hit from each of the eight bolts; healing
    /// from 400 adds 5 × defence 90 = 450, giving 850.
    /// </summary>
    [Fact]
    public void LightningCentresOnThePlayerAndHealingAddsFiveTimesDefence()
    {
        Load("Initials");
        EnemyAttribures enemy = Target("Enemy", 0, 0, 4.4f);
        PlayerAttribures player = Player.GetComponent<PlayerAttribures>();
        player.CurrentLife = 400;
        Engine.Step();
        int life = enemy.CurrentLife;
        Player.SendMessage("Shandian");
        Player.SendMessage("Zhiliao");
        Engine.Run(0.2f);
        Assert.Equal(life - 8 * (2 * 10000 - enemy.Defence), enemy.CurrentLife);
        Assert.Equal(400 + 5 * 90, player.CurrentLife);
    }

    /// <summary>
    /// Yaw 90 faces +x, so one second moves the effect 3 units along x.
    /// </summary>
    [Fact]
    public void WindFliesAlongThePlayersFacingAtThreeASecond()
    {
        Load("Initials");
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Player.SendMessage("Feng");
        Vector3 start = Find("feng(Clone)").transform.position;
        Engine.Run(1f);
        Near(start + new Vector3(3, 0, 0), Find("feng(Clone)").transform.position, 0.06f);
    }

    /// <summary>
    /// Life 700 of 1000 fills 0.7, and the floating number shows the 300 lost in red. Setting 1200
    /// caps life at 1000, so the green number shows the 300 actually gained, not 500.
    /// </summary>
    [Fact]
    public void BarsFollowLifeAndChangesShowRedLossesAndCappedGreenGains()
    {
        Load("Initials");
        PlayerAttribures player = Player.GetComponent<PlayerAttribures>();
        player.CurrentLife = 700;
        Engine.Step();
        Assert.Equal(0.7f, Find<Image>("LifeBar").fillAmount, 3);
        Assert.Equal(("300", Color.red), (Number().text, Number().color));
        player.CurrentLife = 1200;
        Engine.Step();
        Assert.Equal(1000, player.CurrentLife);
        Assert.Equal(("300", Color.green), (Number().text, Number().color));
    }

    /// <summary>
    /// 550 EXP against a limit of 500 leaves 50 after the level-up; with the new limit of 1000 the
    /// bar reads 0.05. Life limit, attack, defence and EXP limit double while the energy limit
    /// stays 500, and current life is refilled to the new limit of 2000.
    /// </summary>
    [Fact]
    public void ReachingTheEXPLimitRaisesTheLevelAndGrowsTheStats()
    {
        Load("Initials");
        BasePlayerAttributes.m_nCurrentEXP = 550;
        Engine.Run(0.1f);
        Assert.Equal(2, BasePlayerAttributes.m_nLevel);
        Assert.Equal("2", Find<Text>("LevelText").text);
        Assert.Equal(0.05f, Find<Image>("EXPBar").fillAmount, 3);
        Assert.Equal((2000, 500, 20000, 180, 1000), (BasePlayerAttributes.m_nLifeLimit, BasePlayerAttributes.m_nEnergyLimit,
            BasePlayerAttributes.m_nAttack, BasePlayerAttributes.m_nDefence, BasePlayerAttributes.m_nEXPLimit));
        Assert.Equal(2000, Player.GetComponent<PlayerAttribures>().CurrentLife);
    }

    /// <summary>
    /// After one frame from height 2 the camera is expected at 2 + 6 × 0.9 / 60 = 2.09, 6 units
    /// from the player in the x–z plane and looking straight at it.
    /// </summary>
    [Fact]
    public void CameraTrailsThePlayerAtItsDistanceAndEasesToItsHeight()
    {
        Load("Initials");
        Transform camera = Find("Main Camera").transform;
        Player.transform.position = new Vector3(5, 0, 5);
        camera.position = new Vector3(camera.position.x, 2, camera.position.z);
        Engine.Step();
        Assert.Equal(2 + 6 * 0.9f / 60, camera.position.y, 3);
        Assert.Equal(6f, Flat(camera.position, Player.transform.position), 3);
        Near((Player.transform.position - camera.position).normalized, camera.forward);
    }

    /// <summary>
    /// For a mouse at (100, 50) the texture is expected once, in a 20 by 20 rect at x 100 and y
    /// 550, with the system cursor hidden.
    /// </summary>
    [Fact]
    public void CursorIsHiddenAndItsTextureDrawnAtTheMouse()
    {
        ChangeMouseTexture cursor = Obj("cursor", 0, 0, 0).AddComponent<ChangeMouseTexture>();
        cursor.m_pMouseTexture = new Texture2D(32, 32);
        Engine.SetMouse(100, 50);
        Engine.Step();
        Assert.False(Cursor.visible);
        GUI.Item drawn = Assert.Single(Engine.Gui);
        Assert.Equal((new Rect(100, 550, 20, 20), cursor.m_pMouseTexture), (drawn.rect, drawn.texture));
    }

    /// <summary>
    /// The camera tagged MainCamera gives the hover a main camera; the tagged boxes lie 2 apart
    /// along x from -5 to 5. Hovering each shows the panel with its name and a text, and the six
    /// texts must all differ. Aiming at the untagged box at y 3 hides the panel.
    /// </summary>
    [Fact]
    public void HoveringASkillShowsItsNameAndTextAndAnythingElseHidesThePanel()
    {
        Obj("camera", 0, 0, -10, "MainCamera").AddComponent<Camera>();
        ShowBuileExplain explain = Obj("explain", 0, 0, 0).AddComponent<ShowBuileExplain>();
        explain.m_pExplain = Obj("panel", 0, 0, 0).AddComponent<Image>();
        explain.m_pBuildName = Obj("name", 0, 0, 0).AddComponent<Text>();
        explain.m_pBuildExplain = Obj("text", 0, 0, 0).AddComponent<Text>();
        explain.m_pExplain.gameObject.SetActive(false);
        string[] tags = { "Trample", "Kicking", "Cyclone", "Body", "Treatment", "Lightning" };
        string[] names = { "雷霆践踏", "迅影脚踢", "黑暗旋风", "坚韧", "自然之疗", "闪电神罚" };
        var texts = new HashSet<string>();
        Obj("other", 0, 3, 0).AddComponent<BoxCollider>();
        for (int i = 0; i < 6; i++)
        {
            Obj(tags[i], 2 * i - 5, 0, 0, tags[i]).AddComponent<BoxCollider>();
            Aim(new Vector3(2 * i - 5, 0, 0));
            Engine.Step();
            Assert.True(explain.m_pExplain.gameObject.activeSelf);
            Assert.Equal(names[i], explain.m_pBuildName.text);
            texts.Add(explain.m_pBuildExplain.text);
        }
        Assert.Equal(6, texts.Count);
        Aim(new Vector3(0, 3, 0));
        Engine.Step();
        Assert.False(explain.m_pExplain.gameObject.activeSelf);
    }
}
