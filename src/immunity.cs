/*
 * Makes the ship briefly untouchable. Start disables the shield and armor colliders and schedules
 * rebokeImmunity after immuneTime. Meanwhile FixedUpdate fades the sprite's alpha between 1 and
 * 0.5, changing it by delta each step. rebokeImmunity re-enables the colliders, restores full
 * alpha and removes only this component.
 */
using UnityEngine;

public class immunity : MonoBehaviour {

	public CircleCollider2D shipShields;
	public PolygonCollider2D shipArmor;
	public float immuneTime;
	public float delta;
	
	Color color;
	float alpha;
	bool raiseAlpha;
	bool switchAlpha;
	
	PlayerManager playerManager;
	
	// Use this for initialization
	void Start () {
		playerManager = FindObjectOfType<PlayerManager>();
		
		color = GetComponent<SpriteRenderer>().color;
		
		alpha = 1;
		raiseAlpha = false;
		switchAlpha = true;
		
		grantImmunity();
		Invoke("rebokeImmunity", immuneTime);
	}
	
	void FixedUpdate () {
		blink();
	}
	
	private void blink () {
		if (switchAlpha) {
			if (raiseAlpha) {
				alpha += delta;
				color.a = alpha;
				GetComponent<SpriteRenderer>().color = color;
		  		if (alpha >= 1) {
		  			raiseAlpha = false;
		  		}
	  		}
	  		else {
	  			alpha -= delta;
				color.a = alpha;
				GetComponent<SpriteRenderer>().color = color;
	  			// Example: delta 0.1 steps alpha through 1, 0.9 and so on to about 0.5, then back
	  			// up; float steps may stop just past either bound.
	  			if (alpha <= 0.5) {
	  				raiseAlpha = true;
	  			}
	  		}
  		}
	}
	
	private void grantImmunity () {
		shipShields.enabled = false;
		shipArmor.enabled = false;
	}
	
	private void rebokeImmunity () {
		shipShields.enabled = true;
		shipArmor.enabled = true;
		switchAlpha = false;
		
		color.a = 1;
		GetComponent<SpriteRenderer>().color = color;
		
		Destroy (this);
	}
}
