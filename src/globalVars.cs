/*
 * Keeps a single persistent instance holding the play-area bounds; the first one to wake survives
 * scene loads and any later copy destroys its own GameObject.
 */
using UnityEngine;

public class globalVars : MonoBehaviour {

    public static globalVars Instance { get; private set; } // Create a global var

    public float minX = 1f;
    public float maxX = 19.0f;
 
    public float minY = 1.2625f;
    public float maxY = 12.75f;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
