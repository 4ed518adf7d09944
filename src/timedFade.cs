/*
 * Fades and then destroys a sprite: after life seconds, each physics step lowers alpha by fadeRate
 * starting from 1, keeping the sprite's starting RGB. Example: fadeRate 0.02 with alphaDeathValue
 * 0 reaches zero after about 50 steps.
 */
using UnityEngine;

public class timedFade : MonoBehaviour {
	public float life;
	public float alphaDeathValue;
	public float fadeRate;

	private bool fade;
	private Color color;
	private float alpha;

	void Start() {
		fade = false;
		color = GetComponent<SpriteRenderer>().color;
		alpha = 1f;
		Invoke("setFade", life);
	}

	void FixedUpdate() {
		if(fade) {
			// fadeRate applies per step, not per second, so how long the fade takes depends on the
			// physics step length.
			alpha -= fadeRate;
			color.a = alpha;
			GetComponent<SpriteRenderer>().color = color;

			if(alpha <= alphaDeathValue) {
				killMe();
			}
		}
	}
	void setFade() {
		fade = true;
	}
	void killMe() {
		Destroy(this.gameObject);
	}
}
