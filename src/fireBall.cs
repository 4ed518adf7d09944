/*
 * Empty marker; atBD01 counts these objects to cap live fire balls.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class fireBall: MonoBehaviour {

}
