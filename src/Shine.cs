/*
 * Periodically tints the sprite with tempColor: two seconds after Start and then every
 * repeatPeriodicity seconds, the tint is applied and a coroutine restores the colour captured in
 * Start after changeDuration seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shine : MonoBehaviour {

    public Color tempColor;
    public float repeatPeriodicity;
    public float changeDuration;

    private Color originalColor;


	// Use this for initialization
	void Start () {
        originalColor = GetComponent<SpriteRenderer>().color;
        InvokeRepeating("changeColor", 2f, repeatPeriodicity);
	}
	
    private void changeColor(){
        GetComponent<SpriteRenderer>().color = tempColor;
        StartCoroutine(resetColor(changeDuration));
    }

    IEnumerator resetColor(float time){
        yield return new WaitForSeconds(time);
        GetComponent<SpriteRenderer>().color = originalColor;
    }
}
