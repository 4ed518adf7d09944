using UnityEngine;

/// <summary>
/// Marks a player ship; other scripts read shipType to pick the ship's stats and weapons.
/// </summary>
public class PlayerShip : MonoBehaviour {

    public int shipType;    //Ship type: 1, 2 or 3

}
