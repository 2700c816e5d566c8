// The start: a short host that does the engine's part. It builds each scene the game loads out of
// the game's own components, registers the prefabs the code loads, runs the frames and takes the
// player's input as typed lines (see README). Art is a blank placeholder.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the game without a window, reading commands from standard input. Main calls Game.Start,
/// which resets the engine, registers the prefab assets, installs Build as the scene builder and
/// loads Menu. Main then passes each typed line to Game.Command until input ends. Command turns a
/// line into engine input (mouse, keys, axes), into frames (wait, load), or into a direct call on a
/// named object's component; show prints the live objects and what the last frame's OnGUI drew.
/// Build, Level and Character assemble each scene from the game's components and wire their fields
/// to one another, all through Engine's shared static state.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Game.Start();
        string line;
        // Console.ReadLine gives null at end of input, which ends the loop; an exception from
        // Command is not caught here and ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            Game.Command(line);
        }
        // Reset destroys every object left in the scene and clears the engine's queues.
        Engine.Reset();
    }
}

public static class Game
{
    /// <summary>Registers the prefabs and the scenes, and loads Menu.</summary>
    public static void Start()
    {
        // Reset also clears Engine.SceneBuilder, so it has to run before the builder is set below;
        // it also brings the clock back to 0 and empties the assets so a second Start begins from
        // nothing.
        Engine.Reset();
        // Register takes each prefab and its children out of Engine.Scene. The frame loop
        // therefore never runs their scripts, and the clearing of the scene on a load does not
        // destroy them.
        Prefabs();
        Engine.SceneBuilder = Build;
        Load("Menu");
    }

    // The scene is built at the end of one frame and its scripts start in the next.
    static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Step();
        // Without this second Step, a command issued right after load would find the new objects
        // with their Start not yet run.
        Engine.Step();
    }

    public static void Command(string line)
    {
        // Empty entries are dropped, so runs of spaces are allowed; a blank line does nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // The invariant culture makes "0.5" parse with a dot on any machine. A missing word throws
        // IndexOutOfRangeException and a non-number throws FormatException, and neither is caught.
        Func<int, float> num = i => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "load": Load(w[1]); break;
            // Screen pixels with y counted up from the bottom, as GUI.Button flips it against
            // Screen.height.
            case "mouse": Engine.SetMouse(num(1), num(2)); break;
            // Enum.Parse matches the KeyCode name with case, as in "down Alpha1"; an unknown name
            // throws. The key stays down until an up command.
            case "down": Engine.SetKey(Enum.Parse<KeyCode>(w[1]), true); break;
            case "up": Engine.SetKey(Enum.Parse<KeyCode>(w[1]), false); break;
            // Every word between the command and the last word forms the axis name, so "axis Mouse
            // ScrollWheel 0.1" sets "Mouse ScrollWheel" to 0.1.
            case "axis": Engine.SetAxis(string.Join(" ", w.Skip(1).SkipLast(1)), num(w.Length - 1)); break;
            // Run rounds seconds / deltaTime to a frame count: at the default 1/60 s, "wait 0.5"
            // steps 30 frames and "wait 0.001" steps none.
            case "wait": Engine.Run(num(1)); break;
            case "send": Find(w[1])?.SendMessage(w[2]); break;
            case "anim": Part<Animator>(w[1])?.Play(w[2]); break;
            // Invokes the listeners directly, with no mouse position or GUI frame needed.
            case "button": Part<Button>(w[1])?.onClick.Invoke(); break;
            case "show": Show(); break;
            default: Debug.Log("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Logs and returns null when nothing matches, so each caller's ?. turns the command into a
    /// no-op.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Debug.Log("no active object named " + name);
        return g;
    }

    /// <summary>
    /// Logs a missing object (inside Find) differently from an object that lacks the component;
    /// both give null.
    /// </summary>
    static T Part<T>(string name) where T : Component
    {
        GameObject g = Find(name);
        T part = g != null ? g.GetComponent<T>() : null;
        if (g != null && part == null) Debug.Log(name + " has no " + typeof(T).Name);
        return part;
    }

    static void Show()
    {
        Camera camera = Camera.main;
        // Only objects active in the hierarchy, in the order Engine.Scene holds them.
        foreach (GameObject g in Engine.Scene.Where(g => g.activeInHierarchy))
        {
            string line = g.name + " " + g.transform.position;
            Vector3 s = camera != null ? camera.WorldToScreenPoint(g.transform.position) : Vector3.zero;
            // With no main camera s stays zero, so z is 0 and no screen position is printed; a
            // point behind the camera has z ≤ 0 and is skipped too.
            if (s.z > 0) line += string.Format(CultureInfo.InvariantCulture, " screen ({0:F0}, {1:F0})", s.x, s.y);
            if (g.GetComponent<Image>() is Image image) line += string.Format(CultureInfo.InvariantCulture, " fill {0:F2}", image.fillAmount);
            if (g.GetComponent<Text>() is Text text) line += " text \"" + text.text + "\"";
            if (g.GetComponent<TextMesh>() is TextMesh mesh) line += " text \"" + mesh.text + "\" " + mesh.color;
            if (g.GetComponent<Animator>() is Animator animator) line += " state " + animator.GetCurrentAnimatorStateInfo(0);
            Debug.Log(line);
        }
        // Engine clears these items before each frame's OnGUI calls, so they show the last Step
        // only.
        foreach (GUI.Item item in Engine.Gui) Debug.Log("GUI " + item);
    }

    static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        if (parent != null) g.transform.SetParent(parent.transform);
        return g;
    }

    /// <summary>
    /// The active flag is set before AddComponent. An inactive object is skipped by Engine's frame
    /// loop and by show until something activates it.
    /// </summary>
    static T Ui<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        GameObject g = Obj(name, 0, 0, 0, parent);
        g.SetActive(active);
        return g.AddComponent<T>();
    }

    /// <summary>
    /// The collider box is sx by sy by sz around the object's position.
    /// </summary>
    static GameObject Box(string name, float x, float y, float z, float sx, float sy, float sz, string tag)
    {
        GameObject g = Obj(name, x, y, z, null, tag);
        g.AddComponent<BoxCollider>().size = new Vector3(sx, sy, sz);
        return g;
    }

    static GameObject Asset(string path, GameObject g)
    {
        Engine.Register(path, g);
        return g;
    }

    /// <summary>The prefabs the game loads, under their paths.</summary>
    public static void Prefabs()
    {
        GameObject harm = Obj("Harm", 0, 0, 0);
        // The child has to exist before the parent is registered: TakeOut walks the children at
        // that moment, and a child made later would stay in the scene.
        Obj("Number", 0, 0, 0, harm).AddComponent<TextMesh>();
        Asset("Prefabs/Harm", harm);
        Asset("Prefabs/Pointlizi", Obj("Pointlizi", 0, 0, 0)).AddComponent<DestroyPointlizi>();
        Asset("Prefabs/EnegyEffect", Obj("EnegyEffect", 0, 0, 0)).AddComponent<EnegyballMove>();
        Asset("Prefabs/FanweiTishi", Obj("FanweiTishi", 0, 0, 0));
        Asset("Prefabs/MediumFanwei", Obj("MediumFanwei", 0, 0, 0));
        // Keys in Engine's asset dictionary, which must equal the path string the game asks for.
        Asset("Prefabs/xiaobing", Enemy("xiaobing", ENEMY_TYPE.xiaoguai, "Enemy"));
        Asset("Prefabs/BossSkeleton/SkeletonBoss", Enemy("SkeletonBoss", ENEMY_TYPE.Boss, "Boss"));
        Summon("BossAtk4", SkeleBuildHarm.BuileType.kulou);
        Summon("SkeletonBigAtk1", SkeleBuildHarm.BuileType.chui);
        // Prefabs/BossSkeleton/feng here and Prefabs/feng below are different keys, so both
        // prefabs are kept.
        Summon("feng", SkeleBuildHarm.BuileType.feng).AddComponent<SkeletonFengMove>();
        Skill("jiaocai", BUILE_NUMBER.jiaocai);
        Skill("cure", BUILE_NUMBER.jiaoti);
        Skill("feng", BUILE_NUMBER.xuanfeng).AddComponent<FengMove>();
        Skill("zhaozi", BUILE_NUMBER.fazhen);
        Skill("zhiliao", BUILE_NUMBER.zhiliao);
        Skill("shandian", BUILE_NUMBER.shandian);
    }

    static GameObject Summon(string name, SkeleBuildHarm.BuileType kind)
    {
        GameObject g = Asset("Prefabs/BossSkeleton/" + name, Obj(name, 0, 0, 0));
        g.AddComponent<SkeleBuildHarm>().m_pBuildType = kind;
        return g;
    }

    static GameObject Skill(string name, BUILE_NUMBER number)
    {
        GameObject g = Asset("Prefabs/" + name, Obj(name, 0, 0, 0));
        g.AddComponent<TornadoHarm>().m_pBuilenum = number;
        return g;
    }

    // A minion or the boss, as its prefab holds it.
    static GameObject Enemy(string name, ENEMY_TYPE type, string tag)
    {
        GameObject g = Obj(name, 0, 0, 0, null, tag);
        g.AddComponent<CharacterController>();
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<NavMeshObstacle>().enabled = false;
        // The stub Animator starts with an empty state name, so playing Idle gives show and IsName
        // a real state from frame one.
        g.AddComponent<Animator>().Play("Idle");
        EnemyAttribures attributes = g.AddComponent<EnemyAttribures>();
        attributes.m_pEnemyType = type;
        // HarmPos sits 2.5 above the enemy.
        attributes.m_pHarmpos = Obj("HarmPos", 0, 2.5f, 0, g).transform;
        // A boss gets the three boss scripts; any other type gets EnemyControl and a floating
        // title that shows the prefab name.
        if (type == ENEMY_TYPE.Boss)
        {
            g.AddComponent<BossSetState>();
            g.AddComponent<BossGetStateControl>();
            g.AddComponent<BossBuild>();
        }
        else
        {
            g.AddComponent<EnemyControl>();
            GameObject title = Obj("Title", 0, 2.2f, 0, g);
            title.AddComponent<TextControl>();
            Obj("TitleText", 0, 2.2f, 0, title).AddComponent<TextMesh>().text = name;
        }
        g.AddComponent<EnemyAtkCont>();
        g.AddComponent<GuanlianLife>();
        EnemyLifeImage bar = g.AddComponent<EnemyLifeImage>();
        // Named textures, so the GUI items that show prints carry a readable texture name.
        bar.blood_red = new Texture2D(100, 10) { name = "blood_red" };
        bar.blood_black = new Texture2D(100, 10) { name = "blood_black" };
        bar.back = new Texture2D(100, 10) { name = "back" };
        return g;
    }

    /// <summary>The scene builder that Application.LoadLevel calls.</summary>
    public static void Build(string scene)
    {
        // An unknown scene name builds nothing, leaving the scene the load has just emptied.
        switch (scene)
        {
            case "Menu":
                Obj("Camera", 0, 1, -10, null, "MainCamera").AddComponent<Camera>();
                // Button and PlayerGame share one object, so "button Play" reaches the button that
                // object holds.
                Obj("Play", 0, 0, 0).AddComponent<Button>().gameObject.AddComponent<PlayerGame>();
                Obj("Ads", 0, 0, 0).AddComponent<admobdemo>();
                Obj("xbtest", 0, 0, 0).AddComponent<xbtest>();
                break;
            case "Loading":
                Image bar = Ui<Image>("LoadingBar");
                bar.gameObject.AddComponent<TestChange>().m_pProgress = bar;
                break;
            case "Initials":
            case "Cemetery":
                // Both levels share one layout; the flag changes where the door leads and adds the
                // spawner and objective bar in Cemetery.
                Level(scene == "Cemetery");
                break;
            case "Character":
                Character();
                break;
        }
    }

    static void Level(bool cemetery)
    {
        // One unit thick and centred at y -0.5, so the top face is at y 0, where the player
        // stands.
        Box("Floor", 0, -0.5f, 0, 100, 1, 100, "Floor");
        GameObject player = Obj("Player", 0, 0, 0, null, "Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<Animator>().Play("Stand");
        player.AddComponent<PlayerMove>();
        PlayerAttribures attributes = player.AddComponent<PlayerAttribures>();
        // The HUD bars are top-level objects, not children of the player.
        attributes.m_pLife = Ui<Image>("LifeBar");
        attributes.m_pEnegy = Ui<Image>("EnergyBar");
        attributes.m_pEXP = Ui<Image>("EXPBar");
        attributes.m_pLevel = Ui<Text>("LevelText");
        attributes.m_pHarmpos = Obj("HarmPos", 0, 2.5f, 0, player).transform;
        anjian keys = player.AddComponent<anjian>();
        // The six cooldown images start inactive.
        keys.m_pLengque1 = Ui<Image>("Cooldown1", null, false);
        keys.m_pLengque2 = Ui<Image>("Cooldown2", null, false);
        keys.m_pLengque3 = Ui<Image>("Cooldown3", null, false);
        keys.m_pLengque4 = Ui<Image>("Cooldown4", null, false);
        keys.m_pLengque5 = Ui<Image>("Cooldown5", null, false);
        keys.m_pLengque6 = Ui<Image>("Cooldown6", null, false);
        player.AddComponent<MousePointEvent>();
        PlayerTexiaoControl effects = player.AddComponent<PlayerTexiaoControl>();
        // Effect anchors are children placed in front of the player (positive z).
        effects.m_pjiaocai = Obj("JiaocaiAnchor", 0, 0, 1.5f, player);
        effects.m_pcure = Obj("CureAnchor", 0, 0, 1, player);
        effects.m_pfeng = Obj("FengAnchor", 0, 1, 1, player);
        effects.m_pzhaozi = Obj("ZhaoziAnchor", 0, 0, 0, player);
        Obj("TargetRotation", 0, 0, 0);
        // Eight up and six back, aimed at the player at the origin.
        GameObject camera = Obj("Main Camera", 0, 8, -6, null, "MainCamera");
        camera.transform.LookAt(player.transform);
        camera.AddComponent<Camera>();
        camera.AddComponent<FollowTarget>().f_gTarget = player.transform;
        // The three enemy bars start inactive under LifeData, each with a life image and a name
        // text of its own.
        StaticEnemyLife bars = Obj("LifeData", 0, 0, 0, null, "LifeData").AddComponent<StaticEnemyLife>();
        bars.m_pXiaoguai = EnemyBar("XiaoguaiBar", bars.gameObject);
        bars.m_pJinying = EnemyBar("JinyingBar", bars.gameObject);
        bars.m_pBoss = EnemyBar("BossBar", bars.gameObject);
        Box("Door", 6, 1, 4, 2, 2, 0.5f, "door").AddComponent<StaticScenarioname>().m_pChuansong =
            cemetery ? StaticScenarioname.CHUANSONG.Initials : StaticScenarioname.CHUANSONG.mudi;
        if (cemetery)
        {
            // Spawner placed 18 units ahead of the player.
            Obj("EnemySpawner", 0, 0, 18).AddComponent<RefreshEnemy>();
            ProgressControl progress = Obj("Progress", 0, 0, 0).AddComponent<ProgressControl>();
            progress.m_pProgress = Ui<Image>("ProgressBar");
            progress.m_pName = Ui<Text>("Objective", null, false);
        }
    }

    static Image EnemyBar(string name, GameObject parent)
    {
        Image bar = Ui<Image>(name, parent, false);
        Ui<Image>("life", bar.gameObject);
        Ui<Text>("name", bar.gameObject);
        return bar;
    }

    /// <summary>
    /// The same sixteen names, in the same order, as ButtonInterface's weapon buttons; each becomes
    /// an asset under Weapons/.
    /// </summary>
    static readonly string[] weaponNames = { "Axe01", "Axe02", "Sword01", "Hammer01", "Staff01", "Staff02", "Staff03", "Staff04",
        "Blunt01", "Blunt02", "Blunt03", "Blunt04", "Dagger01", "Dagger02", "Dagger03", "Dagger04" };

    static void Character()
    {
        Box("Ground", 0, -0.5f, 0, 40, 1, 40, "Suelo");
        GameObject camera = Obj("Main Camera", 0, 1.5f, -3, null, "MainCamera");
        camera.AddComponent<Camera>();
        CamControl orbit = camera.AddComponent<CamControl>();
        ButtonInterface buttons = camera.AddComponent<ButtonInterface>();
        // ButtonInterface.OnGUI calls camControl.CanIClick on any click, so both links must be set
        // before the first frame.
        orbit.buttonInterface = buttons;
        orbit.center = new Vector3(0, 1, 0);
        buttons.camControl = orbit;
        GameObject hero = Obj("Character", 0, 0, 0);
        hero.AddComponent<CharacterController>();
        Animation animation = hero.AddComponent<Animation>();
        animation.clip = new AnimationClip { name = "idle" };
        // The clip is stored both as the default and as the "idle" state. Play gives weight 1 to
        // the state whose clip is the default, so Engine advances that state's normalizedTime each
        // frame.
        animation.AddClip(animation.clip, "idle");
        animation.Play();
        hero.AddComponent<AnimationSpeed>().animationTarget = animation;
        hero.AddComponent<AnimationDebug>();
        wpgroup group = hero.AddComponent<wpgroup>();
        // Registering each weapon takes it out of the scene; the group keeps their 16 transforms.
        group.weapons = weaponNames.Select(n => Asset("Weapons/" + n, Obj(n, 0, 0, 0)).transform).ToArray();
        wpcontrol weapon = hero.AddComponent<wpcontrol>();
        weapon.buttonInterface = buttons;
        weapon.weaponGroup = group;
        weapon.weaponHand = Obj("Hand", 0.4f, 1, 0, hero).transform;
        color paint = hero.AddComponent<color>();
        paint.buttonInterface = buttons;
        // One texture for each of ButtonInterface's four colour names.
        paint.textureColor = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
        activaryseguirraton spells = hero.AddComponent<activaryseguirraton>();
        spells.habRotar = Obj("habRotar", 0, 0, 0, hero);
        // The three parts sit 2 units ahead of habRotar, which follows the hero.
        spells.objetoDanoHabRotar = Obj("objetoDanoHabRotar", 0, 0, 2, spells.habRotar);
        spells.proyectorRotar = Obj("proyectorRotar", 0, 0, 2, spells.habRotar);
        spells.animacionRotar = Obj("animacionRotar", 0, 0, 2, spells.habRotar);
        spells.duracionHabRotar = 1f;
        // habSeguir is top-level, so it does not move with the hero.
        spells.habSeguir = Obj("habSeguir", 0, 0, 0);
        spells.objetoDanoHabSeguir = Obj("objetoDanoHabSeguir", 0, 0, 0, spells.habSeguir);
        spells.proyectorSeguir = Obj("proyectorSeguir", 0, 0, 0, spells.habSeguir);
        spells.animacionSeguir = Obj("animacionSeguir", 0, 0, 0, spells.habSeguir);
        spells.distMaxMagiaSeguir = 10;
        spells.duracionHabSeguir = 2f;
        spells.retardoDanoHabSeguir = 1f;
    }
}
