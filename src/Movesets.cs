/*
 * Drives one fighter's special moves, blocking, charging, energy and melee combo through per-frame
 * timers and flags. Update runs the character cooldowns first, Nar or Sas as chosen by the stats
 * flags. It then runs block and Energy_Logic, and Attacking_Logic, which folds several state flags
 * into stats.canmove. Input is read by p1_controls or p2_controls, each ending in combo. Entry
 * moves such as ult or secondary only spend energy and set flags and triggers, while public
 * methods like Start_R, Chidori_AOE, Shuriken and Rasengan carry out the catch, spawn, damage or
 * cleanup.
 */
using UnityEngine;

public class Movesets : MonoBehaviour
{
    /// <summary>
    /// Own stats component; character flags, energy, movement permission and damage are read and
    /// written through it.
    /// </summary>
    public stats1 stats;
    /// <summary>
    /// Cleared when an ult is spent; Nar gives it back after rasenganCD, Sas after endult once
    /// enemyDetect is 1.
    /// </summary>
    public bool canUlt = true;
    public Game_manager manager;
    [SerializeField]
    private ParticleSystem ChargeEffect;
    public GameObject ChargeE;
    /// <summary>
    /// Set by a shadowClone collision with another character; Start_R needs it true to land the
    /// rasengan, and Fail_R acts only while it is false.
    /// </summary>
    public bool rasenganDetect;
    /// <summary>
    /// True from a caught Chidori_AOE until ChidoriHit; while set, player_moving stops reading
    /// horizontal input.
    /// </summary>
    public bool usingUlt;
    /// <summary>
    /// Works as a 0 or 1 gate: 0 lets Start_R and Chidori_AOE catch an enemy, and 1 starts the
    /// endult countdown in Sas, which sets it back to 0.
    /// </summary>
    public int enemyDetect;
    /// <summary>
    /// Seconds Sas waits after enemyDetect becomes 1 before giving canUlt back; restored to 2 each
    /// time.
    /// </summary>
    public float endult =2f;
    public Animator animator;
    /// <summary>
    /// Target of the current cutscene, set by shadowClone, clones_cutscene or Chidori_AOE and
    /// cleared to null by removeClones, ChidoriHit and Rasengan, so the damage methods must run
    /// before those.
    /// </summary>
    public stats1 enemy;
    /// <summary>
    /// Holds the Rigidbody2D of the most recently spawned projectile only.
    /// </summary>
    private Rigidbody2D rb;
    public player_moving move;

    //blocking//
    public bool blocking;
    /// <summary>
    /// True between charge and Stop_Charge; Energy_Logic refills energy while it holds.
    /// </summary>
    public bool charging;
    /// <summary>
    /// Gate for the next combo press; cleared by each hit and by raising the shield, restored on
    /// key release, block release or during the shield cooldown.
    /// </summary>
    public bool canAttack = true;
    public attacking scrip;
    // Attacking //
    public bool attacking;
    /// <summary>
    /// Window after hit 1 or 2 for the next press; when it runs out an unfinished chain returns to
    /// 0.
    /// </summary>
    private float interval = 0.5f;
    public bool c1;
    /// <summary>
    /// Runs the interval countdown in combo; set by hits 1 and 2 but not by hit 3.
    /// </summary>
    public bool hasAttacked;
    public bool c0 = true;
    public bool c2;
    /// <summary>
    /// False while the shield is up or spent and during cutscenes; the shieldcooldown branch in
    /// block or releasing the block key sets it true again.
    /// </summary>
    private bool canblock = true;
    public bool finishedCombo;
    /// <summary>
    /// Hits in the current chain, 0 to 3; any non-zero value makes using_combo true.
    /// </summary>
    public int combo_count;

    // Combos variables //
    public float baseInt = 0.5f;
    /// <summary>
    /// Seconds after the third hit before combo_count returns to 0.
    /// </summary>
    public float reset_combo = 1f;
    public bool reseting_combo;
    public bool using_combo;

    // in cutscene variables //
    public float rasenganCD = 3f;
    public GameObject clone;

    public GameObject kunai;
    public Transform kunai_pos;
    private GameObject kun;
    public bool usingClones;
    /// <summary>
    /// Laid out by clones_cutscene: the first at naruto_RasenganPos, every later one at
    /// naruto_RasenganPos2.
    /// </summary>
    public GameObject[] clones;
    public bool clone_rasengan_check;
    /// <summary>
    /// Set by Special_Ult on the Is_Naruto path; Nar then counts clone_use_reset down 4 seconds and
    /// clears Special_attack_movement_check.
    /// </summary>
    private bool clone_end;
    private float clone_use_reset = 4f;
    public GameObject shuriken;
    public bool usingSK;
    [SerializeField]
    private Vector2 tC;
    [SerializeField]
    private Vector2 bC;
    /// <summary>
    /// Seconds after a shuriken before usingSK clears and secondary can throw again.
    /// </summary>
    private float SK_Delay = 4f;
    public GameObject fireball;
    /// <summary>
    /// Seconds Sas waits once Fbspeed_Multiplier reaches 150 before the fireball burst is reset.
    /// </summary>
    public float Fb_speedCheck = 1.5f;
    /// <summary>
    /// Extra force added to each FlameJutsu launch; SpamFire adds 50 per call, so three calls reach
    /// the 150 that starts the Fb_speedCheck countdown.
    /// </summary>
    public float Fbspeed_Multiplier;
    public bool usingFB;
    /// <summary>
    /// Seconds after a fireball before usingFB clears.
    /// </summary>
    private float Fb_Delay = 4f;
    public Transform FbPoint;
    public bool usingFB_special;

    // Cutscene Positions //
    public Transform Chidori_Pos;
    public Transform Chi_Enemy_Pos;
    public Transform player_cutscene_Pos;
    public Transform naruto_RasenganPos;
    public Transform naruto_RasenganPos2;
    public Transform Nar_Enemy_Ras;
    public Transform enemy_Clone_Ras;

    //Energy cost//
    public float chidoriE = 70f;
    /// <summary>
    /// Has no initializer, so it stays 0 unless assigned, for example in the Inspector.
    /// </summary>
    public float flameJ_E;
    public float shuriken_E = 15f;
    public float rasenganE = 70f; //70

    /// <summary>
    /// True while the post-shield cooldown runs in block.
    /// </summary>
    private bool shieldCool;

    // Shield variables//
    public float shieldDuration = 4f;
    public float shieldcooldown = 3f;
    public GameObject Shield;

    // using special //
    public bool usingSpecial;
    /// <summary>
    /// Set when an ult starts; Attacking_Logic stops movement and revokes blocking while it holds,
    /// and Chidori_AOE, ChidoriHit, Fail_R or Rasengan clear it.
    /// </summary>
    public bool cutscene_movement_check;
    /// <summary>
    /// Set by the special-ult input; Nar clears it 4 s after the clones start, Sas when the
    /// fireball burst resets, and removeClones on cleanup.
    /// </summary>
    public bool Special_attack_movement_check;

    // Update is called once per frame
    private void Update()
    {
        // Each character branch runs only if its flag is set; the shared logic after them runs on
        // every frame.
        if (stats.Is_Naruto)
        {
            Nar();
        }
        if(stats.is_Sasuke)
        {
            Sas();
        }
        block();
        Energy_Logic();
        Attacking_Logic();
    }
    public void Nar()
    { 
        // Each of these timers runs only while its flag is set and restores its start value when
        // it expires, so the next use gets a full wait.
        if (clone_end)
        {
            clone_use_reset -= Time.deltaTime;
            if (clone_use_reset <= 0)
            {
                clone_end = false;
                Special_attack_movement_check = false;
                clone_use_reset = 4;
            }
        }
        if (!canUlt)
        {
            // Example: at 60 fps rasenganCD loses about 0.0167 per frame and reaches 0 after about
            // 180 frames.
            rasenganCD -= Time.deltaTime;
            if (rasenganCD <= 0)
            {
                rasenganCD = 3;
                canUlt = true;
            }
        }
        if(usingSK)
        {
            SK_Delay -= Time.deltaTime;
            if(SK_Delay <= 0)
            {
                usingSK = false;
                SK_Delay = 4;
            }
        }
    }
    public void Sas()
    {
        if(usingFB)
        {
            Fb_Delay -= Time.deltaTime;
            if(Fb_Delay <= 0)
            {
                usingFB =false;
                Fb_Delay = 4;
            }
        }
        // Reached after three SpamFire calls (3 × 50 = 150); one or two calls alone never start
        // this reset.
        if(Fbspeed_Multiplier >= 150)
        { 
            Fb_speedCheck -= Time.deltaTime;
            if(Fb_speedCheck <= 0)
            {
                usingFB_special = false;
                Fbspeed_Multiplier = 0;
                Special_attack_movement_check = false;
                Fb_speedCheck = 1.5f;
            }
        }
        // canUlt comes back here only after endult, which starts once Chidori_AOE or ChidoriHit
        // sets enemyDetect to 1.
        if (enemyDetect == 1)
        {
            endult -= Time.deltaTime;
            if(endult <= 0)
            {
                endult = 2f;
                canUlt = true;
                enemyDetect = 0;
            }
        }
        

    }
    private void Attacking_Logic()
    {
        // After the third hit the int trigger is set on each frame until reset_combo runs out,
        // then the chain returns to 0.
        if(reseting_combo)
        {
            animator.SetTrigger("int");
            reset_combo -= Time.deltaTime;
            if(reset_combo <= 0)
            {
                reset_combo = 1;
                combo_count = 0;
                reseting_combo = false;
            }
        }

        // using_combo mirrors combo_count on each frame; the charge and block inputs read it.
        if (combo_count == 0)
        {
            using_combo = false;
        }
        if (combo_count != 0)
        {
            using_combo = true;
        }

        // Any one of these flags freezes movement, and canmove returns as soon as all are false,
        // so each path must clear its own flag.
        if (blocking || charging || cutscene_movement_check || usingSpecial||Special_attack_movement_check)
        {
            stats.canmove = false;

        }
        else
        {   
            stats.canmove =true;
        }

        // While a cutscene lasts canblock is forced false on each frame, which also keeps the
        // shieldDuration countdown in block running.
        if(cutscene_movement_check)
        {
            canblock = false;
        }
    }
	private void Energy_Logic() {
		// Clamps Energy into 0..maxEnergy before charging adds to it.
		if (stats.Energy >= stats.maxEnergy) {
			stats.Energy = stats.maxEnergy;
        }
		if (stats.Energy <= 0) {
			stats.Energy = 0;
        }

		// Charging adds 10 per second: from 40 with maxEnergy 100 it takes 6 s to fill, and the
		// inner clamp caps any overshoot in that same frame.
		if (charging && stats.Energy <stats.maxEnergy) {
			stats.Energy += 10f * Time.deltaTime;
			if (stats.Energy >= stats.maxEnergy) {
				stats.Energy = stats.maxEnergy;
            }
        }

    }
    public void ult()
    {
        // Does nothing while this fighter is in a cutscene. Each branch needs canUlt and enough
        // energy, spends it, then starts the animation; the catch itself happens later in Start_R
        // or Chidori_AOE.
        if (!stats.In_CutScene)
            { 
            if (stats.Is_Naruto)
	        {
                if (canUlt && stats.Energy >= rasenganE)
                {
                    stats.Energy -= rasenganE;
                    canUlt = false;
                    cutscene_movement_check = true;
                    animator.SetTrigger("Start_R");
                    // Shows the clone whose collision sets rasenganDetect through shadowClone;
                    // Start_R and Fail_R hide it again.
                    clone.SetActive(true);
                }
            }
            if (stats.is_Sasuke)
            {
                if (canUlt && stats.Energy >= chidoriE)
	            {
                    stats.Energy -= chidoriE;
                    canUlt = false;
                    cutscene_movement_check = true;
                    animator.SetTrigger("chidori");
                }
            }
        }
    }
    public void secondary()
    {
       // Each branch is refused while its own flag is set, so another throw waits for SK_Delay or
       // Fb_Delay in Nar or Sas; usingSpecial freezes movement until Shuriken or FlameJutsu clears
       // it.
       if(stats.Is_Naruto)
       {
            if (stats.Energy >= shuriken_E && !usingSK)
            {
                stats.Energy -= shuriken_E;
                animator.SetTrigger("shuriken");
                FindObjectOfType<Audiomanager>().Play("narutoSK");
                usingSpecial = true;
                usingSK = true;
            }
       }
       if(stats.is_Sasuke)
        {
            if(stats.Energy >= flameJ_E && !usingFB)
            {
                animator.SetTrigger("fireballJutsu");
                FindObjectOfType<Audiomanager>().Play("firestyle");
                stats.Energy -= flameJ_E;
                usingSpecial =true;
                usingFB = true;
            }
        }
    }
 
    public void block()
    {
        // Invulnerability follows the blocking flag; it is restored when the shield times out or
        // the key is released.
        if(blocking)
        {
            stats.Can_Be_damaged = false;
        }
        // canblock turns false the moment the shield goes up, so the shield lasts at most
        // shieldDuration, 4 s, even if the key stays held.
        if (!canblock)
        {
            shieldDuration -= Time.deltaTime;
            if (shieldDuration <= 0)
            {
                animator.SetBool("blocking", false);
                blocking = false;
                shieldCool = true;
                Shield.SetActive(false);
                stats.Can_Be_damaged = true;
            }
        }

        // During the cooldown canAttack is forced true on each frame; after 3 s blocking is
        // allowed again and both timers are restored.
        if (shieldCool)
        {
            canAttack = true;
            shieldcooldown -= Time.deltaTime;
            if (shieldcooldown <= 0)
            {
                canblock = true;
                shieldCool = false;
                shieldcooldown = 3f;
                shieldDuration = 4f;
            }
        }
        
    }
    public void combo()
    {
        // Only player 1 reads J here, and nothing runs while being comboed. One press can't
        // advance two steps in one frame, because each step sets canAttack false and only a key
        // release restores it.
        if(scrip.player_num == 1 && !stats.getting_comboed)
        {
            if (combo_count == 0 && Input.GetKeyDown(KeyCode.J) && canAttack)
            {
                combo_count = 1;
                canAttack = false;
                animator.SetTrigger("atk1");
                attacking = true;
                hasAttacked = true;
            }
            if (combo_count == 1 && Input.GetKeyDown(KeyCode.J) && canAttack)
            {
                combo_count = 2;
                canAttack = false;
                // Restarting interval gives hit 3 a fresh window after hit 2.
                interval = baseInt;
                animator.SetTrigger("atk2");
                attacking = true;
                hasAttacked = true;
            }
            if (combo_count == 2 && Input.GetKeyDown(KeyCode.J) && canAttack)
            {
                combo_count = 3;
                canAttack = false;
                animator.SetTrigger("atk3");
                attacking = true;
                // Hit 3 ends the chain through reseting_combo in Attacking_Logic rather than
                // through interval.
                reseting_combo = true;
            }
            if (Input.GetKeyUp(KeyCode.J))
            {
                attacking = false;
                canAttack = true;
            }
            // Example: after hit 1, with no press for baseInt (0.5 s), combo_count drops to 0 and
            // the int trigger fires; at count 3 neither reset applies.
            if (hasAttacked)
            {
                interval -= Time.deltaTime;
                if (interval <= 0)
                {
                    hasAttacked = false;
                    interval = baseInt;
                    if (combo_count == 1)
                    {
                        animator.SetTrigger("int");
                        combo_count = 0;
                    }
                    if (combo_count == 2)
                    {
                        animator.SetTrigger("int");
                        combo_count = 0;
                    }
                }
            }
          
         
        }
    
        // Same chain for player 2 on Keypad4, sharing the same counters and timers.
        if (scrip.player_num == 2 && !stats.getting_comboed)
        {
            if (combo_count == 0 && Input.GetKeyDown(KeyCode.Keypad4) && canAttack)
            {
                combo_count = 1;
                canAttack = false;
                animator.SetTrigger("atk1");
                attacking = true;
                hasAttacked = true;
            }
            if (combo_count == 1 && Input.GetKeyDown(KeyCode.Keypad4) && canAttack)
            {
                combo_count = 2;
                canAttack = false;
                interval = baseInt;
                animator.SetTrigger("atk2");
                attacking = true;
                hasAttacked = true;
            }
            if (combo_count == 2 && Input.GetKeyDown(KeyCode.Keypad4) && canAttack)
            {
                combo_count = 3;
                canAttack = false;
                animator.SetTrigger("atk3");
                attacking = true;
                reseting_combo = true;
            }
            if (Input.GetKeyUp(KeyCode.Keypad4))
            {
                attacking = false;
                canAttack = true;
            }
            if (hasAttacked)
            {
                interval -= Time.deltaTime;
                if (interval <= 0)
                {
                    hasAttacked = false;
                    interval = baseInt;
                    if (combo_count == 1)
                    {
                        animator.SetTrigger("int");
                        combo_count = 0;
                    }
                    if (combo_count == 2)
                    {
                        animator.SetTrigger("int");
                        combo_count = 0;
                    }
                }
            }
        }
    }
    public void charge()
    {
        // Plays the clip named by the character's _name followed by "charge"; the energy gain
        // itself happens in Energy_Logic.
        FindObjectOfType<Audiomanager>().Play(stats._name + "charge");
        charging = true;
        animator.SetBool("charging", true);
        ChargeE.SetActive(true);
        ChargeEffect.Play();
    }
    public void Stop_Charge()
    {
        charging = false;
        animator.SetBool("charging", false);
        ChargeE.SetActive(false);
        ChargeEffect.Stop();
    }

    
    public void p1_controls()
    {
        // While being comboed, only combo is reached, and it checks getting_comboed itself.
        if(!stats.getting_comboed)
        {
            // Uses GetKey, so holding E fires as soon as CanUseSpecial_Ult turns true; player 2
            // uses GetKeyDown.
            if (stats.CanUseSpecial_Ult && Input.GetKey(KeyCode.E))
            {
                stats.Special_count = 0;
                stats.CanUseSpecial_Ult= false;
                Special_attack_movement_check = true;
                Special_Ult();

            }
            if (Input.GetKeyUp(KeyCode.S) && charging)
            {
                Stop_Charge();
            }

            // Charging needs standing on the ground, not jumping, with no combo, attack, block or
            // cutscene in progress.
            if (Input.GetKeyDown(KeyCode.S) && !cutscene_movement_check && !using_combo && !attacking && !blocking && move.jumpstate == 0&& move.grounded)
            {
                charge();
            }
            if (move.jumpstate == 0 && Input.GetKeyDown(KeyCode.I) && !attacking && !blocking)
            {
                ult();
            }
            if (move.jumpstate == 0 && Input.GetKeyDown(KeyCode.L) && !attacking)
            {
                secondary();
            }
            // Raising the shield also clears canblock, which starts the shieldDuration countdown
            // in block.
            if (move.jumpstate == 0 && Input.GetKeyDown(KeyCode.K) && !cutscene_movement_check && !using_combo && canblock  && !attacking && !charging && !blocking && move.grounded)
            {
                animator.SetBool("blocking", true);
                blocking = true;
                canAttack = false;
                canblock = false;
                Shield.SetActive(true);
            }

            // Releasing restores both timers at once, so a released block can be raised again
            // without waiting out the cooldown.
            if (Input.GetKeyUp(KeyCode.K) && blocking)
            {
                animator.SetBool("blocking", false);
                blocking = false;
                canblock = true;
                canAttack = true;
                shieldcooldown = 3f;
                shieldDuration = 4f;
                Shield.SetActive(false);
                stats.Can_Be_damaged = true;
            }

            
        }
        combo();
    }
    public void p2_controls()
    {
        if(!stats.getting_comboed)
        {
            if (stats.CanUseSpecial_Ult && Input.GetKeyDown(KeyCode.Keypad9))
            {
                stats.Special_count = 0;
                stats.CanUseSpecial_Ult = false;
                Special_attack_movement_check = true;
                Special_Ult();
            }
            // Unlike player 1, secondary here also needs grounded.
            if (move.jumpstate == 0 && Input.GetKeyDown(KeyCode.Keypad6) && !attacking && move.grounded)
            {
                secondary();
            }
            if (move.jumpstate == 0 && Input.GetKeyDown(KeyCode.Keypad5) && !cutscene_movement_check && !using_combo && canblock  && !attacking  && !charging && !blocking && move.grounded)
            {
                animator.SetBool("blocking", true);
                blocking = true;
                canAttack = false;
                canblock = false;
                Shield.SetActive(true);
            }

            if (Input.GetKeyUp(KeyCode.Keypad5) && blocking)
            {
                animator.SetBool("blocking", false);
                blocking = false;
                canblock = true;
                canAttack = true;
                shieldcooldown = 3f;
                stats.Can_Be_damaged = true;
                shieldDuration = 4f;
                Shield.SetActive(false);
            }
            // Unlike p1_controls, ult here is not refused while blocking.
            if (move.jumpstate == 0 && Input.GetKeyDown(KeyCode.Keypad8) && !attacking)
            {
                ult();
            }
            if (Input.GetKeyDown(KeyCode.DownArrow) && !cutscene_movement_check && !using_combo && move.grounded &&  !attacking && !blocking && move.jumpstate == 0)
            {
                charge();
            }
            if (Input.GetKeyUp(KeyCode.DownArrow) && charging)
            {
                Stop_Charge();
            }
        }    
        combo();
    }
    
    public void Special_Ult()
    {
        if (stats.Is_Naruto)
        {
            // Snaps this fighter to player_cutscene_Pos facing rotation 0; clone_end starts the 4
            // s timer in Nar.
            transform.position = player_cutscene_Pos.position;
            transform.rotation = Quaternion.Euler(0, 0, 0);
            animator.SetTrigger("clones");
            clone_end = true;
        }
        if (stats.is_Sasuke)
        {
            // Schedules SpamFire at 0, 1 and 2 seconds; each call adds 50 to Fbspeed_Multiplier,
            // reaching the 150 that Sas checks.
            for(int i = 0; i < 3 ;++i)
            {   
                Invoke("SpamFire", i);
            }
        }
    }

    public void clones_cutscene(stats1 E)
    {
        // Places the given enemy at enemy_Clone_Ras facing rotation 0 and turns on every clone
        // facing 180, the first at one position and the rest at another; enemy must stay set until
        // cloneDamage and removeClones run.
        int count = 0;
        enemy = E;
        enemy.transform.position = enemy_Clone_Ras.position;
        enemy.transform.rotation = Quaternion.Euler(0, 0, 0);
        usingClones = true;
        foreach (GameObject g in clones)
        {
            g.SetActive(true);
            if (count > 0)
            {
                g.transform.position = naruto_RasenganPos2.position;
            }
            else
            {
                g.transform.position = naruto_RasenganPos.position;
            }
            g.transform.rotation = Quaternion.Euler(0, 180, 0);
            count++;
        }
        animator.SetTrigger("clone_R");
    }
    public void cloneDamage()
    {   
        // Deals 7.5 times this fighter's damage: with damage 4 that is 30.
        enemy.TakeDamage(stats.damage*7.5f);
        enemy.animator.SetTrigger("Very_hurt");
        FindObjectOfType<Audiomanager>().Play(enemy._name + "veryhurt");
        FindObjectOfType<Audiomanager>().Play("rasengan");
    }
    public void removeClones()
    {
        // Enemy cleanup runs only after clones_cutscene has set usingClones; enemy is set to null
        // in either case.
        if(usingClones)
        {
            foreach(GameObject g in clones)
            {
                g.SetActive(false);
            }
            enemy.In_CutScene = false;
            // Restores the enemy's jump and speed from their base values; shadowClone sets speed
            // to 0 on contact.
            enemy.jumpConst = enemy.baseJump;
            enemy.speed =  enemy.baseSpeed;
            usingClones = false;
            Special_attack_movement_check = false;
        }
        enemy = null;
    }
    public void SpamFire()
    {
        // Raises the force bonus and starts the fireball animation; the projectile itself is
        // spawned by FlameJutsu.
        Fbspeed_Multiplier += 50f;
        usingFB_special = true;
        FindObjectOfType<Audiomanager>().Play("firestyle");
        animator.SetTrigger("fireballJutsu");
    }
    public void Shuriken()
    {
        // Spawns a copy at the template shuriken's own position, pushes it sideways by facing and
        // destroys it after 2 s; clearing usingSpecial lets the fighter move again.
        float _force = 350f;
        GameObject rend = Instantiate(shuriken, shuriken.transform.position, transform.rotation);
        rend.SetActive(true);
        rb = rend.GetComponent<Rigidbody2D>();
        // Facing is read from the quaternion's y component: rotation 0 gives y 0 and a push right,
        // 180 degrees about y gives y 1 and a push left.
        if (transform.rotation.y == 0)
        {
            rb.AddForce(Vector2.right * _force);
        }
        else
        {
            rb.AddForce(Vector2.left * _force);
        }
        Destroy(rend, 2f);
        usingSpecial= false;
    }
    public void FlameJutsu()
    {
        FindObjectOfType<Audiomanager>().Play("fbjutsu");
        // Fbspeed_Multiplier adds to the base 600: 650 after one SpamFire, 750 after three, until
        // Sas resets the bonus to 0.
        float _force = 600f + Fbspeed_Multiplier;
        GameObject rend = Instantiate(fireball, FbPoint.position, transform.rotation);
        rend.SetActive(true);
        rb = rend.GetComponent<Rigidbody2D>();
        if (transform.rotation.y == 0)
        {
            rb.AddForce(Vector2.right * _force );
        }
        else
        {
            rb.AddForce(Vector2.left * _force);
        }
        Destroy(rend, 7f);
        usingSpecial =false;
    }
    

    public void Chidori_AOE()
    {
        // Looks for other characters in a 4 by 1 box centred on this fighter.
        tC = new Vector2(transform.position.x, transform.position.y);
        bC = new Vector2(4f,1);
        Collider2D[] check = Physics2D.OverlapBoxAll(tC,bC,0);
        if (check != null)
        {
            // enemyDetect is set only after the loop, so every qualifying character in the box
            // passes its check, and enemy holds the last one.
            foreach (Collider2D c in check)
            {
                if (c.tag == "character" && c.gameObject != gameObject)
                {
                    enemy = c.GetComponent<stats1>();
                        if (enemy != null && enemyDetect == 0)
                        {
                        // A target is caught only while it can be damaged, so a blocking enemy is
                        // not pulled in.
                        if (enemy.Can_Be_damaged == true && !stats.In_CutScene)
                        {
                            enemy.In_CutScene = true;
                            enemy.canmove = false;
                            transform.position = Chidori_Pos.position;
                            Transform Ct = enemy.GetComponent<Transform>();
                            Ct.rotation = Quaternion.Euler(0, 180, 0);
                            transform.rotation = Quaternion.Euler(0, 0, 0);
                            Ct.position = Chi_Enemy_Pos.position;
                            animator.SetTrigger("ChidoriHit");
                            // usingUlt stops player_moving from reading input until ChidoriHit
                            // clears it.
                            usingUlt = true;
                            manager.Cutscene_Cam("chidori");
                        }
                    }

                }
            }
        }
        // The fail trigger only without a hit; enemyDetect = 1 starts the endult timer in Sas()
        // either way.
        if (!usingUlt)
        {
            animator.SetTrigger("chidoriFail");
        }
        enemyDetect = 1;
        cutscene_movement_check = false;
    }
    public void chidoriRun()
    {
        // An input of -1 becomes a rightward velocity of 5.5 because player_moving negates x;
        // usingUlt keeps this value from being overwritten.
        move.x = -1;
        stats.speed = 5.5f;
        FindObjectOfType<Audiomanager>().Play("chidori");
    }
    public void chidoriDamage()
    {
        FindObjectOfType<Audiomanager>().Play(enemy._name + "veryhurt");
        enemy.animator.SetTrigger("Very_hurt");
        // 15 times this fighter's damage: damage 4 gives 60.
        enemy.TakeDamage(stats.damage*15f);
    }
    public void ChidoriHit()
    {
        // Ends the dash and hands control back to both fighters; enemyDetect 1 lets Sas return
        // canUlt after endult.
        move.x = 0;
        enemy.canmove = true;
        stats.speed = stats.baseSpeed;
        enemyDetect = 1;
        cutscene_movement_check = false;
        enemy.In_CutScene = false;
        enemy = null;
        usingUlt = false;
    }
    public void Start_R()
    {
        
        // Lands only when a clone touched an enemy and no catch is already recorded; the enemy
        // goes to Nar_Enemy_Ras facing 0 and this fighter to naruto_RasenganPos facing 180.
        if (rasenganDetect && enemyDetect == 0)
        {
            if(enemy.Can_Be_damaged == true && !stats.In_CutScene)
            {
                enemy.canmove = false;
                transform.position = naruto_RasenganPos.position;
                Transform Ct = enemy.GetComponent<Transform>();
                Ct.rotation = Quaternion.Euler(0, 0, 0);
                transform.rotation = Quaternion.Euler(0, 180, 0);
                Ct.position = Nar_Enemy_Ras.position;
                clone.SetActive(false);
                manager.Cutscene_Cam("rasengan");
                animator.SetTrigger("rasengan");
                // Blocks a second catch until Rasengan resets it to 0.
                enemyDetect = 1;
                FindObjectOfType<Audiomanager>().Play("massiverasengan");
            }
        }
	}

	public void Fail_R() {
        // Acts only when no clone touched an enemy; it hides the clone and frees movement through
        // cutscene_movement_check.
        if(!rasenganDetect)
        {
            clone.SetActive(false);
            animator.SetTrigger("Fail_R");
            rasenganDetect = false;
            cutscene_movement_check = false;

        }

	}
    public void Rasengan()
    {
        // Deals 15 times damage, then undoes the catch: the enemy moves at base speed again, both
        // detect flags reset and enemy is cleared.
        FindObjectOfType<Audiomanager>().Play(enemy._name + "veryhurt");
        enemy.animator.SetTrigger("Very_hurt");
        enemy.TakeDamage(stats.damage*15f);
        cutscene_movement_check = false;
        enemy.canmove = true;
        enemy.speed = enemy.baseSpeed;
        rasenganDetect = false;
        enemyDetect = 0;
        enemy.In_CutScene = false;
        enemy = null;
    }
    public void KunaiThrow()
    {
        // Spawns at the template kunai's own transform and pushes right with 600 whatever the
        // facing; each call replaces kun and rb.
        float _force = 600f;
        kun = Instantiate(kunai, kunai.transform.position, kunai.transform.rotation);
        kun.SetActive(true);
        rb = kun.GetComponent<Rigidbody2D>();
        rb.AddForce(Vector2.right * _force);
        Destroy(kun, 2.2f);
    }
}
