/*
 * Waits for the level's Boss to disappear, then starts the results screen once and rewards a
 * flawless run. Start delays the boss lookup by one second, and FixedUpdate only polls after that
 * lookup sets keepChecking.
 */
using UnityEngine;

public class bossWatcher : MonoBehaviour
{
    public checkLaika spaceDog;
    Boss boss;

    LevelManager levelManager;
    scoreCalculator scoreCalc;

    bool keepChecking;
    bool calcScores;
    // Start is called before the first frame update
    void Start()
    {
        levelManager=FindObjectOfType<LevelManager>();
        scoreCalc=FindObjectOfType<scoreCalculator>();

        Invoke("checkBoss",1);
    }

    void checkBoss()
    {
        boss=FindObjectOfType<Boss>();
        keepChecking=true;
    }

    private void FixedUpdate()
    {
        if(keepChecking)
        {
            // A destroyed Boss compares equal to null under Unity's object equality, and so does a
            // lookup that found no Boss at all.
            if(boss==null)
            {
                if(!calcScores)
                {
                    calcScores=true;
                    scoreCalc.calculateScore();
                    scoreCalc.beginFadeIn=true;

                    checkPerfectGame();
                }
                keepChecking=false;
            }
        }
    }
    void checkPerfectGame()
    {
        if(spaceDog!=null && spaceDog.untouched)
        {
            spaceDog.spawnDog();
        }
    }
}
