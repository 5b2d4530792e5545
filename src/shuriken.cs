/*
 * Deals a fixed 5 damage to any character it hits other than parent_, unless that target can't
 * currently be damaged, and marks the hit as special.
 */
using UnityEngine;

public class shuriken : MonoBehaviour
{
    public GameObject parent_;
    private float hit_damage = 5f;


    private void OnCollisionEnter2D(Collision2D c)
    {
        if(c.gameObject.tag == "character" && c.gameObject != parent_)
        {
            stats1 enemy = c.transform.GetComponent<stats1>();
            if (enemy.Can_Be_damaged == true)
            {   
                enemy.special_Hit = true;
                enemy.TakeDamage(hit_damage);
            }
        }
    }
}
