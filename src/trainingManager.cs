using UnityEngine;

/// <summary>
/// Steps through the training areas one at a time. Only one area is active at once, and stage N
/// shows stages[N-1].
/// </summary>
public class trainingManager : MonoBehaviour
{
    public GameObject[] stages;     //Reference collection to training areas

    /// <summary>
    /// This starts at 1 because stage 1 is already shown by Start. The first advanceTraining call
    /// therefore moves to stage 2.
    /// </summary>
    private int trainingStage = 1;  //Training stage
    private bool advance;           //Advance flag
    // Use this for initialization
    void Start()
    {
        //Disable all the areas
        foreach (GameObject GO in stages)
        {
            GO.SetActive(false);
        }
        //Start by enabling the first area
        stages[0].SetActive(true);
    }

    // Called every fixed physics step
    void FixedUpdate()
    {
        //Check if a training area has been completed
        if (advance)
        {
            //Lower advance flag
            advance = false;
            // Cases 1 to 7 each need at least that many entries in stages. A stage above 7 falls
            // through to default, so the last area shown stays active.
            switch (trainingStage)
            {
                case 1:
                    //Disable all the areas
                    foreach (GameObject GO in stages)
                    {
                        GO.SetActive(false);
                    }
                    //Enable the first area
                    stages[0].SetActive(true);
                    break;
                case 2:
                    //Disable all the areas
                    foreach (GameObject GO in stages)
                    {
                        GO.SetActive(false);
                    }
                    //Enable the second area
                    stages[1].SetActive(true);
                    break;
                case 3:
                    //Disable all the areas
                    foreach (GameObject GO in stages)
                    {
                        GO.SetActive(false);
                    }
                    //Enable the third area
                    stages[2].SetActive(true);
                    break;
                case 4:
                    //Disable all the areas
                    foreach (GameObject GO in stages)
                    {
                        GO.SetActive(false);
                    }
                    //Enable the fourth area
                    stages[3].SetActive(true);
                    break;
                case 5:
                    //Disable all the areas
                    foreach (GameObject GO in stages)
                    {
                        GO.SetActive(false);
                    }
                    //Enable the fifth area
                    stages[4].SetActive(true);
                    break;
                case 6:
                    //Disable all the areas
                    foreach (GameObject GO in stages)
                    {
                        GO.SetActive(false);
                    }
                    //Enable the sixth area
                    stages[5].SetActive(true);
                    break;
                case 7:
                    //Disable all the areas
                    foreach (GameObject GO in stages)
                    {
                        GO.SetActive(false);
                    }
                    //Enable the seventh area
                    stages[6].SetActive(true);
                    break;
                default:
                    break;
            }
        }
    }

    //Advance to the next training area
    public void advanceTraining()
    {
        // The stage change is only applied on the next FixedUpdate. Two calls before that step
        // skip a stage, because the counter goes up twice but the switch runs once.
        trainingStage++;
        advance = true;
    }
}
