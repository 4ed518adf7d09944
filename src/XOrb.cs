/*
 * Data holder for an orb: the extent and glow objects atBX01 toggles, and its launch speed.
 */
using UnityEngine;

public class XOrb : MonoBehaviour {
    public GameObject extentGO;
    public GameObject glowGO;
    public float speed;
}
