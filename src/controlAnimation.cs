/*
 * Switches the player's input, movement, weapon, health and shield scripts on or off as a group.
 * The Operations pair toggles all of them, while the ShipCtrls pair leaves playerHealth and
 * playerShield as they are. Every reference except SFp1Script must be assigned, because only that
 * one is null-checked.
 */
using UnityEngine;

public class controlAnimation : MonoBehaviour {

	public TouchControl tcScript;
	public TouchMove tmScript;
	public MoveShip mvScript;
	
	public playerHealth phScript;
	
	public Fire1 f1Script;
	public Fire2 f2Script;
	public FireMissile fmScript;
	public FireBomb fbScript;
	public SFPad1 SFp1Script;
	public LastResortWpn lsrwScript;
	
	public playerShield psScript;
	
	public void disableOperations () {
		tcScript.enabled = false;
		tmScript.enabled = false;
		mvScript.enabled = false;
		
		phScript.enabled = false;
		
		f1Script.enabled = false;
		f2Script.enabled = false;
		fmScript.enabled = false;
		fbScript.enabled = false;
		lsrwScript.enabled = false;
		
		// SFp1Script may be left unassigned; the check skips it then instead of throwing.
		if (SFp1Script != null) {
			SFp1Script.enabled = false;
		}
		
		psScript.enabled = false;
	}
	
	public void enableOperations () {
		tcScript.enabled = true;
		tmScript.enabled = true;
		mvScript.enabled = true;
		
		phScript.enabled = true;
		
		f1Script.enabled = true;
		f2Script.enabled = true;
		fmScript.enabled = true;
		fbScript.enabled = true;
		lsrwScript.enabled = true;
		
		if (SFp1Script != null) {
			SFp1Script.enabled = true;
		}
		
		psScript.enabled = true;
	}
	
	/// <summary>
	/// Unlike disableOperations, this leaves the health and shield scripts running.
	/// </summary>
	public void disableShipCtrls () {
		tcScript.enabled = false;
		tmScript.enabled = false;
		mvScript.enabled = false;
		
		f1Script.enabled = false;
		f2Script.enabled = false;
		fmScript.enabled = false;
		fbScript.enabled = false;
		lsrwScript.enabled = false;
		
		if (SFp1Script != null) {
			SFp1Script.enabled = false;
		}
	}
	
	public void enableShipCtrls () {
		tcScript.enabled = true;
		tmScript.enabled = true;
		mvScript.enabled = true;
		
		f1Script.enabled = true;
		f2Script.enabled = true;
		fmScript.enabled = true;
		fbScript.enabled = true;
		lsrwScript.enabled = true;
		
		if (SFp1Script != null) {
			SFp1Script.enabled = true;
		}
	}
}
