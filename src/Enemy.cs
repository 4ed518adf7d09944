/*
 * Looks up the scoreManager component on the object named creditsText when the object starts.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	scoreManager scoreManager;

	// Use this for initialization
	void Start () {
		this.scoreManager = GameObject.Find ("creditsText").GetComponent<scoreManager> ();
	}
	
}
