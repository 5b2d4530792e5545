using UnityEngine;

/// <summary>
/// Holds the player number, runs that player's controls each frame, and lands the combo's hits;
/// the atk1..atk3 clips call comboDamage.
/// </summary>
public class attacking : MonoBehaviour
{
    public int player_num;
    private Movesets scrip;
    private stats1 stats;

    private void Awake()
    {
        scrip = GetComponent<Movesets>();
        stats = GetComponent<stats1>();
    }

    void Update()
    {
        if (player_num == 1)
        {
            scrip.p1_controls();
        }
        if (player_num == 2)
        {
            scrip.p2_controls();
        }
    }

    public void comboDamage()
    {
        // Box 2 wide and 1 tall centred on the fighter; the first other character found takes the hit.
        Collider2D[] check = Physics2D.OverlapBoxAll(new Vector2(transform.position.x, transform.position.y), new Vector2(2f, 1), 0);
        foreach (Collider2D c in check)
        {
            if (c.tag == "character" && c.gameObject != gameObject)
            {
                stats1 enemy = c.GetComponent<stats1>();
                // A shielded fighter takes nothing and gives no point.
                if (enemy.Can_Be_damaged == true)
                {
                    enemy.getting_hit = true;
                    enemy.getting_comboed = true;
                    enemy.hit_check = true;
                    enemy.TakeDamage(stats.damage);
                    // Cleared at once so hit_Logic's 0.3s recovery starts counting.
                    enemy.getting_hit = false;
                    stats.Special_count++;
                    stats.Just_Got_point = true;
                }
                break;
            }
        }
    }
}
