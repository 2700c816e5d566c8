/*
 * Drives game components one at a time through a stepped engine and checks what they visibly
 * change: UI fills, positions, animator parameters, spawned clones and captured console lines.
 * Each fact builds its own objects with Obj, Walker and Floor, sets axes or keys, advances time
 * with Engine.Step or Engine.Run, then asserts. The expected numbers come straight from input
 * times speed, such as a 5-unit walk from a vertical axis of 1 held for one second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The action game's other controls and hooks, each on objects built as a scene would hold them.
public class OtherTests : Play
{
    /// <summary>
    /// A 100 by 100 box one unit thick, centred half a unit down, so its top face lies at y 0 and
    /// bodies that fall or jump land there.
    /// </summary>
    static GameObject Floor()
    {
        GameObject floor = Obj("Floor", 0, -0.5f, 0, "Floor");
        floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        return floor;
    }

    /// <summary>
    /// Gives the body a CharacterController and an Animator; each caller adds the movement
    /// component it exercises.
    /// </summary>
    static GameObject Walker(string name, float x, float y, float z)
    {
        GameObject g = Obj(name, x, y, z);
        g.AddComponent<CharacterController>();
        g.AddComponent<Animator>();
        return g;
    }

    /// <summary>
    /// Worked numbers: life 400 filling half means a full bar at 800, energy 100 at 0.2 means 500,
    /// and EXP 50 at slider 0.5 means a limit of 100. EXP 130 rolls over to 30 with text "1" and
    /// limit still 100; another 100 brings it to 130 again, rolling to 30 with text "2" and limit
    /// 120. A life of -5 is expected to be clamped to 0.
    /// </summary>
    [Fact]
    public void HunterBarsFollowLifeEnergyAndEXPAndEachLevelNeedsMore()
    {
        Image life = Obj("life", 0, 0, 0, "PlayerLife").AddComponent<Image>(), energy = Obj("energy", 0, 0, 0, "PlayerEnergy").AddComponent<Image>();
        HunterAttributes hunter = Obj("hunter", 0, 0, 0).AddComponent<HunterAttributes>();
        hunter.m_pTextLevel = Obj("level", 0, 0, 0).AddComponent<Text>();
        hunter.m_pSliderControl = Obj("exp", 0, 0, 0).AddComponent<Slider>();
        // Runs one frame before the fields are overwritten, so each later step shows only the new
        // values.
        Engine.Step();
        hunter.m_nCurrentLife = 400;
        hunter.m_nCurrentEnergy = 100;
        hunter.m_nCurrentExp = 50;
        Engine.Step();
        Assert.Equal((0.5f, 0.2f, 0.5f), (life.fillAmount, energy.fillAmount, hunter.m_pSliderControl.value));
        hunter.m_nCurrentExp = 130;
        Engine.Step();
        Assert.Equal(("1", 30, 100), (hunter.m_pTextLevel.text, hunter.m_nCurrentExp, hunter.Exp));
        hunter.m_nCurrentExp += 100;
        Engine.Step();
        Assert.Equal(("2", 30, 120), (hunter.m_pTextLevel.text, hunter.m_nCurrentExp, hunter.Exp));
        hunter.m_nCurrentLife = -5;
        Engine.Step();
        Assert.Equal(0, hunter.m_nCurrentLife);
    }

    /// <summary>
    /// Expected: a vertical axis of 1 for one second moves 5 units forward, -1 for one second moves
    /// 3 back (z 5 to 2), and horizontal 1 turns the body to yaw 80, compared to whole degrees.
    /// With Mouse0 held the Atk1 bool is set, and while the animator is in the Atk1 state the
    /// position holds even though the vertical axis is still 1.
    /// </summary>
    [Fact]
    public void HunterMovesOnTheVerticalAxisTurnsOnTheHorizontalAndWaitsOutAnAttack()
    {
        Floor();
        GameObject hunter = Walker("hunter", 0, 0, 0);
        hunter.AddComponent<HunterMove>();
        Animator animator = hunter.GetComponent<Animator>();
        // Puts the animator in the state in which the later asserts expect the body to move.
        animator.Play("Sports");
        Engine.SetAxis("Vertical", 1);
        Engine.Run(1f);
        Near(new Vector3(0, 0, 5), hunter.transform.position, 0.1f);
        Engine.SetAxis("Vertical", -1);
        Engine.Run(1f);
        Near(new Vector3(0, 0, 2), hunter.transform.position, 0.1f);
        Engine.SetAxis("Vertical", 0);
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(1f);
        Assert.Equal(80f, hunter.transform.eulerAngles.y, 0);
        Engine.SetAxis("Horizontal", 0);
        Engine.SetAxis("Vertical", 1);
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Assert.True(animator.GetBool("Atk1"));
        animator.Play("Atk1");
        Vector3 held = hunter.transform.position;
        Engine.Run(0.5f);
        Near(held, hunter.transform.position);
        // Back in "Sports", half a second must carry it more than 2 units, in line with the
        // 5-a-second walk.
        animator.Play("Sports");
        Engine.Run(0.5f);
        Assert.True(Vector3.Distance(held, hunter.transform.position) > 2);
    }

    [Fact]
    public void HunterJumpsOnEveryPressWhileRunningOnly()
    {
        // Each case builds a fresh hunter, holds the vertical axis for its time, presses Space for
        // one frame and checks the height 0.1 s later. A standing hunter must stay below 0.3; a
        // running one must rise above it whether the press lands after 0.5 s or one 60th of a
        // second later, so two neighbouring frames are checked.
        Floor();
        // Standing, then running with the press on one frame and on the frame after it.
        foreach ((float vertical, float seconds, bool jumps) in new[] { (0f, 0.5f, false), (1f, 0.5f, true), (1f, 0.5f + 1 / 60f, true) })
        {
            GameObject hunter = Walker("hunter", 0, 0, 0);
            hunter.AddComponent<HunterMove>();
            hunter.GetComponent<Animator>().Play("Sports");
            Engine.SetAxis("Vertical", vertical);
            Engine.Run(seconds);
            Press(KeyCode.Space);
            Engine.Run(0.1f);
            Assert.Equal(jumps, hunter.transform.position.y > 0.3f);
            // Removes this case's hunter so the next case's body is the only one on the floor.
            UnityEngine.Object.Destroy(hunter);
        }
    }

    /// <summary>
    /// Horizontal 1 for one second turns to yaw 60. Vertical -0.5 for one second then moves 3 × 0.5
    /// = 1.5 units backward along that yaw: x = -1.5·sin 60° ≈ -1.30, z = -1.5·cos 60° = -0.75. The
    /// animator float "fv" is expected to hold the axis value -0.5 itself.
    /// </summary>
    [Fact]
    public void TankControlsTurnSixtyADegreesASecondAndMoveThreeASecond()
    {
        GameObject player = Walker("player", 0, 0, 0);
        player.AddComponent<PlayerMoveControl>();
        Engine.SetAxis("Horizontal", 1);
        Engine.Run(1f);
        Assert.Equal(60f, player.transform.eulerAngles.y, 1);
        Engine.SetAxis("Horizontal", 0);
        Engine.SetAxis("Vertical", -0.5f);
        Engine.Run(1f);
        Near(new Vector3(-1.5f * Mathf.Sin(Mathf.PI / 3), 0, -1.5f * Mathf.Cos(Mathf.PI / 3)), player.transform.position);
        Assert.Equal(-0.5f, player.GetComponent<Animator>().GetFloat("fv"));
    }

    /// <summary>
    /// The enemy starts 2 units up, 5 in front of the player and turned 180° to face it. After one
    /// second it is expected on the floor in state Run, 2 units closer at z 3; three seconds more
    /// bring it into Atk with an "Atk" integer of 1 or 2. Moving the player to z -20 switches it to
    /// Xunluo on the very next frame, with the "Xunluo" bool set.
    /// </summary>
    [Fact]
    public void EnemyMoveFallsRunsAtThePlayerAttacksWithinTwoAndPatrolsBeyondEight()
    {
        Floor();
        GameObject player = Obj("Player", 0, 0, 0, "Player");
        GameObject enemy = Walker("enemy", 0, 2, 5);
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        EnemyMove move = enemy.AddComponent<EnemyMove>();
        Engine.Run(1f);
        Assert.Equal((ENEMY_NSTATE.Run, 0f), (move.m_pEnemyState, enemy.transform.position.y));
        Assert.Equal(3f, enemy.transform.position.z, 1);
        Engine.Run(3f);
        Assert.Equal(ENEMY_NSTATE.Atk, move.m_pEnemyState);
        Assert.InRange(enemy.GetComponent<Animator>().GetInteger("Atk"), 1, 2);
        player.transform.position = new Vector3(0, 0, -20);
        Engine.Step();
        Assert.Equal(ENEMY_NSTATE.Xunluo, move.m_pEnemyState);
        Assert.True(enemy.GetComponent<Animator>().GetBool("Xunluo"));
    }

    /// <summary>
    /// The agent starts 7 units from the player and after 1.2 s is expected halfway, at z 3.5.
    /// Moving the player to (3, 0, 3.5) changes its goal, and two seconds are enough to arrive
    /// within 0.01.
    /// </summary>
    [Fact]
    public void EnemyMovementWalksItsAgentToThePlayer()
    {
        GameObject player = Obj("Player", 0, 0, 0, "Player");
        GameObject enemy = Obj("enemy", 0, 0, 7);
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<EnemyMovement>();
        Engine.Run(1.2f);
        Near(new Vector3(0, 0, 3.5f), enemy.transform.position, 0.1f);
        player.transform.position = new Vector3(3, 0, 3.5f);
        Engine.Run(2f);
        Near(player.transform.position, enemy.transform.position);
    }

    /// <summary>
    /// Engine.Register makes the object loadable under "Prefabs/zombie", and its copies carry the
    /// "(Clone)" suffix. With spawnTime 1, 2.1 s yields two spawns, each at one of the two points,
    /// compared as formatted positions. Once the player's life is 0, two more seconds add none, so
    /// the count stays 2.
    /// </summary>
    [Fact]
    public void EnemyManagerSpawnsEverySpawnTimeWhileThePlayerLives()
    {
        Load("Initials");
        Engine.Register("Prefabs/zombie", Obj("zombie", 0, 0, 0));
        EnemyManager manager = Obj("manager", 0, 0, 0).AddComponent<EnemyManager>();
        manager.playerHealth = Find<PlayerAttribures>("Player");
        manager.enemy = Resources.Load<GameObject>("Prefabs/zombie");
        manager.spawnTime = 1f;
        manager.spawnPoints = new[] { Obj("a", 5, 0, 5).transform, Obj("b", -5, 0, 5).transform };
        Engine.Run(2.1f);
        var spawned = Engine.Scene.Where(g => g.name == "zombie(Clone)").ToList();
        Assert.Equal(2, spawned.Count);
        Assert.All(spawned, z => Assert.Contains(z.transform.position.ToString(), new[] { "(5.0, 0.0, 5.0)", "(-5.0, 0.0, 5.0)" }));
        manager.playerHealth.CurrentLife = 0;
        Engine.Run(2f);
        Assert.Equal(2, Count("zombie(Clone)"));
    }

    /// <summary>
    /// Over 0.2 s with the player alive the "GameOver" bool stays false; one frame after
    /// CurrentLife reaches 0 it is set.
    /// </summary>
    [Fact]
    public void GameOverIsTriggeredOnceThePlayersLifeIsGone()
    {
        Load("Initials");
        GameObject hud = Obj("hud", 0, 0, 0);
        hud.AddComponent<Animator>();
        hud.AddComponent<GameOverManager>().playerHealth = Find<PlayerAttribures>("Player");
        Engine.Run(0.2f);
        Assert.False(hud.GetComponent<Animator>().GetBool("GameOver"));
        Find<PlayerAttribures>("Player").CurrentLife = 0;
        Engine.Step();
        Assert.True(hud.GetComponent<Animator>().GetBool("GameOver"));
    }

    /// <summary>
    /// Three enemies lie on the gun's line at z 3, 6 and 9, and only the two farther ones are on
    /// the Shootable layer. The ray is expected to pass the unshootable blocker and stop at the
    /// target's near face: a unit box centred at z 6 has that face at 5.5, where the line ends. The
    /// enemy behind takes nothing.
    /// </summary>
    [Fact]
    public void ShotsEveryIntervalHitTheFirstShootableEnemyAlongTheGun()
    {
        GameObject gun = Obj("gun", 0, 1, 0);
        gun.AddComponent<ParticleSystem>();
        LineRenderer line = gun.AddComponent<LineRenderer>();
        gun.AddComponent<AudioSource>();
        Light flash = gun.AddComponent<Light>();
        gun.AddComponent<PlayerShooting>();
        EnemyAttribures blocker = Target("Enemy", 0, 1, 3), target = Target("Enemy", 0, 1, 6), behind = Target("Enemy", 0, 1, 9);
        target.gameObject.layer = behind.gameObject.layer = LayerMask.NameToLayer("Shootable");
        Engine.Step();
        int life = target.CurrentLife;
        Engine.SetKey(KeyCode.Mouse0, true);
        // Steps at most 60 frames and stops on the first frame the target loses life, so the
        // asserts below see the frame of the first shot.
        for (int i = 0; i < 60 && target.CurrentLife == life; i++) Engine.Step();
        Assert.True(line.enabled && flash.enabled);
        Near(new Vector3(0, 1, 5.5f), line.GetPosition(1));
        // 0.05 s later both the line and the light are expected off again.
        Engine.Run(0.05f);
        Assert.False(line.enabled || flash.enabled);
        // The hold from the first hit to release, plus half a second after, is expected to land
        // exactly seven hits of 20 each.
        Engine.Run(0.95f);
        Engine.SetKey(KeyCode.Mouse0, false);
        Engine.Run(0.5f);
        Assert.Equal(life - 7 * 20, target.CurrentLife);
        Assert.Equal((blocker.Life, behind.Life), (blocker.CurrentLife, behind.CurrentLife));
    }

    /// <summary>
    /// score is static and preset to 5, so "Score: 0" after the first frame shows the component
    /// resets it when it starts; later changes to the static appear on the next frame.
    /// </summary>
    [Fact]
    public void ScoreTextShowsTheScoreFromAFreshStart()
    {
        ScoreManager.score = 5;
        Text text = Obj("score", 0, 0, 0).AddComponent<Text>();
        text.gameObject.AddComponent<ScoreManager>();
        Engine.Step();
        Assert.Equal("Score: 0", text.text);
        ScoreManager.score = 12;
        Engine.Step();
        Assert.Equal("Score: 12", text.text);
    }

    [Fact]
    public void PointsInsideTheWedgesTriangleAreTold()
    {
        // Yaw 90 faces +x: a point 10 ahead is inside, one 10 to the side is not, and one 18 ahead
        // lies beyond the triangle's reach.
        TestDIs eye = Obj("eye", 0, 0, 0).AddComponent<TestDIs>();
        eye.transform.rotation = Quaternion.Euler(0, 90, 0);
        Engine.Step();
        Assert.True(eye.isINTriangle(new Vector3(10, 0, 0), Vector3.zero));
        Assert.False(eye.isINTriangle(new Vector3(0, 0, 10), Vector3.zero));
        Assert.False(eye.isINTriangle(new Vector3(18, 0, 0), Vector3.zero));
    }

    /// <summary>
    /// K pressed for one frame starts the walk toward the target 9 units ahead; after 1.25 s z is
    /// expected between 3.5 and 4. Holding R for one frame puts the agent back within 0.1 of its
    /// start (1, 0, 0).
    /// </summary>
    [Fact]
    public void KSendsTheAgentToItsTargetAndRPutsItBack()
    {
        GameObject walker = Obj("walker", 1, 0, 0);
        walker.AddComponent<NavMeshAgent>();
        TestNavigation navigation = walker.AddComponent<TestNavigation>();
        navigation.m_pTarget = Obj("target", 1, 0, 9).transform;
        Engine.Step();
        Press(KeyCode.K);
        Engine.Run(1.25f);
        Assert.InRange(walker.transform.position.z, 3.5f, 4f);
        Engine.SetKey(KeyCode.R, true);
        Engine.Step();
        Assert.True(Vector3.Distance(new Vector3(1, 0, 0), walker.transform.position) < 0.1f);
    }

    /// <summary>
    /// Only lines with the prefix are kept. Of the three show calls, "Top" and the empty string
    /// each print a line, the empty string falling to the bottom, while "Side" prints none; hiding
    /// prints one line and the interstitial two, loaded then shown.
    /// </summary>
    [Fact]
    public void AdsShowTheBannerWhereAskedAndTheInterstitialOnceLoaded()
    {
        admobdemo ads = Obj("ads", 0, 0, 0).AddComponent<admobdemo>();
        ads.XShowBannerOnStart = true;
        // With the start flag set, the first frame alone is expected to show the banner at the
        // bottom.
        Assert.Contains("admob: banner shown at the bottom", Output(Engine.Step));
        string calls = Output(() =>
        {
            ads.XShowBanner("Top");
            ads.XShowBanner("");
            ads.XShowBanner("Side");
            ads.XHideBanner();
            ads.XShowInterstitial();
        });
        Assert.Equal(new[] { "admob: banner shown at the top", "admob: banner shown at the bottom", "admob: banner removed",
            "admob: interstitial loaded", "admob: interstitial shown" }, calls.Split('\n').Where(l => l.StartsWith("admob:")));
    }

    /// <summary>
    /// Loads Menu and calls the object's "XBTest" method by message; the greeting must reach the
    /// console.
    /// </summary>
    [Fact]
    public void XBTestLogsThatItIsAlive()
    {
        Load("Menu");
        Assert.Contains("I'm alive!", Output(() => Find("xbtest").SendMessage("XBTest")));
    }
}
