/*
 * Empty marker; explode blows up when an object carrying it touches.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class triggerExplosion : MonoBehaviour{}
