/*
 * Base of every fact class: its constructor runs before each fact, rebuilds the engine with the
 * game's prefabs and scene builder, and puts the game's static fields back to their opening
 * values, since statics outlive a single fact. The static helpers build objects, find or count
 * them, drive keys and the mouse, compare positions and capture console output. Parallel runs are
 * off because all facts share one static engine.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a reset engine with the start's prefabs and scenes (example/Program.cs)
// and the game's static state as the game begins it.
public abstract class Play
{
    protected Play()
    {
        Engine.Reset();
        Game.Prefabs();
        Engine.SceneBuilder = Game.Build;
        // These values carry over between facts unless reset here; player facts derive damage from
        // attack 10000 and healing from defence 90.
        BasePlayerAttributes.m_nCurrentEXP = 0;
        BasePlayerAttributes.m_nLifeLimit = 1000;
        BasePlayerAttributes.m_nEnergyLimit = 500;
        BasePlayerAttributes.m_nAttack = 10000;
        BasePlayerAttributes.m_nDefence = 90;
        BasePlayerAttributes.m_nLevel = 1;
        BasePlayerAttributes.m_nEXPLimit = 500;
        ScenarioProgress.m_fCurrentProgress = 0;
        ScenarioProgress.m_isFinish = false;
    }

    /// <summary>
    /// Requests the scene, then advances two frames so a fact begins with the scene already
    /// stepped.
    /// </summary>
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Step();
        Engine.Step();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Find<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Matches exact names over the whole scene, so copies must be counted as "name(Clone)".
    /// </summary>
    protected static int Count(string name) => Engine.Scene.Count(g => g.name == name);

    protected static GameObject Spawn(string prefab, float x, float y, float z) => (GameObject)UnityEngine.Object.Instantiate(
        Resources.Load<GameObject>("Prefabs/" + prefab), new Vector3(x, y, z), Quaternion.identity);

    protected static GameObject Obj(string name, float x, float y, float z, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    // A plain enemy: a box with the enemy's stats.
    protected static EnemyAttribures Target(string tag, float x, float y, float z, ENEMY_TYPE type = ENEMY_TYPE.xiaoguai)
    {
        // Name and tag are both the given tag. The default box collider is a unit cube on the
        // object, which the 5.5 end point in the shooting fact relies on.
        GameObject g = Obj(tag, x, y, z, tag);
        g.AddComponent<BoxCollider>();
        EnemyAttribures stats = g.AddComponent<EnemyAttribures>();
        stats.m_pEnemyType = type;
        stats.m_pHarmpos = g.transform;
        return stats;
    }

    // The newest floating number.
    protected static TextMesh Number() =>
        Engine.Scene.Last(g => g.name == "Harm(Clone)").transform.GetChild(0).GetComponent<TextMesh>();

    // Down for one frame, then up.
    protected static void Press(KeyCode key)
    {
        // Two frames in all: the key is down for the first and up for the second.
        Engine.SetKey(key, true);
        Engine.Step();
        Engine.SetKey(key, false);
        Engine.Step();
    }

    protected static void Aim(Vector3 point)
    {
        // Needs a main camera; the point's screen x and y become the mouse position.
        Vector3 s = Camera.main.WorldToScreenPoint(point);
        Engine.SetMouse(s.x, s.y);
    }

    protected static void Click(Vector3 point)
    {
        Aim(point);
        Press(KeyCode.Mouse0);
    }

    /// <summary>
    /// Distance in the x–z plane only, so a body's height or a raised marker does not count.
    /// </summary>
    protected static float Flat(Vector3 a, Vector3 b) => Vector3.Distance(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z));

    /// <summary>
    /// Default tolerance is 0.01 world units; a failure prints both vectors.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector3.Distance(expected, actual) <= within, $"expected {expected}, got {actual}");

    protected static string Output(Action action)
    {
        // Console.Out is put back in finally, so even a throwing action leaves later output on the
        // real console.
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }
}
