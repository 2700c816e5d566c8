using UnityEngine;
using Xunit;

// The enemies and the boss, spawned from the start's prefabs into its Initials scene.
public class EnemyTests : Play
{
    PlayerAttribures Player => Find<PlayerAttribures>("Player");

    [Fact]
    public void MinionSwingHitsPlayerInReach()
    {
        Load("Initials");
        GameObject minion = Spawn("xiaobing", 1.5f, 0, 0);
        Engine.Step();
        int life = Player.CurrentLife, damage = System.Math.Max(1, minion.GetComponent<EnemyAttribures>().Attack - Player.Defence);
        minion.GetComponent<Animator>().Play("Atk1");
        Engine.Run(0.6f);
        Assert.InRange(life - Player.CurrentLife, damage + damage / 2, damage + damage * 12 / 10);
    }
}
