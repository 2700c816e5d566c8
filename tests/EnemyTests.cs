using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EnemyTests
{
    public EnemyTests() => Engine.Reset();

    [Fact]
    public void MinionSwingHitsPlayerInReach()
    {
        BasePlayerAttributes.m_nLevel = 1;
        BasePlayerAttributes.m_nLifeLimit = 1000;
        BasePlayerAttributes.m_nDefence = 90;
        var harm = new GameObject("Harm");
        new GameObject("Text").AddComponent<TextMesh>().transform.SetParent(harm.transform);
        Engine.Register("Prefabs/Harm", harm);
        var player = new GameObject("Player") { tag = "Player" }.AddComponent<PlayerAttribures>();
        player.m_pHarmpos = player.transform;
        var enemy = new GameObject("xiaobing");
        enemy.transform.position = new Vector3(1.5f, 0, 0);
        enemy.AddComponent<CharacterController>();
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<NavMeshObstacle>();
        var animator = enemy.AddComponent<Animator>();
        enemy.AddComponent<EnemyAttribures>().m_pHarmpos = enemy.transform;
        enemy.AddComponent<EnemyControl>();
        enemy.AddComponent<EnemyAtkCont>();
        Engine.Step();
        int life = player.CurrentLife, damage = System.Math.Max(1, enemy.GetComponent<EnemyAttribures>().Attack - player.Defence);
        animator.Play("Atk1");
        Engine.Run(0.6f);
        Assert.InRange(life - player.CurrentLife, damage + damage / 2, damage + damage * 12 / 10);
    }
}
