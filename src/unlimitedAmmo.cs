/*
 * Empty marker; a projectile carrying it fires regardless of the ammo count.
 */
using UnityEngine;

public class unlimitedAmmo : MonoBehaviour
{
}
