/*
 * Empty marker component that lets purchase dialogs find the screen shield by type.
 */
using UnityEngine;

public class ScreenShield : MonoBehaviour
{
}
