/*
 * Holds one fighter's health, energy and special points, shows them on that player's sliders and
 * point sprite, and handles hit recovery, death and a substitution teleport. Update runs hit
 * recovery, then death and substitution input, then the UI, then name and indicator setup, every
 * frame. FixedUpdate only decays special points. The player_num on the attacking component on the
 * same object picks which sliders, sprites, indicator and key belong to this fighter.
 */
using UnityEngine;
using UnityEngine.UI;

public class stats1 : MonoBehaviour
{
    //Unity Assignables
    public float jumpforce;

    [Space(10)]
    public Slider p1_H;
    public Slider p1_E;
    public Slider p2_H;
    public Slider p2_E;
    Slider p_E;
    Slider p_H;

    [Space(10)]
    Transform sub_point;
    public Transform Sub_point1;

    [HideInInspector]
    public bool is_Sasuke;
    [HideInInspector]
    public bool Is_Naruto;
    public bool is_Dead;

    //Attacking script
    attacking scrip;

    //Main vars
    public bool In_CutScene;
    public float baseJump = 6;
    public float jumpConst = 6;
    public float Sub_energy = 25;
    public float health = 100;
    public float damage = 2;
    public float speed = 3;
    public float Energy = 100;
    public float base_Damage = 10;
    public float baseSpeed = 3;
    public float maxEnergy = 100;
    public float maxHealth = 100;
    public bool canAttack = true;
    public bool Can_Be_damaged = true;
    public bool getting_hit;
    public bool getting_comboed;
    public float damage_taken_delay = 0.3f;
    public bool hit_check;
    public bool canmove = true;

    [Space(10)]
    //Special Bar
    public bool CanUseSpecial_Ult;
    public bool special_Hit;
    public int Special_count;
    public Image P1_points;
    public Image P2_points;
    public Image[] P1_points_ui;
    public Image[] P2_points_ui;
    public int max_sp = 1;
    public bool Just_Got_point;
    public bool short_ponts_delay;
    public float point_decrease_delay = 3f;

    [Space(10)]
    public GameObject player_indicator1;
    public GameObject player_indicator2;

    //Animations
    public Animator animator;
    public Rigidbody2D rb;

    /// <summary>
    /// Components are cached here because Update reads scrip.player_num every frame.
    /// </summary>
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        scrip = GetComponent<attacking>();
    }

    private void Update()
    {
            hit_Logic();
            Death_Logic();
            Ui_bars();
            Character_logic();
    }

    private void Start()
    {
        sub_point = Sub_point1;
    }

   
    /// <summary>
    /// Runs every frame. _name stays empty unless the object is one of the two named clones, and
    /// sound names are built from it.
    /// </summary>
    void Character_logic()
    {
        if (this.gameObject.name == "sasuke1(Clone)")
        {
            is_Sasuke = true;
            _name = "sasuke";
        }
        else if(this.gameObject.name == "naruto1(Clone)")
        {
            Is_Naruto = true;
            _name = "naruto";
        }

        if (scrip.player_num == 1)
        {
            player_indicator1.SetActive(true);
        }

        if (scrip.player_num == 2)
        {
            player_indicator2.SetActive(true);
        }
        
    }

    private void FixedUpdate()
    {
        
        Special_Points_Logic();
     
    }

    public string _name = "";

    /// <summary>
    /// Time.deltaTime inside FixedUpdate gives the fixed step. Dividing by max_sp makes a full bar
    /// of 9 decay four times slower. A first point drops after about 3 s at normal rate (12 s when
    /// full), then each further point after 2 s (8 s). The decrement is checked before the
    /// subtraction, so it lands one step after the delay crosses zero.
    /// </summary>
    void Special_Points_Logic()
    {
        if(point_decrease_delay <= 0)
        {
            Special_count--;
            short_ponts_delay = true;
        }
        point_decrease_delay -= (Time.deltaTime/max_sp);

        // Just_Got_point is not set in this class; raising it restarts the 3 s wait.
        if (Just_Got_point)
        {
            point_decrease_delay = 3f;
            Just_Got_point = false;
        }

        if (short_ponts_delay)
        {
            point_decrease_delay = 2f;
            short_ponts_delay = false;
        }

        if(Special_count < 9)
        {
            max_sp = 1;
        }

        // This clamps the count to 9. CanUseSpecial_Ult is set at 9 but is not cleared anywhere in
        // this class.
        if (Special_count >= 9)
        {
            Special_count = 9;
            max_sp = 4;
        }

        if(Special_count == 9)
        {
            CanUseSpecial_Ult = true;
        }

        if(Special_count <= 0)
        {
            Special_count = 0;
        }
    }

    /// <summary>
    /// After a hit ends (getting_hit false with hit_check still set), it waits 0.3 s, then clears
    /// the combo state and restores movement. End_combo runs after getting_comboed is cleared, so
    /// it always resets speed here.
    /// </summary>
    void hit_Logic()
    {
        if(getting_hit == false)
        {
            if(hit_check == true)
            {
                damage_taken_delay -= Time.deltaTime;
                if (damage_taken_delay <= 0)
                {
                    damage_taken_delay = 0.3f;
                    getting_comboed = false;
                    hit_check = false;
                    canmove = true; 
                    End_combo();

                }
            }
        }
    }
   
    void Ui_bars()
    {
        if(scrip.player_num == 1)
        {
            p_E = p1_E;
            p_H = p1_H;

            // The point sprite is copied from the array entry whose index equals Special_count.
            // For a count of 3, entry 3 is shown; a count at or beyond the array length changes
            // nothing.
            for (int i = 0; i < P1_points_ui.Length; i++)
            {
                if (i == Special_count)
                {
                    P1_points.sprite = P1_points_ui[i].sprite;
                }
            }
        }

        if(scrip.player_num == 2)
        {
            p_E = p2_E;
            p_H = p2_H;

            for (int i = 0; i < P2_points_ui.Length; i++)
            {
                if (i == Special_count)
                {
                    P2_points.sprite = P2_points_ui[i].sprite;
                }
            }
        }


    

        p_E.value = Energy;
        p_H.value = health;

        p_E.maxValue = maxEnergy;
        p_E.minValue = 0;

        p_H.maxValue = maxHealth;
        p_H.minValue = 0;

    }

    /// <summary>
    /// Die sets is_Dead once health reaches 0. From then on energy and health are forced to 0 every
    /// frame and the fighter cannot be damaged. Substitution input is polled only while alive and
    /// outside a cutscene.
    /// </summary>
    void Death_Logic()
    {
        if (is_Dead == false)
        {
            Die();
        }

        if (is_Dead)
        {

            Energy = 0;
            health = 0;

            Can_Be_damaged = false;

        }

        if (is_Dead == false)
        {
            if(In_CutScene == false)
            {
                Substitute();
            }
        }
    }

    public void Substitute()
    {
        // Player 1 uses Q and player 2 uses keypad 7. Each costs Sub_energy: with 30 energy and a
        // cost of 25, 5 is left; with 20 nothing happens.
        if (Input.GetKeyDown(KeyCode.Q) && scrip.player_num == 1 && In_CutScene == false)
        {
            if (Energy >= Sub_energy)
            {
                animator.SetTrigger("Sub");
                Can_Be_damaged = false;
                Energy -= Sub_energy;
                // The fighter cannot be damaged for the 0.5 s until Sub teleports it and restores
                // damage.
                Invoke("Sub", 0.5f);
            }
        }

        if (Input.GetKeyDown("[7]") && scrip.player_num == 2 && In_CutScene == false)
        {
            if (Energy >= Sub_energy)
            {
                animator.SetTrigger("Sub");
                Can_Be_damaged = false;
                Energy -= Sub_energy;
                Invoke("Sub", 0.5f);
            }
        }


    }

    void Sub()
    {
        transform.position = sub_point.position;
        Can_Be_damaged = true;
    }
       
    public void SpeedBack() 
    {
        speed = baseSpeed;
    }

    /// <summary>
    /// The parameter hides the damage field. Health drops on every call, but the Damaged animation
    /// runs only for flagged hits. The speed set to 0 is restored by SpeedBack at once, so speed
    /// ends at baseSpeed.
    /// </summary>
    public void TakeDamage(float damage)
    {
        if(getting_hit == true || special_Hit == true)
        {
            speed = 0;

            animator.SetTrigger("Damaged");
            SpeedBack();
            special_Hit = false;
            

        }
        health -= damage;  
    }

    public void play_hurt_sound()
    {
        // The integer overload excludes the upper bound, so soundnumber is 1 or 2, giving names
        // such as "sasukehurt2".
        int soundnumber = Random.Range(1, 3);
        FindObjectOfType<Audiomanager>().Play(_name + "hurt" + soundnumber.ToString());
    }

    void Die()
    {
        if(health <= 0)
        {
            FindObjectOfType<Audiomanager>().Play(_name + "veryhurt");
            animator.SetTrigger("Dead");
            is_Dead = true; 
        }
    }

    /// <summary>
    /// Speed is restored only once the combo flag is cleared.
    /// </summary>
    public void End_combo()
    {
        if (getting_comboed == false)
            speed = baseSpeed;
    }

}
