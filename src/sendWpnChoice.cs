using UnityEngine;

/// <summary>
/// Picks which loadout slot the weapon buttons will fill.
/// </summary>
public class sendWpnChoice : MonoBehaviour {

    public	bool	isPrimary;
    private setWpnID[] weapons;
    // Tells every weapon button which slot is being set
    public	void broadcastWpnChoice()
    {
        weapons = FindObjectsOfType<setWpnID>();

        foreach (setWpnID weapon in weapons)
        {
            // Every setWpnID present now is switched to the primary (true) or secondary slot.
            weapon.isWpn1 = isPrimary;
        }
	}
}
