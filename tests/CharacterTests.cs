/*
 * Drives the Character scene, and a small spell scene built by hand, one frame at a time. Each
 * test sets keys and the mouse through Engine, advances with Engine.Step for one frame or
 * Engine.Run for a span of seconds, and then checks components, transforms, the GUI items in
 * Engine.Gui, or captured console output. Most tests start with Load("Character"). The spell-bolt
 * tests instead build their own objects through Bolt, whose Receiver records the messages the bolt
 * sends. Engine flags such as Application.isEditor are set before the scene loads, since the
 * scene's components read them as they start.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The viewer in the start's Character scene: the orbit camera with its buttons, and the character.
public class CharacterTests : Play
{
    GameObject Hero => Find("Character");
    Transform Hand => Find("Hand").transform;

    [Fact]
    public void AnimationDebugLabelsGroundSpeedAndHeaviestStateInTheEditor()
    {
        // Must be set before the scene loads: outside the editor AnimationDebug removes itself, as
        // the next test checks, and no label would be drawn.
        Application.isEditor = true;
        Load("Character");
        // Moving 0.05 on x and y in one 1/60 s step reads as a velocity of 0.05 × 60 = 3 per axis.
        // The speed shown leaves out the vertical part, so it reads 3.000, not the 4.243 of the
        // whole vector.
        Hero.GetComponent<CharacterController>().Move(new Vector3(0.05f, 0.05f, 0));
        Engine.Step();
        // Single fails unless exactly one label is among the GUI items.
        string label = Engine.Gui.Single(i => i.kind == "Label").text;
        Assert.StartsWith("Vel: (3.0, 3.0, 0.0)  Speed: 3.000\nAnimation: idle\n  * weight 1.00  speed 1.00 time 0.", label);
    }

    [Fact]
    public void AnimationDebugRemovesItselfOutsideTheEditor()
    {
        Load("Character");
        Assert.Null(Hero.GetComponent<AnimationDebug>());
        Assert.DoesNotContain(Engine.Gui, i => i.kind == "Label");
    }

    [Fact]
    public void AnimationSpeedSetsTheDefaultClipsSpeedAtStart()
    {
        // LoadLevel only queues the scene, which is built at the end of this Step. AnimationSpeed
        // has not started yet, so the speed set below is the one its Start applies on the next
        // Step.
        Application.LoadLevel("Character");
        Engine.Step();
        Hero.GetComponent<AnimationSpeed>().speed = 2f;
        Engine.Step();
        Assert.Equal(2f, Hero.GetComponent<Animation>()["idle"].speed);
    }

    /// <summary>
    /// Takes the place of an enemy script: padre and dano are the message names the bolts send.
    /// Because dano stores −1 when no caster came first, a damage of 7 also proves padre arrived
    /// before dano.
    /// </summary>
    class Receiver : MonoBehaviour
    {
        public Transform caster;
        public int damage;
        void padre(Transform t) => caster = t;
        void dano(int d) => damage = caster != null ? d : -1;
    }

    /// <summary>
    /// Builds a trigger bolt at the origin with a Light parented under it, and a target at (0, 0,
    /// 3) with the given tag, a collider and a Receiver; the bolt script T is added last and
    /// returned.
    /// </summary>
    static T Bolt<T>(string tag) where T : MonoBehaviour, new()
    {
        GameObject bolt = Obj("bolt", 0, 0, 0);
        bolt.AddComponent<BoxCollider>().isTrigger = true;
        Obj("light", 0, 0, 0).AddComponent<Light>().transform.SetParent(bolt.transform);
        Obj("enemy", 0, 0, 3, tag).AddComponent<BoxCollider>().gameObject.AddComponent<Receiver>();
        return bolt.AddComponent<T>();
    }

    [Fact]
    public void ParpadeoFliesAboveItsTargetThenHandsCasterAndDamageToTheEnemy()
    {
        parpadeo bolt = Bolt<parpadeo>("Enemigo");
        Transform caster = Obj("caster", 0, 0, 0).transform, enemy = Find("enemy").transform;
        Engine.Step();
        bolt.StartCoroutine(bolt.traslado(caster, 7, enemy));
        Engine.Step();
        // After one frame the bolt has moved 0.6 toward a point 1.3 above the target: (0, 1.3, 3)
        // has a length of about 3.27, so the bolt sits near (0, 0.24, 0.55).
        Near(new Vector3(0, 1.3f, 3).normalized * 0.6f, bolt.transform.position);
        Assert.InRange(bolt.LightSource.intensity, 0.1f, 1f);
        // Output returns what was written to the console while the bolt finished; the bolt is then
        // destroyed, and a destroyed object compares equal to null.
        Assert.Contains("terminado", Output(() => Engine.Run(1f)));
        Assert.True(bolt == null);
        Assert.Same(caster, enemy.GetComponent<Receiver>().caster);
        Assert.Equal(7, enemy.GetComponent<Receiver>().damage);
    }

    [Fact]
    public void MagicBoltStaysFlickersAndIgnoresObjectsNotTaggedEnemigo()
    {
        MagicBolt bolt = Bolt<MagicBolt>("Untagged");
        // The target is moved onto the bolt at the origin so the two overlap; only the Untagged
        // tag keeps the bolt from acting on it.
        Find("enemy").transform.position = Vector3.zero;
        Engine.Step();
        bolt.StartCoroutine(bolt.traslado(bolt.transform, 7, Find("enemy").transform));
        Engine.Run(0.5f);
        Assert.True(bolt != null && bolt.mover);
        // A damage of 0 means dano never arrived; a dano without padre would have stored −1.
        Assert.Equal(0, Find("enemy").GetComponent<Receiver>().damage);
        Assert.InRange(bolt.LightSource.intensity, 0.4f, 1f);
        // Clearing mover ends the bolt's loop, and it reports terminado within the next frame.
        bolt.mover = false;
        Assert.Contains("terminado", Output(() => Engine.Step()));
    }

    [Fact]
    public void CamControlDragOrbitsAndRaisesTheCameraAndBlocksClicksUntilRelease()
    {
        Load("Character");
        CamControl cam = Find<CamControl>("Main Camera");
        // A Step with the mouse at rest records its position, so the first drag frame reads no
        // leftover movement.
        Engine.SetMouse(400, 300);
        Engine.Step();
        Vector3 start = cam.transform.position;
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Assert.False(cam.CanIClick());
        for (int i = 1; i <= 10; i++)
        {
            // Each frame moves 10 px right and 5 px down, which GetAxis reads as Mouse X = 1 and
            // Mouse Y = −0.5. It is this downward drag that raises the camera.
            Engine.SetMouse(400 + 10 * i, 300 - 5 * i);
            Engine.Step();
        }
        Engine.SetKey(KeyCode.Mouse0, false);
        // One second after release gives CanIClick time to turn true again.
        Engine.Run(1f);
        Assert.True(cam.CanIClick());
        Vector3 end = cam.transform.position;
        Assert.True(end.y > start.y && end.x > start.x, $"{start} -> {end}");
        Near((new Vector3(0, 1, 0) - end).normalized, cam.transform.forward);
    }

    [Fact]
    public void CamControlHeightStaysWithinItsRange()
    {
        Load("Character");
        CamControl cam = Find<CamControl>("Main Camera");
        // Two drags of 30 frames each, first 400 px a frame up and then 400 px a frame down. They
        // read as Mouse Y = ±40 a frame, far past either height limit.
        foreach (int step in new[] { 400, -400 })
        {
            // The Step at the centre before each drag records the mouse there, so the jump back
            // from the last drag's end is not read as movement.
            Engine.SetMouse(400, 300);
            Engine.Step();
            Engine.SetKey(KeyCode.Mouse0, true);
            for (int i = 1; i <= 30; i++)
            {
                Engine.SetMouse(400, 300 + step * i);
                Engine.Step();
            }
            Engine.SetKey(KeyCode.Mouse0, false);
            Engine.Run(2f);
            // Dragging up must pin the height at exactly minHeight; dragging down must leave it
            // between 2.5 and maxHeight.
            Assert.InRange(cam.transform.position.y, step < 0 ? 2.5f : cam.minHeight, step < 0 ? cam.maxHeight : cam.minHeight);
        }
    }

    [Fact]
    public void ButtonsSetTheWeaponAndColourNames()
    {
        Load("Character");
        ButtonInterface buttons = Find<ButtonInterface>("Main Camera");
        // With y counted up from the bottom of the 800 × 600 screen, (60, 530) and (740, 530) lie
        // near its top left and top right.
        Engine.SetMouse(60, 530);
        Press(KeyCode.Mouse0);
        Engine.SetMouse(740, 530);
        Press(KeyCode.Mouse0);
        Assert.Equal("Sword01", buttons.wpIndex);
        Assert.Equal("Color03", buttons.colIndex);
    }

    [Fact]
    public void NoButtonClickLandsDuringADragAndNoDragStartsOverTheButtons()
    {
        Load("Character");
        ButtonInterface buttons = Find<ButtonInterface>("Main Camera");
        CamControl cam = Find<CamControl>("Main Camera");
        Engine.SetMouse(60, 530);
        // ButtonInterface.CanIClick is expected to be false while the cursor is over the buttons.
        Assert.False(buttons.CanIClick());
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Engine.SetMouse(60, 480);
        Engine.Step();
        // Pressing over the buttons and moving 50 px down must not start a camera drag, so the
        // camera still allows clicks.
        Assert.True(cam.CanIClick());
        Engine.SetKey(KeyCode.Mouse0, false);
        Engine.Step();
        // disableOtherClicks is private, so reflection sets it to mark a drag in progress; the
        // click that follows over a button must then not land.
        typeof(CamControl).GetField("disableOtherClicks", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cam, true);
        Engine.SetMouse(60, 455);
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Assert.Equal("Sword01", buttons.wpIndex);
    }

    [Fact]
    public void HandHoldsOneCopyOfTheNamedWeapon()
    {
        Load("Character");
        Assert.Equal("Axe01(Clone)", Hand.GetChild(0).name);
        Find<ButtonInterface>("Main Camera").wpIndex = "Sword01";
        // Half a second of frames must not add a copy each frame. The result is one child under
        // Hand and one Sword01(Clone) in the whole scene, placed at the hand.
        Engine.Run(0.5f);
        Assert.Equal(1, Hand.childCount);
        Assert.Equal("Sword01(Clone)", Hand.GetChild(0).name);
        Assert.Equal(1, Count("Sword01(Clone)"));
        Near(Hand.position, Hand.GetChild(0).position);
    }

    [Fact]
    public void UnknownWeaponNameHoldsTheFirstWeapon()
    {
        Load("Character");
        // Dagger04 is a known weapon and gets its own copy; an unknown name such as Spoon falls
        // back to Axe01.
        Find<ButtonInterface>("Main Camera").wpIndex = "Dagger04";
        Engine.Step();
        Assert.Equal("Dagger04(Clone)", Hand.GetChild(0).name);
        Find<ButtonInterface>("Main Camera").wpIndex = "Spoon";
        Engine.Step();
        Assert.Equal("Axe01(Clone)", Hand.GetChild(0).name);
    }

    [Fact]
    public void SpellOneAimsAtTheCursorAndCastsForItsDuration()
    {
        Load("Character");
        activaryseguirraton spells = Hero.GetComponent<activaryseguirraton>();
        Aim(new Vector3(1, 0, 1.5f));
        Engine.SetKey(KeyCode.Alpha1, true);
        Engine.Step();
        Assert.True(spells.magia1 && spells.habRotar.activeSelf && spells.proyectorRotar.activeSelf);
        Aim(new Vector3(-1, 0, 1.5f));
        Engine.Step();
        // While Alpha1 is held, habRotar turns to face the newly aimed point (−1, 0, 1.5) from the
        // origin.
        Near(new Vector3(-1, 0, 1.5f).normalized, spells.habRotar.transform.forward);
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Engine.SetKey(KeyCode.Mouse0, false);
        Engine.SetKey(KeyCode.Alpha1, false);
        // At 0.9 s after the click, the damage object and cast animation are on and the aiming
        // projector is off. By 1.1 s the damage object and the marker are off again.
        Engine.Run(0.9f);
        Assert.True(spells.objetoDanoHabRotar.activeSelf && spells.animacionRotar.activeSelf && !spells.proyectorRotar.activeSelf);
        Engine.Run(0.2f);
        Assert.False(spells.objetoDanoHabRotar.activeSelf || spells.habRotar.activeSelf);
        // Holding Alpha1 again starts a new aim, so the first cast left nothing blocking it.
        Engine.SetKey(KeyCode.Alpha1, true);
        Engine.Step();
        Assert.True(spells.habRotar.activeSelf && spells.comprobar);
    }

    [Fact]
    public void SpellTwoTogglesItsMarkerAndCastsAfterItsDelay()
    {
        Load("Character");
        activaryseguirraton spells = Hero.GetComponent<activaryseguirraton>();
        Aim(new Vector3(1, 0, 1.5f));
        Press(KeyCode.Alpha2);
        Assert.True(spells.magia2 && spells.habSeguir.activeSelf);
        Near(new Vector3(1, 0, 1.5f), spells.habSeguir.transform.position, 0.05f);
        Engine.SetKey(KeyCode.Mouse0, true);
        Engine.Step();
        Engine.SetKey(KeyCode.Mouse0, false);
        // The cast animation starts within 0.9 s and the damage object only after about 2.9 s. By
        // 3.1 s the marker and magia2 are cleared.
        Engine.Run(0.9f);
        Assert.True(spells.animacionSeguir.activeSelf && !spells.objetoDanoHabSeguir.activeSelf);
        Engine.Run(2f);
        Assert.True(spells.objetoDanoHabSeguir.activeSelf);
        Engine.Run(0.2f);
        Assert.False(spells.habSeguir.activeSelf || spells.magia2);
    }

    [Fact]
    public void SpellTwoMarkerHidesAtItsMaximumDistance()
    {
        Load("Character");
        activaryseguirraton spells = Hero.GetComponent<activaryseguirraton>();
        Aim(new Vector3(1, 0, 1.5f));
        Press(KeyCode.Alpha2);
        // (2, 0, −9.7) lies √98.09 ≈ 9.90 from the origin and keeps the marker. (3, 0, −10) lies
        // √109 ≈ 10.44 away and hides it, so the limit falls between the two.
        Aim(new Vector3(2, 0, -9.7f));
        Engine.Step();
        Assert.True(spells.habSeguir.activeSelf && spells.magia2);
        Aim(new Vector3(3, 0, -10f));
        Engine.Step();
        Assert.False(spells.habSeguir.activeSelf || spells.magia2);
    }
}
