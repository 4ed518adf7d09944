using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static input state shared by on-screen buttons and touch pads; other scripts poll these fields.
/// </summary>
public class TouchControl : MonoBehaviour {

	//Global vars
	public static float touchMoveVer;
	public static float touchMoveHor;
	public static bool triggerFire;
	public static bool triggerFire2;
	public static bool triggerFireMissile;
	public static bool triggerFireBomb;
	public static bool triggerHeal;
	public static bool triggerFlashlight;
	public static bool triggerRsrch;
	public static bool triggerNextMsg;

	//Vars
	public float delta = 1.0f;

	// Use this for initialization
	void Start () {

		//Reset
		touchMoveVer = 0;
		// Static fields outlive scene loads, so Start clears them for each new scene.
		touchMoveHor = 0;
		triggerFire = false;
		triggerFire2 = false;
		triggerFireMissile = false;
		triggerFireBomb = false;
		triggerHeal = false;
		triggerFlashlight = false;
		triggerRsrch = false;
		triggerNextMsg = false;
	
	}
	
	//UP PRESS
	public void moveUpPress () {
		// Press sets the axis to plus or minus delta and release sets it to 0, so the last press
		// on an axis wins.
		touchMoveVer = delta;
	}
	//UP RELEASE	
	public void moveUpRelease () {
		touchMoveVer = 0;
	}

	//DOWN PRESS
	public void moveDownPress () {
		touchMoveVer = -delta;
	}
	//DOWN RELEASE
	public void moveDownRelease () {
		touchMoveVer = 0;
	}	

	//RIGHT PRESS
	public void moveRightPress () {
		touchMoveHor = delta;
	}
	//RIGHT RELEASE
	public void moveRightRelease () {
		touchMoveHor = 0;
	}
		
	//LEFT PRESS
	public void moveLeftPress () {
		touchMoveHor = -delta;
	}
	//LEFT RELEASE
	public void moveLeftRelease () {
		touchMoveHor = 0;
	}

	//DOWN-LEFT PRESS
	public void moveDLPress () {
		// Diagonals set both axes to full delta. They have no release of their own and are cleared
		// by multiRelease.
		touchMoveVer = -delta;
		touchMoveHor = -delta;
	}
	
	//DOWN-RIGHT PRESS
	public void moveDRPress () {
		touchMoveVer = -delta;
		touchMoveHor = delta;
	}	
	
	//UP-LEFT PRESS
	public void moveULPress () {
		touchMoveVer = delta;
		touchMoveHor = -delta;
	}
	
	//UP-RIGHT PRESS
	public void moveURPress () {
		touchMoveVer = delta;
		touchMoveHor = delta;
	}

	//NO PRESS
	public void multiRelease () {
		// Clears both axes at once.
		touchMoveVer = 0;
		touchMoveHor = 0;
	}



	//TOUCH - FIRE 1 PRESS
	public void firePress () {
		triggerFire = true;
	}
	//TOUCH - FIRE 1 RELEASE
	public void fireRelease () {
		triggerFire = false;
	}

	//TOUCH - FIRE 1 TOGGLE
	public void toggleFire1 () {
		// Toggles flip the current state instead of setting it, for latching auto-fire buttons.
		triggerFire = !triggerFire;
	}



	//TOUCH - FIRE 2 PRESS
	public void fire2Press () {
		triggerFire2 = true;
	}
	//TOUCH - FIRE 2 RELEASE
	public void fire2Release () {
		triggerFire2 = false;
	}
	
	//TOUCH - FIRE 2 TOGGLE
	public void toggleFire2 () {
		triggerFire2 = !triggerFire2;
	}


	//TOUCH - FIRE MISSILE PRESS
	public void fireMissilePress () {
		triggerFireMissile = true;
	}
	//TOUCH - FIRE MISSILE RELEASE
	public void fireMissileRelease () {
		triggerFireMissile = false;
	}

	//TOUCH - FIRE BOMB PRESS
	public void fireBombPress () {
		triggerFireBomb = true;
	}
	//TOUCH - FIRE BOMB RELEASE
	public void fireBombRelease () {
		triggerFireBomb = false;
	}



	//HEAL - PRESS
	public void healPress () {
		triggerHeal = true;
	}
	//HEAL - RELEASE
	public void healRelease () {
		triggerHeal = false;
	}



	//TOUCH - FLASHLIGHT PRESS
	public void flashlightPress () {
		triggerFlashlight = true;
	}
	//TOUCH - FLASHLIGHT RELEASE
	public void flashlightRelease () {
		triggerFlashlight = false;
	}

	//TOUCH - INVESTIGATE PRESS
	public void investigatePress () {
		triggerRsrch = true;
	}
	//TOUCH - INVESTIGATE RELEASE
	public void investigateRelease () {
		triggerRsrch = false;
	}

	//TOUCH - NEXT MSG
	public void nextMsg () {
		// Set here only; the readers of this flag are expected to clear it.
		triggerNextMsg = true;
	}
}
