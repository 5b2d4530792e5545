/*
 * Builds a whole fight scene from code and then drives it. Make creates every object inactive.
 * Build wires the fighters' fields, directly or through reflection, and only then switches the
 * objects on, so each script's Awake sees a finished scene. Hold advances the PlayerLoop one 1/60
 * s frame at a time with a fixed set of keys. Fire calls a named method on the scripts of one
 * fighter, as a clip's animation event would.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part that Unity's scene and animation clips would do: builds the arena, wires the
/// Inspector fields, and fires animation events. The tests build their arena here too.
/// </summary>
public class arena
{
    public const float frame = 1 / 60f;
    public GameObject naruto;
    public GameObject sasuke;
    public Animator cutscene_cam;
    public Audiomanager audio;
    private Game_manager manager;
    /// <summary>
    /// The objects made active, in creation order. Build switches them on only after all wiring;
    /// objects made with active false are never switched on here.
    /// </summary>
    private readonly List<GameObject> to_activate = new List<GameObject>();
    private readonly Slider[] sliders = new Slider[4];
    private readonly Image[] points = new Image[2];
    private readonly Image[][] point_sprites = new Image[2][];
    private readonly GameObject[] indicators = new GameObject[2];

    static readonly string[] sound_names = { "narutojump", "sasukejump", "narutohurt1", "narutohurt2", "sasukehurt1", "sasukehurt2",
        "narutoveryhurt", "sasukeveryhurt", "narutocharge", "sasukecharge", "narutoSK", "firestyle", "fbjutsu", "chidori", "rasengan", "massiverasengan" };
    // Cutscene points, each at this distance in front of the fighter.
    static readonly string[] cutscene_points = { "Chidori_Pos", "Chi_Enemy_Pos", "player_cutscene_Pos", "naruto_RasenganPos", "naruto_RasenganPos2", "Nar_Enemy_Ras", "enemy_Clone_Ras" };
    /// <summary>
    /// Paired by index with cutscene_points, so both arrays must keep the same length and order.
    /// </summary>
    static readonly float[] cutscene_x = { 0.5f, 1.5f, -1f, 0.5f, 1.5f, 1f, -1f };

    /// <summary>
    /// A new scene: the ground, player 1 Naruto facing player 2 Sasuke, the bars, sounds and camera.
    /// </summary>
    public static arena Build()
    {
        // Runs before the first object is made, since each GameObject constructor adds itself to
        // PlayerLoop.live.
        PlayerLoop.Clear();
        arena a = new arena();
        // Centred at y -0.5 and 1 tall, so its top is y 0. The fighters, made at y 1 with a 2-tall
        // box, start standing on it.
        GameObject ground = a.Make("ground", null, 0, -0.5f);
        ground.tag = "ground";
        ground.AddComponent<Collider2D>().size = new Vector2(40, 1);

        a.audio = a.Make("audio_manager", null, 0, 0).AddComponent<Audiomanager>();
        a.audio.sounds = new Sound[sound_names.Length];
        for (int i = 0; i < sound_names.Length; i++)
        {
            a.audio.sounds[i] = new Sound { name = sound_names[i], clip = new AudioClip { name = sound_names[i] }, volume = 1, pitch = 1 };
        }
        a.manager = a.Make("game_manager", null, 0, 0).AddComponent<Game_manager>();
        a.cutscene_cam = a.Make("cutscene_camera", null, 0, 0).AddComponent<Animator>();
        a.manager.cutscene_cam = a.cutscene_cam;

        // Fighter gives bars 0 and 1 to p1 health and energy and bars 2 and 3 to p2; maxValue 100
        // keeps each value within 0..100.
        for (int i = 0; i < 4; i++)
        {
            a.sliders[i] = a.Make("slider" + i, null, 0, 0).AddComponent<Slider>();
            a.sliders[i].maxValue = 100;
        }
        for (int p = 0; p < 2; p++)
        {
            a.points[p] = a.Make("P" + (p + 1) + "_points", null, 0, 0).AddComponent<Image>();
            a.point_sprites[p] = new Image[10];
            for (int i = 0; i < 10; i++)
            {
                a.point_sprites[p][i] = a.Make("point" + i, null, 0, 0).AddComponent<Image>();
                a.point_sprites[p][i].sprite = new Sprite { name = "points" + i };
            }
            a.indicators[p] = a.Make("player_indicator" + (p + 1), null, 0, 0, false);
        }

        a.naruto = a.Fighter("naruto1(Clone)", 1, 0, 0);
        // Turned 180 degrees about y, so its children's local +x points to world -x. For example,
        // Chidori_Pos at local 0.5 sits at world x 0.75, left of Sasuke at 1.25.
        a.sasuke = a.Fighter("sasuke1(Clone)", 2, 1.25f, 180);
        Movesets moves = a.naruto.GetComponent<Movesets>();
        // Hangs 0.75 in front of Naruto and moves with him; it and the two clones at y 1 stay
        // inactive.
        moves.clone = a.Make("clone", a.naruto.transform, 0.75f, 0, false);
        moves.clone.AddComponent<Collider2D>().size = new Vector2(1, 2);
        moves.clone.AddComponent<shadowClone>().naruto = moves;
        moves.clones = new GameObject[] { a.Make("clones1", null, 0, 1, false), a.Make("clones2", null, 0, 1, false) };

        // Waking here, not in AddComponent, lets Awake methods such as attacking's find Movesets
        // and stats1 already present and wired.
        foreach (GameObject g in a.to_activate)
        {
            g.SetActive(true);
        }
        return a;
    }

    GameObject Fighter(string name, int player_num, float x, float facing)
    {
        GameObject f = Make(name, null, x, 1);
        f.tag = "character";
        f.transform.rotation = Quaternion.Euler(0, facing, 0);
        f.AddComponent<Rigidbody2D>();
        f.AddComponent<Collider2D>().size = new Vector2(1, 2);
        // Added after the solid box, so GetComponent<Collider2D> on the fighter returns the solid
        // one. With the fighter at y 1, this trigger spans y 0 to 0.25 and touches the ground's
        // top.
        Collider2D feet = f.AddComponent<Collider2D>();
        feet.isTrigger = true;
        feet.offset = new Vector2(0, -0.875f);
        feet.size = new Vector2(1, 0.25f);
        Animator animator = f.AddComponent<Animator>();
        stats1 stats = f.AddComponent<stats1>();
        player_moving move = f.AddComponent<player_moving>();
        Movesets moves = f.AddComponent<Movesets>();
        attacking attack = f.AddComponent<attacking>();
        attack.player_num = player_num;

        stats.animator = animator;
        stats.Sub_point1 = Make("Sub_point1", f.transform, -2, 0).transform;
        stats.p1_H = sliders[0];
        stats.p1_E = sliders[1];
        stats.p2_H = sliders[2];
        stats.p2_E = sliders[3];
        stats.P1_points = points[0];
        stats.P2_points = points[1];
        stats.P1_points_ui = point_sprites[0];
        stats.P2_points_ui = point_sprites[1];
        stats.player_indicator1 = indicators[0];
        stats.player_indicator2 = indicators[1];
        // player_moving keeps its animator in a private field, so reflection sets it.
        Serialize(move, "animator", animator);
        move._audio = audio;

        moves.stats = stats;
        moves.animator = animator;
        moves.move = move;
        moves.scrip = attack;
        moves.manager = manager;
        moves.Shield = Make("Shield", f.transform, 0, 0, false);
        moves.ChargeE = Make("ChargeE", f.transform, 0, 0, false);
        Serialize(moves, "ChargeEffect", moves.ChargeE.AddComponent<ParticleSystem>());
        for (int i = 0; i < cutscene_points.Length; i++)
        {
            // Each name must be a public field of Movesets; otherwise GetField returns null and
            // SetValue throws.
            typeof(Movesets).GetField(cutscene_points[i]).SetValue(moves, Make(cutscene_points[i], f.transform, cutscene_x[i], 0).transform);
        }
        moves.FbPoint = Make("FbPoint", f.transform, 0.6f, 0).transform;
        moves.flameJ_E = 15;
        moves.shuriken = Projectile("shuriken", f);
        moves.fireball = Projectile("fireball", f);
        moves.kunai = Projectile("kunai", f);
        moves.kunai_pos = moves.kunai.transform;
        return f;
    }

    /// <summary>
    /// Each projectile waits inactive 0.6 ahead of its thrower, weightless, with a 0.25 box.
    /// Fireball and kunai carry the shuriken script too.
    /// </summary>
    GameObject Projectile(string name, GameObject thrower)
    {
        GameObject p = Make(name, thrower.transform, 0.6f, 0, false);
        p.AddComponent<Rigidbody2D>().gravityScale = 0;
        p.AddComponent<Collider2D>().size = new Vector2(0.25f, 0.25f);
        p.AddComponent<shuriken>().parent_ = thrower;
        return p;
    }

    /// <summary>
    /// Built inactive, at this distance in front of its parent; activated once the scene is wired.
    /// </summary>
    GameObject Make(string name, Transform parent, float x, float y, bool active = true)
    {
        GameObject g = new GameObject(name);
        // GameObject starts active, so this must come before any AddComponent; components on an
        // inactive object get no Awake until SetActive(true).
        g.SetActive(false);
        g.transform.parent = parent;
        // Set after the parent, so x and y are an offset in the parent's frame and turn with the
        // parent's rotation.
        g.transform.localPosition = new Vector3(x, y, 0);
        if (active)
        {
            to_activate.Add(g);
        }
        return g;
    }

    // Sets a private [SerializeField] field, as Unity's serializer does when the scene loads.
    static void Serialize(object script, string field, object value)
    {
        // The field must be a non-public instance field declared on the script's own type; a wrong
        // name makes GetField return null and SetValue throw.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }

    /// <summary>
    /// Holds the keys for that many frames.
    /// </summary>
    public void Hold(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame(frame, keys);
        }
    }

    /// <summary>
    /// Fires an animation event on player 1 or 2, as its clip would; clones_cutscene gets the other fighter.
    /// </summary>
    public void Fire(int player, string method)
    {
        GameObject f = player == 1 ? naruto : sasuke;
        GameObject other = player == 1 ? sasuke : naruto;
        if (method == "clones_cutscene")
        {
            // Goes to every script on the fighter that has a one-argument method of that name.
            f.SendMessage(method, other.GetComponent<stats1>());
        }
        else
        {
            f.SendMessage(method);
        }
    }
}
