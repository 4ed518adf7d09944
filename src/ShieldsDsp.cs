using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current shield value as text, refreshed every frame.
/// </summary>
public class ShieldsDsp : MonoBehaviour {
	
	//Private vars
	private PlayerManager playerManager;
	
	// Use this for initialization
	void Start () {

		playerManager = FindObjectOfType<PlayerManager>();

	}
	
	// Update is called once per frame
	void Update () {

		GetComponent<Text>().text = playerManager.playerShields.ToString();

	}
}
