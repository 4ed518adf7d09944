/*
 * Scales the speed of every WaypointFollower in the scene once, a second after start, by a
 * multiplier chosen from the difficulty PlayerManager reports; medium leaves speeds as they are.
 */
using UnityEngine;

public class DifficultySetter : MonoBehaviour {

    private PlayerManager playerManager;

    private WaypointFollower[] waypntFollowers;
    public float cSpeedMultiplier = 0.8f;
    public float wpSpeedMultiplier = 0.8f;

    private void Start()
    {
        playerManager = FindObjectOfType<PlayerManager>();
        // Followers are collected only when delayedStart runs, so ones created after that keep
        // their own speed.
        Invoke("delayedStart", 1.0f);
    }

    private void delayedStart() {
        waypntFollowers = FindObjectsOfType<WaypointFollower>();

        if (playerManager.getGameDifficulty() == 1) {   // Easy   => 0.8 and -64% used on setEnemySet
            cSpeedMultiplier = 0.8f;
            wpSpeedMultiplier = 0.8f;
            changeWaypntSpeed();

        }else if (playerManager.getGameDifficulty() == 2) {       // Medium => Speed is default
            //Do nothing.. use default values..

        }else if(playerManager.getGameDifficulty() == 3) {        // Hard   => 1.1 and +32% used on setEnemySet
            cSpeedMultiplier = 1.1f;
            wpSpeedMultiplier = 1.1f;
            changeWaypntSpeed();
        }
    }

    private void changeWaypntSpeed(){
        foreach (WaypointFollower follower in waypntFollowers){
            if (follower != null)
            {
                // Multiplies rather than assigns, so with 0.8 a speed of 10 becomes 8; a second
                // call would compound it to 6.4.
                follower.speed *= wpSpeedMultiplier;
            }
        }
    }
}
