using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a slider in step with the player's armour.
/// </summary>
public class HealthBar : MonoBehaviour {

	public Slider slider;
	
	private PlayerManager playerManager;
	
	//Initialization
	void Start () {

		playerManager = FindObjectOfType<PlayerManager>();

		// Reads maxHealth after 0.2 seconds, after the ship's Start has stored it in
		// PlayerManager.
		Invoke ("resetValues", 0.2f);
		
	}
	
	//We set min and max values using the PlayerManager values, in order to ensure proper functioning of the cheat menu.
	void resetValues() {
		
		slider.minValue = 0;
		slider.maxValue = playerManager.maxHealth;
		
	}
	
	//Every tick we refresh the value of the bar.
	void Update () {
		
		slider.value = playerManager.playerHealth;
		
	}
}
