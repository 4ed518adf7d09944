using UnityEngine;
using UnityEngine.UI;

public class HealthDsp : MonoBehaviour
{
    private PlayerManager playerManager;

    // Start is called before the first frame update
    void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();
    }

    // Update is called once per frame
    void Update()
    {
        // Rewritten every frame, so it always shows the current health value.
        GetComponent<Text>().text = playerManager.playerHealth.ToString();
    }
}
