/*
 * Fills an upgrade screen with the active player's weapon, missile, bomb, ship and ship-mod stats,
 * read from WpnDataManager. Start finds WpnDataManager and PlayerManager, then getIndexes chooses
 * which table entries and spcUpgrades flags belong to that player. Only after that can
 * updateAllData and fillModDescs read them. Each update writes the stat value at its current level
 * into a Text and level+1 into a Slider, so calling updateAllData again after levels change brings
 * the screen up to date. Bought mods swap their buy button and cost for a picture.
 */
using UnityEngine;
using UnityEngine.UI;

public class upgradesManager : MonoBehaviour {

	/// <summary>
	/// Objects read as text must carry a Text component and the slider ones a Slider. Otherwise
	/// GetComponent returns null and the update throws.
	/// </summary>
	public GameObject wpn1Name, wpn1Dmg, wpn1CD, wpn1Ammo, wpn1ACost, wpn1DCost, wpn1FCost,
		wpn1ASlider, wpn1DSlider, wpn1FSlider, wpn1UpgCost, wpn2Name, wpn2Dmg, wpn2CD, wpn2Ammo,
	wpn2ACost, wpn2DCost, wpn2FCost, wpn2ASlider, wpn2DSlider, wpn2FSlider, wpn2UpgCost,
		wpn3Name, wpn3Dmg, wpn3CD, wpn3Ammo, wpn3ACost, wpn3DCost, wpn3FCost, wpn3ASlider,
		wpn3DSlider, wpn3FSlider, wpn3UpgCost, wpn4Name, wpn4Dmg, wpn4CD, wpn4Ammo,
		wpn4ACost, wpn4DCost, wpn4FCost, wpn4ASlider, wpn4DSlider, wpn4FSlider, wpn4UpgCost,
		msl1Name, msl1Dmg, msl1Ammo, msl1ACost, msl1DCost, msl1ASlider, msl1DSlider, msl1UpgCost,
		msl1NameUp, bmb1Name, bmb1Dmg, bmb1Ammo, bmb1ACost, bmb1DCost, bmb1ASlider, bmb1DSlider,
		bmb1UpgCost, bmb1NameUp, shMod1Name, shMod1Desc, shMod1Cost, shMod2Name, shMod2Desc,
		shMod2Cost, mod1Pic, mod2Pic, mod3Pic, mod4Pic, mod5Pic, mod6Pic, mod7Pic, mod8Pic,
		mod1Btn, mod2Btn, mod3Btn, mod4Btn, mod5Btn, mod6Btn, mod7Btn, mod8Btn, shields,
		armor, speed, shSlider, arSlider, spSlider, shCost, arCost, spCost;

	/// <summary>
	/// Eight table positions for the active player: 0 to 3 index weaponStats, 4 and 5 index
	/// msleBombStats, 6 indexes shipStats and 7 indexes shipModStats.
	/// </summary>
	private int[] indexes = new int[8];
	/// <summary>
	/// Needs at least six entries with a Text component, since fillModDescs writes into positions 0
	/// to 5.
	/// </summary>
	public GameObject[] modTextHolders;
	/// <summary>
	/// Eighteen descriptions in blocks of six, one block per player: 0 to 5 for player 1, 6 to 11
	/// for player 2, and 12 to 17 for player 3.
	/// </summary>
	private string[] modText = new string[]{"Adds auxiliary lasers, granting +25% damage output.",
		"Enlarges thermal lasers.",
		"Increases the number of generated particles by 50%.",
		"Shots restore 0.5% of the damage dealt in shields.", 
		"Increases the damage done by each blast by 33%.",
		"Increases the number of generated lasers by 50%.",
		"Enhances pulse projectiles, resulting in +25% damage output.",
		"Greatly widens this weapon's projectiles.",
		"Enhances projectiles by adding a second blade.",
		"Projectiles split in additional shots.",
		"Corrosive cloud lasts 50% longer.",
		"Deploys unupgraded corrosive missiles along the fire wall.",
		"Projectiles consume half the ammo.",
		"Adds a third projectile.", 
		"Increases the number of generatad projectiles.",
		"Doubles the time that sparks stick to targets.",
		"Missile blast radious is doubled.",
		"After a short delay, a second blast cleans destructible projectiles."};
	/// <summary>
	/// Eight positions into wpnManager.spcUpgrades, one for each mod slot that updateModStatus
	/// checks. It is null until getIndexes runs.
	/// </summary>
	private int[] modIndexes;
	private WpnDataManager wpnManager;
	private PlayerManager playerManager;

	// Use this for initialization
	void Start () {
		// Both managers are dereferenced directly below. getIndexes must run before the updates
		// because they read indexes and modIndexes.
		wpnManager = FindObjectOfType <WpnDataManager> ();
		playerManager = FindObjectOfType <PlayerManager> ();
		getIndexes (playerManager.activePlayer);
		updateAllData ();
		fillModDescs ();
	}

	/// <summary>
	/// Chooses table positions for playerID. Example: player 2 gets weapons 4 to 7, missile 1, bomb
	/// 4, ship 1 and ship mods 1, with flags 4 to 7, 14, 15, 20 and 21. Any other ID gets all
	/// zeros, so the screen shows entry 0 of every table.
	/// </summary>
	void getIndexes(int playerID){
		int[] currIdx;
		int i = 0;

		switch (playerID) {
		case 1:
			currIdx = new int[] {0, 1, 2, 3, 0, 3, 0, 0};
			modIndexes = new int[] {0, 1, 2, 3, 12, 13, 18, 19};
			break;
		case 2:
			currIdx = new int[] {4, 5, 6, 7, 1, 4, 1, 1};
			modIndexes = new int[] {4, 5, 6, 7, 14, 15, 20, 21};
			break;
		case 3:
			currIdx = new int[] {8, 9, 10, 11, 2, 5, 2, 2};
			modIndexes = new int[] {8, 9, 10, 11, 16, 17, 22, 23};
			break;
		default:
			currIdx = new int[8];
			modIndexes = new int[8];
			break;
		}

		// Every branch builds exactly eight values, so this copy fills all of indexes.
		foreach (int item in currIdx) {
			indexes [i] = item;
			i++;
		}
	}

	/// <summary>
	/// Rebuilds every section from the current levels and mod flags.
	/// </summary>
	public void updateAllData(){
		updateWpnData ();
		updateMsleBombData ();
		updateShipData ();
		updateShipModData ();
		updateModStatus ();
	}

	/// <summary>
	/// For each weapon, ammoLv, dmgLv and cdLv pick both the value shown and the cost at that same
	/// index. Each level must therefore be a valid index into the value array and its cost array.
	/// Cooldown is shown with two decimals, so 0.5 shows as 0.50.
	/// </summary>
	public void updateWpnData(){
		//Weapon 1
		wpn1Name.GetComponent<Text> ().text = wpnManager.weaponStats[indexes [0]].name;
		// Example: ammoLv 2 shows ammo[2] and ammoCost[2], and sets the ammo slider to 3.
		wpn1Ammo.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [0]].ammo [wpnManager.weaponStats [indexes[0]].ammoLv].ToString ();
		wpn1Dmg.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [0]].damage [wpnManager.weaponStats [indexes[0]].dmgLv].ToString ();
		wpn1CD.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [0]].cd [wpnManager.weaponStats [indexes[0]].cdLv].ToString ("F2");
		wpn1ACost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [0]].ammoCost [wpnManager.weaponStats [indexes[0]].ammoLv].ToString ();
		wpn1DCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [0]].dmgCost [wpnManager.weaponStats [indexes[0]].dmgLv].ToString ();
		wpn1FCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [0]].cdCost [wpnManager.weaponStats [indexes[0]].cdLv].ToString ();
		wpn1ASlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [0]].ammoLv + 1;
		wpn1DSlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [0]].dmgLv + 1;
		wpn1FSlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [0]].cdLv + 1;
		wpn1UpgCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [0]].upgCost.ToString ();


		//Weapon 2
		wpn2Name.GetComponent<Text> ().text = wpnManager.weaponStats[indexes [1]].name;
		wpn2Ammo.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [1]].ammo [wpnManager.weaponStats [indexes[1]].ammoLv].ToString ();
		wpn2Dmg.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [1]].damage [wpnManager.weaponStats [indexes[1]].dmgLv].ToString ();
		wpn2CD.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [1]].cd [wpnManager.weaponStats [indexes[1]].cdLv].ToString ("F2");
		wpn2ACost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [1]].ammoCost [wpnManager.weaponStats [indexes[1]].ammoLv].ToString ();
		wpn2DCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [1]].dmgCost [wpnManager.weaponStats [indexes[1]].dmgLv].ToString ();
		wpn2FCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [1]].cdCost [wpnManager.weaponStats [indexes[1]].cdLv].ToString ();
		wpn2ASlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [1]].ammoLv + 1;
		wpn2DSlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [1]].dmgLv + 1;
		wpn2FSlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [1]].cdLv + 1;
		wpn2UpgCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [1]].upgCost.ToString ();


		//Weapon 3
		wpn3Name.GetComponent<Text> ().text = wpnManager.weaponStats[indexes [2]].name;
		wpn3Ammo.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [2]].ammo [wpnManager.weaponStats [indexes[2]].ammoLv].ToString ();
		wpn3Dmg.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [2]].damage [wpnManager.weaponStats [indexes[2]].dmgLv].ToString ();
		wpn3CD.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [2]].cd [wpnManager.weaponStats [indexes[2]].cdLv].ToString ("F2");
		wpn3ACost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [2]].ammoCost [wpnManager.weaponStats [indexes[2]].ammoLv].ToString ();
		wpn3DCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [2]].dmgCost [wpnManager.weaponStats [indexes[2]].dmgLv].ToString ();
		wpn3FCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [2]].cdCost [wpnManager.weaponStats [indexes[2]].cdLv].ToString ();
		wpn3ASlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [2]].ammoLv + 1;
		wpn3DSlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [2]].dmgLv + 1;
		wpn3FSlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [2]].cdLv + 1;
		wpn3UpgCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [2]].upgCost.ToString ();



		//Weapon 4
		wpn4Name.GetComponent<Text> ().text = wpnManager.weaponStats[indexes [3]].name;
		wpn4Ammo.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [3]].ammo [wpnManager.weaponStats [indexes[3]].ammoLv].ToString ();
		wpn4Dmg.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [3]].damage [wpnManager.weaponStats [indexes[3]].dmgLv].ToString ();
		wpn4CD.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [3]].cd [wpnManager.weaponStats [indexes[3]].cdLv].ToString ("F2");
		wpn4ACost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [3]].ammoCost [wpnManager.weaponStats [indexes[3]].ammoLv].ToString ();
		wpn4DCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [3]].dmgCost [wpnManager.weaponStats [indexes[3]].dmgLv].ToString ();
		wpn4FCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [3]].cdCost [wpnManager.weaponStats [indexes[3]].cdLv].ToString ();
		wpn4ASlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [3]].ammoLv + 1;
		wpn4DSlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [3]].dmgLv + 1;
		wpn4FSlider.GetComponent<Slider> ().value = wpnManager.weaponStats [indexes [3]].cdLv + 1;
		wpn4UpgCost.GetComponent<Text> ().text = wpnManager.weaponStats [indexes [3]].upgCost.ToString ();
	}

	/// <summary>
	/// Missiles and bombs both read msleBombStats, through indexes 4 and 5; for player 1 these are
	/// entries 0 and 3. Each name is written to two separate labels.
	/// </summary>
	public void updateMsleBombData(){
		//Missiles
		msl1Name.GetComponent<Text> ().text = wpnManager.msleBombStats[indexes [4]].name;
		msl1NameUp.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [4]].name;
		msl1Ammo.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [4]].ammo [wpnManager.msleBombStats [indexes[4]].ammoLv].ToString ();
		msl1Dmg.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [4]].damage [wpnManager.msleBombStats [indexes[4]].dmgLv].ToString ();
		msl1ACost.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [4]].ammoCost [wpnManager.msleBombStats [indexes[4]].ammoLv].ToString ();
		msl1DCost.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [4]].dmgCost [wpnManager.msleBombStats [indexes[4]].dmgLv].ToString ();
		msl1ASlider.GetComponent<Slider> ().value = wpnManager.msleBombStats [indexes [4]].ammoLv + 1;
		msl1DSlider.GetComponent<Slider> ().value = wpnManager.msleBombStats [indexes [4]].dmgLv + 1;
		msl1UpgCost.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [4]].upgCost.ToString ();

		//Bombs
		bmb1Name.GetComponent<Text> ().text = wpnManager.msleBombStats[indexes [5]].name;
		bmb1NameUp.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [5]].name;
		bmb1Ammo.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [5]].ammo [wpnManager.msleBombStats [indexes[5]].ammoLv].ToString ();
		bmb1Dmg.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [5]].damage [wpnManager.msleBombStats [indexes[5]].dmgLv].ToString ();
		bmb1ACost.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [5]].ammoCost [wpnManager.msleBombStats [indexes[5]].ammoLv].ToString ();
		bmb1DCost.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [5]].dmgCost [wpnManager.msleBombStats [indexes[5]].dmgLv].ToString ();
		bmb1ASlider.GetComponent<Slider> ().value = wpnManager.msleBombStats [indexes [5]].ammoLv + 1;
		bmb1DSlider.GetComponent<Slider> ().value = wpnManager.msleBombStats [indexes [5]].dmgLv + 1;
		bmb1UpgCost.GetComponent<Text> ().text = wpnManager.msleBombStats [indexes [5]].upgCost.ToString ();
	}

	/// <summary>
	/// All three ship stats come from one shipStats entry. Each has its own level field (shLv,
	/// arLv, spLv) that selects both value and cost, and each slider shows level+1.
	/// </summary>
	public void updateShipData(){
		//Shields
		shields.GetComponent<Text> ().text = wpnManager.shipStats [indexes [6]].shields[wpnManager.shipStats [indexes [6]].shLv].ToString();
		shCost.GetComponent<Text> ().text = wpnManager.shipStats [indexes [6]].shCost[wpnManager.shipStats [indexes [6]].shLv].ToString();
		shSlider.GetComponent<Slider> ().value = wpnManager.shipStats [indexes [6]].shLv + 1;

		//Armor
		armor.GetComponent<Text> ().text = wpnManager.shipStats [indexes [6]].armor[wpnManager.shipStats [indexes [6]].arLv].ToString();
		arCost.GetComponent<Text> ().text = wpnManager.shipStats [indexes [6]].arCost[wpnManager.shipStats [indexes [6]].arLv].ToString();
		arSlider.GetComponent<Slider> ().value = wpnManager.shipStats [indexes [6]].arLv + 1;

		//Speed
		speed.GetComponent<Text> ().text = wpnManager.shipStats [indexes [6]].speed[wpnManager.shipStats [indexes [6]].spLv].ToString();
		spCost.GetComponent<Text> ().text = wpnManager.shipStats [indexes [6]].spCost[wpnManager.shipStats [indexes [6]].spLv].ToString();
		spSlider.GetComponent<Slider> ().value = wpnManager.shipStats [indexes [6]].spLv + 1;
	}

	/// <summary>
	/// Both ship mods are fields of a single shipModStats entry, with one fixed cost each instead
	/// of level arrays.
	/// </summary>
	public void updateShipModData(){
		//Ship mod1
		shMod1Name.GetComponent<Text> ().text = wpnManager.shipModStats [indexes [7]].name1;
		shMod1Desc.GetComponent<Text> ().text = wpnManager.shipModStats [indexes [7]].desc1;
		shMod1Cost.GetComponent<Text> ().text = wpnManager.shipModStats [indexes [7]].upg1Cost.ToString();

		//Ship mod2
		shMod2Name.GetComponent<Text> ().text = wpnManager.shipModStats [indexes [7]].name2;
		shMod2Desc.GetComponent<Text> ().text = wpnManager.shipModStats [indexes [7]].desc2;
		shMod2Cost.GetComponent<Text> ().text = wpnManager.shipModStats [indexes [7]].upg2Cost.ToString();
	}

	/// <summary>
	/// For each bought mod flag, shows its picture and hides its cost text and buy button. Slots 1
	/// to 4 pair with the four weapon upgrade costs, 5 with missiles, 6 with bombs, and 7 and 8
	/// with the two ship mods. A false flag changes nothing, so this never brings back a hidden
	/// button or cost.
	/// </summary>
	public void updateModStatus(){
		//Mod 1
		if (wpnManager.spcUpgrades [modIndexes [0]]) {
			mod1Pic.SetActive (true);
			wpn1UpgCost.SetActive (false);
			mod1Btn.SetActive (false);
		}

		//Mod 2
		if (wpnManager.spcUpgrades [modIndexes [1]]) {
			mod2Pic.SetActive (true);
			wpn2UpgCost.SetActive (false);
			mod2Btn.SetActive (false);
		}

		//Mod 3
		if (wpnManager.spcUpgrades [modIndexes [2]]) {
			mod3Pic.SetActive (true);
			wpn3UpgCost.SetActive (false);
			mod3Btn.SetActive (false);
		}

		//Mod 4
		if (wpnManager.spcUpgrades [modIndexes [3]]) {
			mod4Pic.SetActive (true);
			wpn4UpgCost.SetActive (false);
			mod4Btn.SetActive (false);
		}

		//Mod 5
		if (wpnManager.spcUpgrades [modIndexes [4]]) {
			mod5Pic.SetActive (true);
			msl1UpgCost.SetActive (false);
			mod5Btn.SetActive (false);
		}

		//Mod 6
		if (wpnManager.spcUpgrades [modIndexes [5]]) {
			mod6Pic.SetActive (true);
			bmb1UpgCost.SetActive (false);
			mod6Btn.SetActive (false);
		}

		//Mod 7
		if (wpnManager.spcUpgrades [modIndexes [6]]) {
			mod7Pic.SetActive (true);
			shMod1Cost.SetActive (false);
			mod7Btn.SetActive (false);
		}

		//Mod 8
		if (wpnManager.spcUpgrades [modIndexes [7]]) {
			mod8Pic.SetActive (true);
			shMod2Cost.SetActive (false);
			mod8Btn.SetActive (false);
		}
	}

	/// <summary>
	/// Writes the active player's block of six descriptions into holders 0 to 5; player 3 gets
	/// entries 12 to 17. An unknown player leaves the holders unchanged.
	/// </summary>
	public void fillModDescs(){
		int desIdx = 0;
		switch (playerManager.activePlayer) {
		case 1:
			for (int n = 0; n < 6; n++) {
				modTextHolders [desIdx].GetComponent<Text> ().text = modText [n];
				desIdx++;
			}
			break;

		case 2:
			for (int n = 6; n < 12; n++) {
				modTextHolders [desIdx].GetComponent<Text> ().text = modText [n];
				desIdx++;
			}
			break;

		case 3:
			for (int n = 12; n < 18; n++) {
				modTextHolders [desIdx].GetComponent<Text> ().text = modText [n];
				desIdx++;
			}
			break;

		default:
			break;
		}
	}
}
