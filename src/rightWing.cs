/*
 * Empty marker; wingRestore finds it by type to make its sprite opaque.
 */
using UnityEngine;

public class rightWing : MonoBehaviour {
}
