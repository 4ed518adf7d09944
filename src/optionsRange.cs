using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// optionsList and optionsCodes are parallel arrays; the text at index i labels the code at index
/// i.
/// </summary>
public class OptionsRange : MonoBehaviour
{
    public string[] optionsList;
    public int[] optionsCodes;

    public int optionCode;

    //set next option for arrow
    public void SetOption(int index)
    {
        optionCode=optionsCodes[index];
        GetComponent<Text>().text=optionsList[index];
    }
    //initialice text for options list on arrows
    public void InitOption(int value)
    {
        // A value not in optionsCodes leaves the text unchanged.
        for(int i=0; i< optionsCodes.Length;i++)
        {
            if(value==optionsCodes[i])
            {
                GetComponent<Text>().text=optionsList[i];
            }
        }
    }
}
