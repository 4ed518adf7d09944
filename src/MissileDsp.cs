using UnityEngine;
using UnityEngine.UI;

public class MissileDsp : MonoBehaviour {
    private PlayerManager playerManager;

	// Use this for initialization
	void Start () {
		playerManager = FindObjectOfType<PlayerManager>();
	}
	
	// Update is called once per frame
	void Update () {
        // Rewritten every frame, so the text always follows playerMissiles.
        GetComponent<Text>().text = playerManager.playerMissiles.ToString();
	}
}
