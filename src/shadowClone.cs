/*
 * Catches another character the clone collides with: the target is stored, handed to Movesets as
 * enemy, stopped at speed 0 and marked in cutscene.
 */
using UnityEngine;

public class shadowClone : MonoBehaviour
{
    public Movesets naruto;
    public stats1 enemy_;
	private void OnCollisionEnter2D(Collision2D collision) {
		if(collision.gameObject.tag == "character" && collision.gameObject != naruto.gameObject) {
			enemy_ = collision.collider.GetComponent<stats1>();
			naruto.rasenganDetect = true;
            naruto.enemy = collision.collider.GetComponent<stats1>();
			naruto.enemy.speed = 0f;
			naruto.enemy.In_CutScene = true;
			
        }
    }
}
