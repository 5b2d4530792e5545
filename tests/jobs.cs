/*
 * Exercises the game's fighters through xUnit facts that drive the static PlayerLoop scene: first
 * one test for each job, then the timing, limit and energy rules those jobs depend on. xUnit
 * creates a new instance for each fact, so each fact starts from its own arena.Build() result,
 * held in a. Tests advance it with Hold and Fire, then read the fighters' components and the
 * AudioSource.played clip list. Player 1 is naruto and player 2 is sasuke throughout.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is one per process, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, then the rules the jobs rest on; each on a new arena of the example's,
/// driven with held keys, frames and animation events as the start drives it.
/// </summary>
public class jobs
{
    /// <summary>
    /// Built once per fact, because xUnit constructs the class again for every test method.
    /// </summary>
    readonly arena a = arena.Build();

    /// <summary>
    /// S and M fetch the stats1 and Movesets components that most assertions read.
    /// </summary>
    static stats1 S(GameObject f) => f.GetComponent<stats1>();
    static Movesets M(GameObject f) => f.GetComponent<Movesets>();
    static string[] sounds() => AudioSource.played.Select(c => c.name).ToArray();

    /// <summary>
    /// Fires nine "comboDamage" events with a held frame after each. Each hit adds one special
    /// point (see combo_hit_stuns_and_recovers), so this fills the nine points that ultimates need.
    /// </summary>
    void points(int player)
    {
        for (int i = 0; i < 9; i++)
        {
            a.Fire(player, "comboDamage");
            a.Hold(1);
        }
    }

    [Fact]
    public void walk()
    {
        // The naruto rotation.y of 0 here and of 1 after holding D shows that facing follows the
        // last direction key held.
        a.Hold(32, KeyCode.A, KeyCode.RightArrow);
        Assert.Equal(1.5f, a.naruto.transform.position.x, 2);
        Assert.Equal(1.25f - 1.5f, a.sasuke.transform.position.x, 2);
        Assert.Equal((0f, 1f), (a.naruto.transform.rotation.y, a.sasuke.transform.rotation.y));
        a.Hold(2, KeyCode.D);
        Assert.Equal(1f, a.naruto.transform.rotation.y);
    }

    [Fact]
    public void jump_and_land()
    {
        player_moving move = a.naruto.GetComponent<player_moving>();
        a.Hold(3, KeyCode.W);
        a.Fire(1, "StartJump");
        a.Hold(20, KeyCode.W);
        a.Fire(1, "StopJump");
        Assert.True(a.naruto.transform.position.y > 2);
        Assert.Equal((2, false), (move.jumpstate, move.grounded));
        Assert.Contains("narutojump", sounds());
        a.Hold(60);
        Assert.Equal(1f, a.naruto.transform.position.y);
        Assert.Equal((0, true, 1f), (move.jumpstate, move.grounded, S(a.naruto).rb.gravityScale));
    }

    [Fact]
    public void cursor_toggles_once_a_press()
    {
        // Holding LeftControl for five frames toggles the lock only once, and after a frame with
        // no keys one more press toggles it back. So the toggle fires on the press, not on every
        // frame the key is held.
        a.Hold(5, KeyCode.LeftControl);
        Assert.Equal((CursorLockMode.Locked, false), (Cursor.lockState, Cursor.visible));
        a.Hold(1);
        a.Hold(1, KeyCode.LeftControl);
        Assert.Equal((CursorLockMode.None, true), (Cursor.lockState, Cursor.visible));
    }

    [Fact]
    public void combo_hit_stuns_and_recovers()
    {
        // One hit costs sasuke 2 health (100 to 98) and earns naruto one special point.
        a.Hold(1, KeyCode.J);
        a.Fire(1, "comboDamage");
        Assert.Equal(98, S(a.sasuke).health);
        Assert.Equal(1, S(a.naruto).Special_count);
        // Blocking right after the hit fails because of the stun; the same key after 20 free
        // frames works again.
        a.Hold(1, KeyCode.Keypad5);
        Assert.False(M(a.sasuke).blocking);
        a.Hold(20);
        a.Hold(1, KeyCode.Keypad5);
        Assert.True(M(a.sasuke).blocking);
    }

    [Fact]
    public void shield_takes_no_damage()
    {
        a.Hold(1, KeyCode.Keypad5);
        // With the shield up, the hit changes nothing: health stays 100 and no point is awarded.
        a.Hold(1, KeyCode.J, KeyCode.Keypad5);
        a.Fire(1, "comboDamage");
        Assert.True(M(a.sasuke).Shield.activeSelf);
        Assert.Equal((100f, 0), (S(a.sasuke).health, S(a.naruto).Special_count));
    }

    [Fact]
    public void charge_energy()
    {
        S(a.naruto).Energy = 50;
        // Energy rises from 50 to 60 over the 61 frames of holding S, and one frame without S ends
        // the charge and hides its effect.
        a.Hold(61, KeyCode.S);
        Assert.Equal(60, S(a.naruto).Energy, 0);
        Assert.True(M(a.naruto).ChargeE.activeSelf && M(a.naruto).ChargeE.GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains("narutocharge", sounds());
        a.Hold(1);
        Assert.False(M(a.naruto).charging || M(a.naruto).ChargeE.activeSelf);
    }

    [Fact]
    public void substitution()
    {
        // Both fighters substitute in the same frame. Each ends at 75 energy and naruto stays
        // undamageable until the 31 frames have passed and he is moved.
        a.Hold(1, KeyCode.Q, KeyCode.Keypad7);
        Assert.Equal((75f, 75f, false), (S(a.naruto).Energy, S(a.sasuke).Energy, S(a.naruto).Can_Be_damaged));
        a.Hold(31);
        Assert.Equal((-2f, 3.25f), (a.naruto.transform.position.x, a.sasuke.transform.position.x));
        Assert.True(S(a.naruto).Can_Be_damaged);
    }

    [Fact]
    public void jutsu_projectiles_hit()
    {
        a.Hold(1, KeyCode.L, KeyCode.Keypad6);
        a.Fire(1, "Shuriken");
        a.Fire(2, "FlameJutsu");
        a.Hold(10);
        Assert.Equal((85f, 85f), (S(a.naruto).Energy, S(a.sasuke).Energy));
        Assert.Equal((95f, 95f), (S(a.naruto).health, S(a.sasuke).health));
        // Assert.Equal compares these as sequences, so the clips must have played in exactly this
        // order.
        Assert.Equal(new[] { "narutoSK", "firestyle", "fbjutsu" }, sounds());
    }

    [Fact]
    public void rasengan_lands()
    {
        a.Hold(1, KeyCode.I);
        a.Hold(1);
        Assert.True(S(a.sasuke).In_CutScene);
        a.Fire(1, "Start_R");
        a.Fire(1, "Rasengan");
        Assert.Equal((70f, 30f), (S(a.sasuke).health, S(a.naruto).Energy));
        Assert.Equal(new[] { "rasengan" }, a.cutscene_cam.triggers);
        Assert.False(S(a.sasuke).In_CutScene || M(a.naruto).clone.activeSelf);
    }

    [Fact]
    public void rasengan_fails_when_the_clone_touches_nobody()
    {
        a.Hold(60, KeyCode.LeftArrow);
        a.Hold(1, KeyCode.I);
        a.Hold(1);
        a.Fire(1, "Start_R");
        a.Fire(1, "Fail_R");
        Assert.Contains("Fail_R", a.naruto.GetComponent<Animator>().triggers);
        Assert.False(M(a.naruto).clone.activeSelf || M(a.naruto).cutscene_movement_check);
        Assert.Equal(100, S(a.sasuke).health);
        Assert.Empty(a.cutscene_cam.triggers);
    }

    [Fact]
    public void chidori_lands()
    {
        // Keypad8 starts sasuke's chidori; "Chidori_AOE" catching naruto is what opens the
        // cutscene, and "chidoriDamage" plus "ChidoriHit" deal 30 damage.
        a.Hold(1, KeyCode.Keypad8);
        a.Fire(2, "chidoriRun");
        a.Fire(2, "Chidori_AOE");
        Assert.True(S(a.naruto).In_CutScene);
        Assert.DoesNotContain("chidoriFail", a.sasuke.GetComponent<Animator>().triggers);
        Assert.Equal(new[] { "chidori" }, a.cutscene_cam.triggers);
        a.Fire(2, "chidoriDamage");
        a.Fire(2, "ChidoriHit");
        Assert.Equal((70f, false), (S(a.naruto).health, S(a.naruto).In_CutScene));
    }

    [Fact]
    public void special_ultimates()
    {
        // Naruto's ultimate first needs nine points. Its "cloneDamage" event takes 15 health, and
        // "removeClones" hides every clone.
        points(1);
        a.Hold(1, KeyCode.E);
        a.Fire(1, "clones_cutscene");
        Assert.True(M(a.naruto).clones.All(c => c.activeSelf));
        float health = S(a.sasuke).health;
        a.Fire(1, "cloneDamage");
        a.Fire(1, "removeClones");
        Assert.Equal(health - 15, S(a.sasuke).health);
        Assert.False(M(a.naruto).clones.Any(c => c.activeSelf));

        points(2);
        a.Hold(1, KeyCode.Keypad9);
        // During these 121 frames sasuke's ultimate fires "fireballJutsu" three times and spends
        // all his special points.
        a.Hold(121);
        Assert.Equal(150, M(a.sasuke).Fbspeed_Multiplier);
        Assert.Equal(3, a.sasuke.GetComponent<Animator>().triggers.Count(t => t == "fireballJutsu"));
        Assert.Equal(0, S(a.sasuke).Special_count);
    }

    [Fact]
    public void points_from_hits_cap_at_nine()
    {
        points(1);
        // The tenth hit leaves the count at 9, the cap at which CanUseSpecial_Ult turns on.
        a.Fire(1, "comboDamage");
        a.Hold(1);
        Assert.Equal((9, true), (S(a.naruto).Special_count, S(a.naruto).CanUseSpecial_Ult));
    }

    [Fact]
    public void bars_and_indicators()
    {
        S(a.naruto).Energy = 40;
        a.Fire(1, "comboDamage");
        a.Hold(1);
        // The bars mirror the stats: p1_E shows naruto's 40 energy and p2_H shows sasuke's 98
        // health.
        Assert.Equal((40f, 98f), (S(a.naruto).p1_E.value, S(a.naruto).p2_H.value));
        // With one point, P1_points shows P1_points_ui[1], so the sprite array is indexed by the
        // point count.
        Assert.Same(S(a.naruto).P1_points_ui[1].sprite, S(a.naruto).P1_points.sprite);
        Assert.True(S(a.naruto).player_indicator1.activeSelf && S(a.naruto).player_indicator2.activeSelf);
    }

    [Fact]
    public void damage_hurt_sound_and_death()
    {
        a.Hold(1);
        a.Fire(2, "play_hurt_sound");
        // Exactly one clip must have played, and either hurt clip is accepted.
        Assert.Contains(sounds().Single(), new[] { "sasukehurt1", "sasukehurt2" });
        // At 2 health, a 2-damage hit brings sasuke to exactly 0, which must count as death and
        // zero his energy.
        S(a.sasuke).health = 2;
        a.Fire(1, "comboDamage");
        a.Hold(1);
        Assert.True(S(a.sasuke).is_Dead);
        Assert.Equal((0f, 0f, false), (S(a.sasuke).health, S(a.sasuke).Energy, S(a.sasuke).Can_Be_damaged));
        Assert.Contains("Dead", a.sasuke.GetComponent<Animator>().triggers);
        Assert.Contains("sasukeveryhurt", sounds());
    }

    [Fact]
    public void sounds_play_by_name()
    {
        Sound jump = a.audio.sounds[0];
        jump.volume = 0.5f;
        jump.pitch = 2;
        jump.loop = true;
        // An unknown name plays nothing and does not throw.
        a.audio.Play("nosuchsound");
        Assert.Empty(AudioSource.played);
        // Playing by name copies the Sound's clip, volume, pitch and loop onto its source before
        // playing.
        a.audio.Play(jump.name);
        Assert.Equal(new[] { jump.clip }, AudioSource.played);
        Assert.True(jump.source.isPlaying);
        Assert.Equal((jump.clip, 0.5f, 2f, true), (jump.source.clip, jump.source.volume, jump.source.pitch, jump.source.loop));
    }

    static float kunai_after_a_second(float frame)
    {
        arena b = arena.Build();
        b.Fire(1, "KunaiThrow");
        // Math.Round(1 / frame) gives 60 frames at 1/60 and 20 at 1/20, so each run covers one
        // second of Time.time.
        for (int i = 0; i < System.Math.Round(1 / frame); i++)
        {
            PlayerLoop.Frame(frame);
        }
        Assert.Equal(95, S(b.sasuke).health);
        // Single throws unless exactly one shuriken component exists in the scene.
        return Object.FindObjectsOfType<shuriken>().Single().transform.position.x;
    }

    [Fact]
    public void kunai_flies_as_far_at_any_frame_time()
    {
        // Both frame lengths must land the kunai at 12.6 and deal the same 5 damage. This catches
        // movement or damage that scales with the frame count rather than with elapsed time.
        Assert.Equal(12.6f, kunai_after_a_second(1 / 60f), 2);
        Assert.Equal(12.6f, kunai_after_a_second(1 / 20f), 2);
    }

    // The rules the jobs rest on.

    [Fact]
    public void points_drain_after_3s_then_2s_and_slower_at_nine()
    {
        // The Hold counts sit just before and just after each drain time in the test's name. So
        // the drain must arrive within that window: not too early and not too late.
        a.Fire(1, "comboDamage");
        a.Fire(1, "comboDamage");
        a.Hold(175);
        Assert.Equal(2, S(a.naruto).Special_count);
        a.Hold(10);
        Assert.Equal(1, S(a.naruto).Special_count);
        a.Hold(115);
        Assert.Equal(1, S(a.naruto).Special_count);
        a.Hold(10);
        Assert.Equal(0, S(a.naruto).Special_count);
        points(1);
        // At nine points the same 700 frames drain nothing; the slower drain only shows after 40
        // more.
        a.Hold(700);
        Assert.Equal(9, S(a.naruto).Special_count);
        a.Hold(40);
        Assert.Equal(8, S(a.naruto).Special_count);
    }

    [Fact]
    public void shield_drops_after_4s_then_cools_down_3s()
    {
        // Each check is split around the time limit: the shield still holds at 230 frames and
        // drops by 250. A tap right after it drops is refused, while a tap after 180 more frames
        // is accepted.
        a.Hold(230, KeyCode.Keypad5);
        Assert.True(M(a.sasuke).blocking);
        a.Hold(20, KeyCode.Keypad5);
        Assert.False(M(a.sasuke).blocking || M(a.sasuke).Shield.activeSelf);
        Assert.True(S(a.sasuke).Can_Be_damaged);
        a.Hold(1);
        a.Hold(1, KeyCode.Keypad5);
        Assert.False(M(a.sasuke).blocking);
        a.Hold(180);
        a.Hold(1, KeyCode.Keypad5);
        Assert.True(M(a.sasuke).blocking);
    }

    [Fact]
    public void combo_drops_after_half_a_second_and_resets_after_the_third_hit()
    {
        a.Hold(1, KeyCode.J);
        a.Hold(25);
        Assert.Equal(1, M(a.naruto).combo_count);
        a.Hold(10);
        Assert.Equal(0, M(a.naruto).combo_count);
        for (int i = 0; i < 2; i++)
        {
            a.Hold(1, KeyCode.J);
            a.Hold(20);
        }
        Assert.Equal(2, M(a.naruto).combo_count);
        a.Hold(40);
        // Three quick hits, then 40 idle frames, still leave the count at 3, which then resets to
        // 0 within 25 more frames.
        for (int i = 0; i < 3; i++)
        {
            a.Hold(1, KeyCode.J);
            a.Hold(1);
        }
        a.Hold(40);
        Assert.Equal(3, M(a.naruto).combo_count);
        a.Hold(25);
        Assert.Equal(0, M(a.naruto).combo_count);
    }

    [Fact]
    public void energy_stays_within_0_and_max()
    {
        // A single frame clamps out-of-range energy: 150 becomes 100 and -5 becomes 0.
        S(a.naruto).Energy = 150;
        S(a.sasuke).Energy = -5;
        a.Hold(1);
        Assert.Equal((100f, 0f), (S(a.naruto).Energy, S(a.sasuke).Energy));
        // 99.95 plus five frames of charging must stop at exactly 100 rather than overshoot.
        S(a.naruto).Energy = 99.95f;
        a.Hold(5, KeyCode.S);
        Assert.Equal(100, S(a.naruto).Energy);
    }

    [Fact]
    public void jutsu_substitution_and_ultimates_need_their_energy()
    {
        S(a.naruto).Energy = 10;
        S(a.sasuke).Energy = 10;
        // Every energy-costing key for both players is pressed at once at 10 energy. None may
        // spend energy, set an animator trigger or show the clone.
        a.Hold(1, KeyCode.L, KeyCode.Q, KeyCode.I, KeyCode.Keypad6, KeyCode.Keypad7, KeyCode.Keypad8);
        Assert.Equal((10f, 10f), (S(a.naruto).Energy, S(a.sasuke).Energy));
        Assert.Empty(a.naruto.GetComponent<Animator>().triggers.Concat(a.sasuke.GetComponent<Animator>().triggers));
        Assert.False(M(a.naruto).clone.activeSelf);
    }

    [Fact]
    public void no_damage_while_not_damageable()
    {
        // Sasuke's substitution in the same frame makes him undamageable, so the shuriken leaves
        // him at 100 health.
        a.Hold(1, KeyCode.Keypad7, KeyCode.L);
        a.Fire(1, "Shuriken");
        a.Hold(10);
        Assert.Equal(100, S(a.sasuke).health);

        // The second case uses its own arena: naruto holds K before sasuke's chidori, and the AOE
        // must neither start the cutscene nor trigger the camera.
        arena b = arena.Build();
        b.Hold(2, KeyCode.K);
        b.Hold(1, KeyCode.K, KeyCode.Keypad8);
        b.Fire(2, "Chidori_AOE");
        Assert.False(S(b.naruto).In_CutScene);
        Assert.Empty(b.cutscene_cam.triggers);
    }
}
