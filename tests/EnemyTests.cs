/*
 * Checks the enemies' stats, states, attacks, drops and life displays, and the boss's skills. Each
 * test spawns prefabs or bare targets, steps the engine, and inspects states, Animator parameters,
 * the player's life and clones found by name. The player stands at the origin, so the tests
 * measure distances and facings from there. Attacks samples the Atk integer frame by frame, and
 * AttacksTwiceFacingThePlayer builds on it. Static game state such as the level and scenario
 * progress is set directly on its fields, and the boss's animation events are fired with
 * SendMessage.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The enemies and the boss, spawned from the start's prefabs into its Initials scene, with the
// Animator played into the states that its controller would enter.
public class EnemyTests : Play
{
    PlayerAttribures Player => Find<PlayerAttribures>("Player");

    static GameObject Boss(float z) => Spawn("BossSkeleton/SkeletonBoss", 0, 0, z);

    // Each Atk value the animator was given, as it was given.
    static List<int> Attacks(Animator animator, float seconds)
    {
        var given = new List<int>();
        // Runs seconds × 60 frames, one Step each at the default 1/60 s; 45 s gives 2,700 frames.
        // Atk is recorded only when it changes from 0 to non-zero, so an attack held over many
        // frames counts once.
        for (int i = (int)(seconds * 60), last = 0; i > 0; i--)
        {
            Engine.Step();
            if (animator.GetInteger("Atk") != 0 && last == 0) given.Add(animator.GetInteger("Atk"));
            last = animator.GetInteger("Atk");
        }
        return given;
    }

    // Two attacks, each 1 or 2, in that time, facing the player at the origin.
    static void AttacksTwiceFacingThePlayer(GameObject enemy, float seconds)
    {
        List<int> attacks = Attacks(enemy.GetComponent<Animator>(), seconds);
        Assert.Equal(2, attacks.Count);
        Assert.All(attacks, a => Assert.InRange(a, 1, 2));
        Near((Vector3.zero - enemy.transform.position).normalized, enemy.transform.forward, 0.02f);
    }

    [Fact]
    public void StatsFollowTheTypeAtStart()
    {
        // The level is set before the first Step, when the targets start and take their stats from
        // level and type.
        BasePlayerAttributes.m_nLevel = 2;
        EnemyAttribures minion = Target("Enemy", 0, 0, 0), elite = Target("Jinying", 5, 0, 0, ENEMY_TYPE.jinying),
            boss = Target("Boss", 10, 0, 0, ENEMY_TYPE.Boss);
        Engine.Step();
        Assert.Equal((1010000, 1010000, 200, 160), (minion.Life, minion.CurrentLife, minion.Attack, minion.Defence));
        Assert.Equal((510000, 200, 240), (elite.Life, elite.Attack, elite.Defence));
        Assert.Equal((2010000, 600, 800), (boss.Life, boss.Attack, boss.Defence));
    }

    [Fact]
    public void LifeChangesShowNumbersAndStayWithinTheLimit()
    {
        EnemyAttribures enemy = Target("Enemy", 0, 0, 0);
        Engine.Step();
        // Losing 100 must show a yellow 100 and set isDiaoxue.
        enemy.CurrentLife -= 100;
        Engine.Step();
        Assert.True(enemy.isDiaoxue);
        Assert.Equal(("100", Color.yellow), (Number().text, Number().color));
        // isDiaoxue is cleared here, and the heals below must not set it again.
        enemy.isDiaoxue = false;
        enemy.CurrentLife += 50;
        Engine.Step();
        Assert.Equal(("50", Color.blue), (Number().text, Number().color));
        Press(KeyCode.I);
        Assert.Equal(("20", Color.blue), (Number().text, Number().color));
        Assert.Equal(enemy.Life - 30, enemy.CurrentLife);
        Assert.False(enemy.isDiaoxue);
        // A heal past the limit stops at Life.
        enemy.CurrentLife += 1000;
        Engine.Step();
        Assert.Equal(enemy.Life, enemy.CurrentLife);
        Assert.Equal(3, Count("Harm(Clone)"));
    }

    [Fact]
    public void MinionChasesWithinEightAndAttacksWithinTwo()
    {
        Load("Initials");
        // Spawned 7 from the player: within the chase range of 8 but outside the attack range of
        // 2.
        GameObject minion = Spawn("xiaobing", 0, 0, 7);
        EnemyControl control = minion.GetComponent<EnemyControl>();
        Animator animator = minion.GetComponent<Animator>();
        Engine.Step();
        Assert.Equal(ENEMY_NEWSTATE.Pause, control.EnemyState);
        // While the minion chases, the NavMeshAgent is on and the NavMeshObstacle off; when it
        // attacks, the two swap.
        Assert.True(minion.GetComponent<NavMeshAgent>().enabled && !minion.GetComponent<NavMeshObstacle>().enabled && animator.GetBool("Run"));
        Engine.Run(2f);
        Assert.Equal(ENEMY_NEWSTATE.Atk, control.EnemyState);
        Assert.True(!minion.GetComponent<NavMeshAgent>().enabled && minion.GetComponent<NavMeshObstacle>().enabled && !animator.GetBool("Run"));
        AttacksTwiceFacingThePlayer(minion, 4.1f);
    }

    [Fact]
    public void MinionPatrolsNearItsSpawnAndGoesBackBeyondFifteen()
    {
        Load("Initials");
        // Spawned 3 above the ground and 12 from the player, beyond chase range, so it patrols.
        // After 5 s it must stand at y 0, within 7 of (0, 12) on x and z.
        GameObject minion = Spawn("xiaobing", 0, 3, 12);
        EnemyControl control = minion.GetComponent<EnemyControl>();
        Engine.Run(5f);
        Assert.Equal(ENEMY_NEWSTATE.Xunluo, control.EnemyState);
        Assert.True(minion.GetComponent<Animator>().GetBool("Xunluo"));
        Assert.Equal(0f, minion.transform.position.y, 3);
        Assert.InRange(minion.transform.position.x, -7f, 7f);
        Assert.InRange(minion.transform.position.z, 5f, 19f);
        Transform player = Find("Player").transform;
        // Setting the player 5 in front for 0.1 s starts a chase. Moving the player to z = −40
        // then draws the minion more than 15 from its spawn point, which sends it back; 6 s later
        // it patrols within 5 of (0, 0, 12) again.
        player.position = minion.transform.position + new Vector3(0, 0, -5);
        Engine.Run(0.1f);
        player.position = new Vector3(0, 0, -40);
        Engine.Run(6f);
        Assert.Equal(ENEMY_NEWSTATE.Goback, control.EnemyState);
        Engine.Run(6f);
        Assert.Equal(ENEMY_NEWSTATE.Xunluo, control.EnemyState);
        Assert.True(Flat(new Vector3(0, 0, 12), minion.transform.position) < 5f);
    }

    [Fact]
    public void MinionDiesAtZeroLifeAndIsRemovedTwoSecondsAfterItsDeathAnimation()
    {
        Load("Initials");
        GameObject minion = Spawn("xiaobing", 0, 0, 12);
        Engine.Step();
        // Life 0 turns into Death in the next Step, which also disables the controller, the agent
        // and the obstacle.
        minion.GetComponent<EnemyAttribures>().CurrentLife = 0;
        Engine.Step();
        Assert.Equal(ENEMY_NEWSTATE.Death, minion.GetComponent<EnemyControl>().EnemyState);
        Assert.True(minion.GetComponent<Animator>().GetBool("Death"));
        Assert.False(minion.GetComponent<CharacterController>().enabled || minion.GetComponent<NavMeshAgent>().enabled || minion.GetComponent<NavMeshObstacle>().enabled);
        // The removal is timed from the death animation, so the animation is played here. The
        // object must still exist at 2.9 s and be gone by 3.1 s.
        minion.GetComponent<Animator>().Play("Death");
        Engine.Run(2.9f);
        Assert.True(minion != null);
        Engine.Run(0.2f);
        Assert.True(minion == null);
    }

    [Fact]
    public void MinionSwingHitsPlayerInReach()
    {
        Load("Initials");
        GameObject minion = Spawn("xiaobing", 1.5f, 0, 0);
        Engine.Step();
        // Damage is Attack − Defence, at least 1. The life lost in the swing must lie between 1.5
        // and 2.2 times that, in whole numbers: a damage of 100 allows 150 to 220.
        int life = Player.CurrentLife, damage = System.Math.Max(1, minion.GetComponent<EnemyAttribures>().Attack - Player.Defence);
        minion.GetComponent<Animator>().Play("Atk1");
        Engine.Run(0.6f);
        Assert.InRange(life - Player.CurrentLife, damage + damage / 2, damage + damage * 12 / 10);
    }

    [Fact]
    public void SwingsHitOnceEachAndOnlyWithinTheReachOfTheType()
    {
        Load("Initials");
        GameObject minion = Spawn("xiaobing", 2.5f, 0, 0), boss = Boss(-2.5f);
        // EnemyControl is disabled so the minion neither moves nor turns, which keeps it 2.5 away,
        // outside its reach.
        minion.GetComponent<EnemyControl>().enabled = false;
        Engine.Step();
        int life = Player.CurrentLife;
        minion.GetComponent<Animator>().Play("Atk2");
        Engine.Run(1f);
        Assert.Equal(life, Player.CurrentLife);
        boss.GetComponent<Animator>().Play("Atk1");
        Engine.Run(2f);
        int hit = life - Player.CurrentLife;
        // 315 and 462 are 1.5 and 2.2 times 210, the same band as in the minion test, so 2.5 is
        // within the boss's reach.
        Assert.InRange(hit, 315, 462);
        // One frame of Idle ends the first swing, so the next Atk1 is a new swing that may hit
        // again. Run(2f) above already showed that one swing hits only once.
        boss.GetComponent<Animator>().Play("Idle");
        Engine.Step();
        boss.GetComponent<Animator>().Play("Atk1");
        Engine.Run(0.6f);
        Assert.InRange(life - hit - Player.CurrentLife, 315, 462);
    }

    [Fact]
    public void DeadEnemiesLeaveOneEnergyBallAndAMinionItsRewardOnce()
    {
        Load("Initials");
        GameObject minion = Spawn("xiaobing", 0, 0, 12), boss = Boss(-20);
        Engine.Step();
        minion.GetComponent<EnemyAttribures>().CurrentLife = 0;
        // Within 1 s there is exactly one ball. By 9 s the reward has been given only once: 100
        // experience and 4 progress.
        Engine.Run(1f);
        Assert.Equal(1, Count("EnegyEffect(Clone)"));
        Engine.Run(8f);
        Assert.Equal((100, 4f), (BasePlayerAttributes.m_nCurrentEXP, ScenarioProgress.m_fCurrentProgress));
        boss.GetComponent<EnemyAttribures>().CurrentLife = 0;
        // The boss leaves its ball where it fell, at z = −20.
        Engine.Run(0.1f);
        Assert.Contains(Engine.Scene, g => g.name == "EnegyEffect(Clone)" && g.transform.position.z == -20);
    }

    [Fact]
    public void EnergyBallWaitsFourSecondsThenFliesAboveThePlayerAndGoes()
    {
        Load("Initials");
        GameObject ball = Spawn("EnegyEffect", 5, 0, 5);
        // At 3.95 s the ball still sits where it was spawned. About 0.1 s later it has moved
        // toward (0, 1, 0) above the player, and by 4.55 s it is gone.
        Engine.Run(3.95f);
        Near(new Vector3(5, 0, 5), ball.transform.position);
        Engine.Run(0.1f);
        Assert.InRange(Vector3.Distance(new Vector3(0, 1, 0), ball.transform.position), 0.5f, 6.5f);
        Engine.Run(0.5f);
        Assert.True(ball == null);
    }

    [Fact]
    public void AHitEnemyShowsItsTypesBarAndHidesTheOthers()
    {
        Load("Initials");
        StaticEnemyLife bars = Find<StaticEnemyLife>("LifeData");
        EnemyAttribures minion = Spawn("xiaobing", 0, 0, 12).GetComponent<EnemyAttribures>(), boss = Boss(20).GetComponent<EnemyAttribures>();
        Engine.Step();
        // After losing a quarter of its life, the minion's bar is the only one shown, with the
        // type's name in child 1 and a fill of 0.75 in child 0.
        minion.CurrentLife -= minion.Life / 4;
        Engine.Step();
        Assert.Equal((true, false, false), (bars.m_pXiaoguai.gameObject.activeSelf, bars.m_pJinying.gameObject.activeSelf, bars.m_pBoss.gameObject.activeSelf));
        Assert.Equal(("骷髅兵", 0.75f), (bars.m_pXiaoguai.transform.GetChild(1).GetComponent<Text>().text, bars.m_pXiaoguai.transform.GetChild(0).GetComponent<Image>().fillAmount));
        // Hitting the boss swaps to the boss bar at 0.5; the minion's death then hides both bars.
        boss.CurrentLife -= boss.Life / 2;
        Engine.Step();
        Assert.Equal((false, true), (bars.m_pXiaoguai.gameObject.activeSelf, bars.m_pBoss.gameObject.activeSelf));
        Assert.Equal(("骷髅首领", 0.5f), (bars.m_pBoss.transform.GetChild(1).GetComponent<Text>().text, bars.m_pBoss.transform.GetChild(0).GetComponent<Image>().fillAmount));
        minion.CurrentLife = 0;
        Engine.Step();
        Assert.Equal((false, false), (bars.m_pXiaoguai.gameObject.activeSelf, bars.m_pBoss.gameObject.activeSelf));
    }

    [Fact]
    public void LifeBarIsDrawnOverTheEnemyInProportionWithItsTypesName()
    {
        Load("Initials");
        GameObject minion = Spawn("xiaobing", 0, 0, 12), elite = Spawn("xiaobing", 6, 0, 12);
        // The second minion is switched to the jinying type before its first Step, so it draws
        // with that type's name.
        elite.GetComponent<EnemyAttribures>().m_pEnemyType = ENEMY_TYPE.jinying;
        Boss(20);
        Engine.Step();
        minion.GetComponent<EnemyAttribures>().CurrentLife = minion.GetComponent<EnemyAttribures>().Life * 3 / 4;
        Engine.Step();
        GUI.Item[] drawn = Engine.Gui.ToArray();
        Assert.Equal(new[] { "Enemy", "骷髅将军", "骷髅首领" }, drawn.Where(i => i.kind == "Label").Select(i => i.text));
        // Each enemy draws a 100-pixel background and a fill as wide as its share of life, so the
        // minion at 3/4 life gives 75.
        Assert.Equal(new[] { 100f, 75f, 100f, 100f, 100f, 100f }, drawn.Where(i => i.kind == "Texture").Select(i => i.rect.width));
        // Bars sit 2 units above the enemy. Their x is the screen x minus half the bar width, 50.
        // Their y flips the upward screen y into GUI y counted from the top, minus 10: a head at
        // screen y 350 gives 600 − 350 − 10 = 240.
        Assert.Equal(Camera.main.WorldToScreenPoint(minion.transform.position + new Vector3(0, 2, 0)).x - 50, drawn[1].rect.x, 2);
        Assert.Equal(Screen.height - Camera.main.WorldToScreenPoint(elite.transform.position + new Vector3(0, 2, 0)).y - 10, drawn[3].rect.y, 2);
        Assert.Equal(Color.yellow, drawn[2].color);
    }

    [Fact]
    public void TitleFacesTheCameraInWhileOnPatrolAndRedOtherwise()
    {
        Load("Initials");
        GameObject minion = Spawn("xiaobing", 0, 0, 12);
        // Child 1 of the minion is its title, and the title's first child holds the TextMesh.
        Transform title = minion.transform.GetChild(1);
        TextMesh text = title.GetChild(0).GetComponent<TextMesh>();
        // At 12 away the minion patrols, and its title is white and faces the camera. Moved to 5
        // away, within chase range, the title turns red in the next frame.
        Engine.Run(0.5f);
        Assert.Equal(Color.white, text.color);
        Near((Camera.main.transform.position - title.position).normalized, title.forward);
        minion.transform.position = new Vector3(0, 0, 5);
        Engine.Step();
        Assert.Equal(Color.red, text.color);
    }

    [Fact]
    public void SpawnerMakesSevenMinionsNearItselfOnceThePlayerIsWithinTwenty()
    {
        Load("Initials");
        // At z = 21 the spawner is more than 20 from the player and makes nothing. Moved to z =
        // 19, it spawns all seven in one Step within 5 of itself on x and z, then destroys itself.
        GameObject spawner = Obj("spawner", 0, 0, 21);
        spawner.AddComponent<RefreshEnemy>();
        Engine.Run(0.5f);
        Assert.Equal(0, Count("xiaobing(Clone)"));
        spawner.transform.position = new Vector3(0, 0, 19);
        Engine.Step();
        var minions = Engine.Scene.Where(g => g.name == "xiaobing(Clone)").ToList();
        Assert.Equal(7, minions.Count);
        Assert.All(minions, m => Assert.True(Mathf.Abs(m.transform.position.x) <= 5 && Mathf.Abs(m.transform.position.z - 19) <= 5));
        Assert.True(spawner == null);
    }

    [Fact]
    public void FullProgressShowsTheBossObjectiveAndSpawnsOneBossNearThePlayer()
    {
        Load("Cemetery");
        ScenarioProgress.m_fCurrentProgress = 50;
        Engine.Step();
        // A progress of 50 fills the Cemetery scene's progress bar to 0.5.
        Assert.Equal(0.5f, Find<Image>("ProgressBar").fillAmount, 3);
        ScenarioProgress.m_fCurrentProgress = 100;
        Engine.Step();
        Assert.Equal("消灭骷髅首领", Find<Text>("Objective").text);
        Assert.Null(Find("ProgressBar"));
        // The boss may land up to 5 off on each axis, so its flat distance is at most 5√2 ≈ 7.07,
        // rounded up here to 5 × 1.415.
        Assert.True(Flat(Vector3.zero, Find("SkeletonBoss(Clone)").transform.position) <= 5 * 1.415f);
        // Half a second later there is still only one boss, so full progress spawns it once.
        Engine.Run(0.5f);
        Assert.Equal(1, Count("SkeletonBoss(Clone)"));
    }

    [Fact]
    public void BossStateFollowsDistanceAndLife()
    {
        Load("Initials");
        GameObject boss = Boss(20);
        // The boundaries are inclusive: at 15 the boss still chases (Pause) and at 3 it attacks.
        // At 15.01 it goes back to Idle, and at 3.01 it stays in Pause.
        var expected = new[] { (20f, BOSS_STATE.Idle), (15f, BOSS_STATE.Pause), (3.01f, BOSS_STATE.Pause), (3f, BOSS_STATE.Atk), (15.01f, BOSS_STATE.Idle) };
        foreach ((float z, BOSS_STATE state) in expected)
        {
            boss.transform.position = new Vector3(0, 0, z);
            Engine.Step();
            Assert.Equal(state, boss.GetComponent<BossSetState>().BossState);
        }
        boss.GetComponent<EnemyAttribures>().CurrentLife = 0;
        Engine.Step();
        Assert.Equal(BOSS_STATE.Death, boss.GetComponent<BossSetState>().BossState);
    }

    [Fact]
    public void BossChasesInPauseAndAttacksEveryThreeSecondsInAtk()
    {
        Load("Initials");
        GameObject chaser = Boss(10), boss = Spawn("BossSkeleton/SkeletonBoss", 2, 0, 0);
        Animator animator = boss.GetComponent<Animator>();
        Engine.Run(1.2f);
        // The chaser starts 10 away and must close to under 7 within 1.2 s while running. The
        // second boss, 2 away, is already in Atk and not running.
        Assert.True(chaser.transform.position.z < 7 && chaser.GetComponent<Animator>().GetBool("Run"));
        Assert.Equal(BOSS_STATE.Atk, boss.GetComponent<BossSetState>().BossState);
        Assert.False(animator.GetBool("Run"));
        // 6.1 s must hold exactly two attacks, one every three seconds.
        AttacksTwiceFacingThePlayer(boss, 6.1f);
    }

    [Fact]
    public void BossAttacksGrowInVarietyAsItsLifeFalls()
    {
        Load("Initials");
        GameObject boss = Boss(2);
        EnemyAttribures stats = boss.GetComponent<EnemyAttribures>();
        Engine.Step();
        foreach ((int percent, int most) in new[] { (80, 2), (60, 3), (30, 4) })
        {
            // Life / 100 × percent is worked in whole numbers. At 80 % the attacks must span 1 to
            // 2, at 60 % reach 3, and at 30 % reach 4, all within 2,700 frames.
            stats.CurrentLife = stats.Life / 100 * percent;
            List<int> attacks = Attacks(boss.GetComponent<Animator>(), 45f);
            Assert.Equal((1, most), (attacks.Min(), attacks.Max()));
        }
    }

    [Fact]
    public void AtHalfLifeTheBossMarksThePlayerEverySixSecondsAndSummonsThereTwoSecondsLater()
    {
        Load("Initials");
        EnemyAttribures stats = Boss(20).GetComponent<EnemyAttribures>();
        Engine.Step();
        stats.CurrentLife = stats.Life / 10 * 6;
        // At 60 % no mark appears in 7 s. At 50 % the first mark lands on the player, raised to y
        // 0.5, within 6.1 s, and the summon follows 2 s later at the player's feet.
        Engine.Run(7f);
        Assert.Equal(0, Count("FanweiTishi(Clone)"));
        stats.CurrentLife = stats.Life / 2;
        Engine.Run(6.1f);
        Near(new Vector3(0, 0.5f, 0), Find("FanweiTishi(Clone)").transform.position);
        Assert.Equal(0, Count("BossAtk4(Clone)"));
        Engine.Run(2f);
        Near(Vector3.zero, Find("BossAtk4(Clone)").transform.position);
        // A second after the summon, the mark is gone.
        Engine.Run(1f);
        Assert.Equal(0, Count("FanweiTishi(Clone)"));
    }

    [Fact]
    public void DeadBossFinishesTheScenarioAndIsRemovedAfterThreeSeconds()
    {
        // Progress is full before the scene loads, so the boss's death finishes the scenario:
        // m_isFinish turns true and the progress returns to 0.
        ScenarioProgress.m_fCurrentProgress = 100;
        Load("Initials");
        GameObject boss = Boss(20);
        Engine.Step();
        boss.GetComponent<EnemyAttribures>().CurrentLife = 0;
        // Removal waits about 3 s: the boss exists at 2.9 s and is gone by 3.1 s.
        Engine.Run(2.9f);
        Assert.Equal((true, 0f), (ScenarioProgress.m_isFinish, ScenarioProgress.m_fCurrentProgress));
        Assert.True(boss != null);
        Engine.Run(0.2f);
        Assert.True(boss == null);
    }

    [Fact]
    public void BossEventsMarkThePlayerThenDropTheHammerThereAndLoosenTheWind()
    {
        Load("Initials");
        GameObject boss = Boss(20);
        Engine.Step();
        // SendMessage calls the boss's animation-event methods by name, one right after another
        // with no Step in between.
        boss.SendMessage("BuileTishi");
        Near(new Vector3(0, 0.2f, 0), Find("MediumFanwei(Clone)").transform.position);
        // Moving the player before SkeletonChui shows that the hammer falls on the mark, not on
        // the player's new place.
        Find("Player").transform.position = new Vector3(3, 0, 0);
        boss.SendMessage("SkeletonChui");
        boss.SendMessage("SkeletonFeng");
        Near(new Vector3(0, 0.2f, 0), Find("SkeletonBigAtk1(Clone)").transform.position);
        Near(new Vector3(0, 0, 20), Find("feng(Clone)").transform.position);
        Engine.Run(1.6f);
        Assert.Equal(0, Count("MediumFanwei(Clone)"));
        // The wind starts at the boss and moves 3 units a second along its own forward, so after
        // 1.6 s it is 3 × 1.6 = 4.8 away, checked to one decimal.
        Assert.Equal(3 * 1.6f, Vector3.Distance(new Vector3(0, 0, 20), Find("feng(Clone)").transform.position), 1);
        Near(Find("feng(Clone)").transform.forward, (Find("feng(Clone)").transform.position - new Vector3(0, 0, 20)).normalized);
    }

    [Fact]
    public void SummonsHurtAPlayerInTheirRadiusEveryTwoSeconds()
    {
        Load("Initials");
        Boss(20);
        Engine.Step();
        foreach ((string name, float reach, int harm) in new[] { ("BossAtk4", 1f, 150), ("feng", 2f, 300), ("SkeletonBigAtk1", 3f, 600) })
        {
            // Each summon is spawned twice, at reach + 0.6 on z and at reach + 0.4 on x, and only
            // the nearer copy may hurt. One Step therefore costs harm − 90 once, for example 150 −
            // 90 = 60 for BossAtk4.
            GameObject outside = Spawn("BossSkeleton/" + name, 0, 0, reach + 0.6f), inside = Spawn("BossSkeleton/" + name, reach + 0.4f, 0, 0);
            int life = Player.CurrentLife;
            Engine.Step();
            Assert.Equal(life - (harm - 90), Player.CurrentLife);
            // Both copies are destroyed so that the next summon's hit is measured alone.
            Object.Destroy(inside);
            Object.Destroy(outside);
        }
        // After its first hit, a BossAtk4 at 1.4 must hurt nothing more for 1.9 s and hurt 60
        // again by 2.1 s.
        Spawn("BossSkeleton/BossAtk4", 1.4f, 0, 0);
        Engine.Step();
        int before = Player.CurrentLife;
        Engine.Run(1.9f);
        Assert.Equal(before, Player.CurrentLife);
        Engine.Run(0.2f);
        Assert.Equal(before - 60, Player.CurrentLife);
    }

    [Fact]
    public void BossSkillZeroesEveryEnemysLifeOneAFrame()
    {
        EnemyAttribures[] enemies = { Target("Enemy", 0, 0, 0), Target("Enemy", 2, 0, 0), Target("Enemy", 4, 0, 0) };
        Engine.Step();
        // Added after the targets have started. Each Step after this zeroes one more life, so all
        // three are at 0 after three Steps.
        Obj("skill", 0, 0, 0).AddComponent<BossTeji>();
        for (int zeroed = 1; zeroed <= 3; zeroed++)
        {
            Engine.Step();
            Assert.Equal(zeroed, enemies.Count(e => e.CurrentLife == 0));
        }
    }
}
