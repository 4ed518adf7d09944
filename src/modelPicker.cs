/*
 * Gives the sprite a random entry from models when the component starts.
 */
using UnityEngine;

public class modelPicker : MonoBehaviour
{
    public Sprite[] models;
    int rdm;

    void Start()
    {
        getRdmModel();
    }

    void getRdmModel()
    {
        // Integer Range excludes the upper bound, so every index is valid whenever models is not
        // empty.
        rdm = Random.Range(0, models.Length);
        GetComponent<SpriteRenderer>().sprite = models[rdm];
    }
}
