/*
 * Tracks progress through 25 zones as a 25-by-4 boolean grid. Each row has exactly one true
 * column, and that column is the zone's status from the key below. Start builds the grid and calls
 * initiateEntities. Later, updateStatus and clearTier move zones between statuses, and
 * checkTierStatus and calcExtraHP read the grid. The idxT arrays group zones 0 to 23 into six
 * tiers for the tier methods.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZoneManager : MonoBehaviour {

	// ZONE STATUS KEY:
	//	0: not known
	//	1: known, not yet cleared
	//	2: cleared, but not completed
	//	3: completed

	// 25 Zones, 1 column for each status

	public bool [,] zoneStatus;
	private PlayerManager playerManager;
	public List <int> path = new List<int> ();
	/// <summary>
	/// Zone 24 is in none of these lists, so clearTier leaves it unchanged and checkTierStatus
	/// returns false for it.
	/// </summary>
	public int[] idxT1 = new int[]{ 0, 1 };
	public int[] idxT2 = new int[]{ 2, 3, 4 };
	public int[] idxT3 = new int[]{ 5, 6, 7, 8 };
	public int[] idxT4 = new int[]{ 9, 10, 11, 12, 13 };
	public int[] idxT5 = new int[]{ 14, 15, 16, 17, 18, 19 };
	public int[] idxT6 = new int[]{ 20, 21, 22, 23};

	// Use this for initialization

	void Awake(){
		// The object survives scene loads, so the grid built in Start carries over from scene to
		// scene.
		DontDestroyOnLoad (this.gameObject);
	}

	void Start () {
		zoneStatus = new bool[25, 4];
		initiateAll ();
		delayedStart ();
	}

	void delayedStart(){
		playerManager = FindObjectOfType <PlayerManager> ();
	}

	public void initiateAll(){
		initiateEntities ();
	}

	/// <summary>
	/// Every cell is cleared first, so calling this again resets all progress and not only the
	/// cells set below.
	/// </summary>
	public void initiateEntities(){
		for (int tZones = 0; tZones < zoneStatus.GetLength (0); tZones++) {
			for (int statuses = 0; statuses < zoneStatus.GetLength(1); statuses++) {
				zoneStatus [tZones, statuses] = false;
			}
		}

		// Tier 1 initial states
		zoneStatus [0, 1] = true;
		zoneStatus [1, 1] = true;

		// All others set to unknown

		for (int zone = 2; zone < zoneStatus.GetLength (0); zone++) {
			zoneStatus [zone,0] = true;
		}
	}

	/// <summary>
	/// Returns one bonus point per zone whose status is 3, but only when gameType is 2 and
	/// difficulty is at least 2; otherwise it returns 0. Example: three completed zones give 3.
	/// Start must already have found a PlayerManager.
	/// </summary>
	public int calcExtraHP(){
		int result = 0;

		if (playerManager.gameType == 2 && playerManager.difficulty >= 2) {
			for (int n = 0; n < zoneStatus.GetLength (0); n++) {
				if (zoneStatus [n, 3] == true) {
					result++;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// The row is cleared before one column is set so the zone keeps a single status. Zone must be
	/// 0 to 24 and level 0 to 3, or the array access throws.
	/// </summary>
	public void updateStatus(int zone, int level){
		for (int i = 0; i < zoneStatus.GetLength (1); i++) {
			zoneStatus [zone, i] = false;
		}
		zoneStatus [zone, level] = true;
	}

	/// <summary>
	/// Finds the tier that holds zone, then sets that zone to 3 and every other zone in the tier to
	/// 2, overwriting whatever they had. Example: clearTier(3) sets zone 3 to 3 and zones 2 and 4
	/// to 2.
	/// </summary>
	public void clearTier(int zone){
		if (System.Array.IndexOf (idxT1, zone) != -1) {
			foreach (int index in idxT1) {
				for (int i = 0; i < zoneStatus.GetLength (1); i++) {
					zoneStatus [index, i] = false;
				}
				if (index == zone) {
					zoneStatus [index, 3] = true;
				} else {
					zoneStatus [index, 2] = true;
				}
			}
		} else if (System.Array.IndexOf (idxT2, zone) != -1) {
			foreach (int index in idxT2) {
				for (int i = 0; i < zoneStatus.GetLength (1); i++) {
					zoneStatus [index, i] = false;
				}
				if (index == zone) {
					zoneStatus [index, 3] = true;
				} else {
					zoneStatus [index, 2] = true;
				}
			}
		} else if (System.Array.IndexOf (idxT3, zone) != -1) {
			foreach (int index in idxT3) {
				for (int i = 0; i < zoneStatus.GetLength (1); i++) {
					zoneStatus [index, i] = false;
				}
				if (index == zone) {
					zoneStatus [index, 3] = true;
				} else {
					zoneStatus [index, 2] = true;
				}
			}
		} else if (System.Array.IndexOf (idxT4, zone) != -1) {
			foreach (int index in idxT4) {
				for (int i = 0; i < zoneStatus.GetLength (1); i++) {
					zoneStatus [index, i] = false;
				}
				if (index == zone) {
					zoneStatus [index, 3] = true;
				} else {
					zoneStatus [index, 2] = true;
				}
			}
		} else if (System.Array.IndexOf (idxT5, zone) != -1) {
			foreach (int index in idxT5) {
				for (int i = 0; i < zoneStatus.GetLength (1); i++) {
					zoneStatus [index, i] = false;
				}
				if (index == zone) {
					zoneStatus [index, 3] = true;
				} else {
					zoneStatus [index, 2] = true;
				}
			}
		} else if (System.Array.IndexOf (idxT6, zone) != -1) {
			foreach (int index in idxT6) {
				for (int i = 0; i < zoneStatus.GetLength (1); i++) {
					zoneStatus [index, i] = false;
				}
				if (index == zone) {
					zoneStatus [index, 3] = true;
				} else {
					zoneStatus [index, 2] = true;
				}
			}
		}
	}

	/// <summary>
	/// Returns true only if every zone in the tier has status 3, and stops at the first that does
	/// not. Example: right after clearTier(3), zone 2 is at 2, so checkTierStatus(3) is false.
	/// </summary>
	public bool checkTierStatus(int zone){
		bool result = false;

		if (System.Array.IndexOf (idxT1, zone) != -1) {
			foreach (int index in idxT1) {
				result = zoneStatus [index, 3];
				if (result == false) {
					return false;
				}
			}
		} else if (System.Array.IndexOf (idxT2, zone) != -1) {
			foreach (int index in idxT2) {
				result = zoneStatus [index, 3];
				if (result == false) {
					return false;
				}
			}
		} else if (System.Array.IndexOf (idxT3, zone) != -1) {
			foreach (int index in idxT3) {
				result = zoneStatus [index, 3];
				if (result == false) {
					return false;
				}
			}
		} else if (System.Array.IndexOf (idxT4, zone) != -1) {
			foreach (int index in idxT4) {
				result = zoneStatus [index, 3];
				if (result == false) {
					return false;
				}
			}
		} else if (System.Array.IndexOf (idxT5, zone) != -1) {
			foreach (int index in idxT5) {
				result = zoneStatus [index, 3];
				if (result == false) {
					return false;
				}
			}
		} else if (System.Array.IndexOf (idxT6, zone) != -1) {
			foreach (int index in idxT6) {
				result = zoneStatus [index, 3];
				if (result == false) {
					return false;
				}
			}
		}
		return result;
	}
}
