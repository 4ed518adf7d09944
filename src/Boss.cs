using UnityEngine;

/// <summary>
/// Holds no behaviour; other scripts only read its field.
/// </summary>
public class Boss : MonoBehaviour {

/// <summary>
/// Public, so Unity serializes it and each boss sets it in the Inspector.
/// </summary>
public int bossMusicType;  //the int which select a track to play etc

}
