/*
 * Turns one player's horizontal axis and jump key into Rigidbody2D velocity and animator
 * parameters, gated by stats and Movesets flags. Update toggles the cursor lock for player 1 on
 * LeftControl, then, if alive and allowed to move, runs Jump and Move. Jump only sets jumpstate to
 * 1; StartJump and StopJump supply and remove the upward force, and ground triggers return
 * jumpstate and fallstate to 0.
 */
using UnityEngine;

public class player_moving : MonoBehaviour
{
    public Vector2 move = Vector2.zero;
    public stats1 stats;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    public bool grounded;
    public float x;
    [SerializeField]
    public bool hasjumped;
    public float delay = .5f;
    private Movesets scrip; 

    private attacking attack_scrip;
    public int fallstate;
    //0 is ground
    //1 is falling
    public int jumpstate;
    //0 is ground
    //1 is jumping
    //2 is in air   

    public Audiomanager _audio;

    /// <summary>
    /// stats is looked up here, replacing any value assigned in the Inspector.
    /// </summary>
    private void Awake()
    {
        attack_scrip = GetComponent<attacking>();
        stats = GetComponent<stats1>();
        scrip = GetComponent<Movesets>();
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.LeftControl) && Cursor.visible && attack_scrip.player_num == 1)
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }
        else if (Input.GetKeyDown(KeyCode.LeftControl) && !Cursor.visible && attack_scrip.player_num == 1)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        if(!stats.is_Dead)
        {
            if (stats.canmove)
            { 
                Jump();
                Move();
                
            }
        }  
    }

    public void Move()
    {
        // Leaving the ground without a jump, or after StopJump, marks falling with gravityScale
        // 20; ground contact sets it back to 1.
        if (!grounded && jumpstate == 2)
        {
            fallstate = 1;
            stats.rb.gravityScale = 20;
        }
        if (!grounded && jumpstate == 0)
        {
            fallstate = 1;
            stats.rb.gravityScale = 20;
        }

        // hasjumped blocks another jump for 0.5 s after StopJump.
        if (hasjumped == true)
        {
            delay -= Time.deltaTime;
            if (delay <= 0)
            {
                hasjumped = false;
                delay = 0.5f;
            }
        }
        if (attack_scrip.player_num == 1)
       {
                if (!scrip.usingUlt)
                {
                    x = Input.GetAxisRaw("Horizontal");
                }
        }
        if (attack_scrip.player_num == 2)
        {
            if (!scrip.usingUlt)
            {
                x = Input.GetAxisRaw("Horizontal1");
            }
        }
            // Velocity comes from the vector built on the previous call, so input reaches the body
            // one frame later.
            stats.rb.velocity = move;
            // x is negated: x -1 with speed 5 gives velocity x +5.
            move = new Vector2(-x * stats.speed, stats.jumpforce);
            animator.SetFloat("Speed", x);
            animator.SetInteger("jumping", jumpstate);
            animator.SetInteger("falling", fallstate);


            // Matches Movesets, where rotation 0 faces right.
            if (x < 0f)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            if (x > 0f)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }
    }

    public void Jump()
    {   if(attack_scrip.player_num == 1)
        {
           if(Input.GetKey(KeyCode.W) && ! scrip.charging && jumpstate == 0 && !hasjumped && !scrip.blocking)
            {
                jumpstate = 1;
            }
        }
        if (attack_scrip.player_num == 2)
        {
            if (Input.GetKey(KeyCode.UpArrow) && !scrip.charging && jumpstate == 0 && !hasjumped && !scrip.blocking)
            {
                jumpstate = 1;
            }
        }
    }
    private void StartJump()
    {
        FindObjectOfType<Audiomanager>().Play(stats._name + "jump");
        stats.jumpforce = stats.jumpConst;
    }
    private void StopJump()
    {   
        // Only a jump in progress is ended; jumpstate 2 then lets Move treat leaving the ground as
        // falling.
        if (jumpstate == 1)
        {
            jumpstate = 2;
            stats.jumpforce = 0;
            hasjumped = true;
        }
    }
    /// <summary>
    /// Stay rather than Enter, so grounded is set again on each physics step while touching ground.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            grounded = true;
            stats.rb.gravityScale = 1;
            jumpstate = 0;
            fallstate = 0; 
            animator.SetBool("isGrounded", true);
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            grounded = false;
            animator.SetBool("isGrounded",false);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "ground")
        {
            grounded = false;
            animator.SetBool("isGrounded", false);
        }
    }
}
