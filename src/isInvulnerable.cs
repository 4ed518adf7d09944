using UnityEngine;

/// <summary>
/// This is a marker component with no members, meant to be checked for by other scripts.
/// </summary>
public class isInvulnerable : MonoBehaviour {
    // used when instantiating pickups and other effects on the map
	// this way they can't be destroyed if the player
    // just lets them pass by without picking them up
}
