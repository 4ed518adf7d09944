using UnityEngine;

/// <summary>
/// Shows or hides the weapon mounts and their auto-fire markers, in response to UI calls.
/// </summary>
public class WpnManager : MonoBehaviour {

	//Primary and secondary weapon mounts
	public GameObject PriR;
	public GameObject PriL;
	public GameObject SecR;
	public GameObject SecL;
	
	//Ammo shortage sign
	public GameObject ammoShortage;
	
	//Auto firing signs
	public GameObject autoPR;
	public GameObject autoPL;
	public GameObject autoSR;
	public GameObject autoSL;

	// Use this for initialization
	void Start () {
	
		// The ammo shortage sign starts hidden.
		ammoShortage.SetActive(false);

	}

		//HIDE/SHOW

	//ENABLE MOUNT
	//PRI R
	public void enablePriR () {
	
		PriR.gameObject.SetActive(true);
	
	}
	//PRI L
	public void enablePriL () {
	
		PriL.gameObject.SetActive(true);
	
	}
	//SEC R
	public void enableSecR () {
	
		SecR.gameObject.SetActive(true);
	
	}
	//SEC L
	public void enableSecL () {
	
		SecL.gameObject.SetActive(true);
	
	}
	
	//DISABLE MOUNT
	//PRI R
	public void disablePriR () {
	
		PriR.gameObject.SetActive(false);
	
	}
	//PRI L
	public void disablePriL () {
	
		PriL.gameObject.SetActive(false);
	
	}
	//SEC R
	public void disableSecR () {
	
		SecR.gameObject.SetActive(false);
	
	}
	//SEC L
	public void disableSecL () {
	
		SecL.gameObject.SetActive(false);
	
	}

		//FIRING MODE

	//TOGGLE PRIMARIES
	public void togglePrimaries () {
	
		// Each marker is flipped on its own, so a left and right pair that differ stay opposite
		// after the toggle.
		if (autoPR.gameObject.activeSelf) {
			autoPR.gameObject.SetActive(false);
		}
		else {
			autoPR.gameObject.SetActive(true);
		}
		
		if (autoPL.gameObject.activeSelf) {
			autoPL.gameObject.SetActive(false);
		}
		else {
			autoPL.gameObject.SetActive(true);
		}
	
	}
	
	//TOGGLE SECONDARIES
	public void toggleSecondaries () {
	
		// Each marker is flipped on its own, so a left and right pair that differ stay opposite
		// after the toggle.
		if (autoSR.gameObject.activeSelf) {
			autoSR.gameObject.SetActive(false);
		}
		else {
			autoSR.gameObject.SetActive(true);
		}
		
		if (autoSL.gameObject.activeSelf) {
			autoSL.gameObject.SetActive(false);
		}
		else {
			autoSL.gameObject.SetActive(true);
		}
	
	}

}
