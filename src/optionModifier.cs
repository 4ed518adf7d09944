/*
 * Steps an OptionsRange selection left or right when an arrow object is pressed. The pressed
 * GameObject's name picks the direction, the current position is found by searching optionsCodes
 * for optionCode, and movement stops at either end instead of wrapping.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OptionModifier : MonoBehaviour , IPointerDownHandler
{
    public GameObject parent;

    OptionsRange optionsRange;

    private void Start()
    {
        optionsRange=parent.GetComponent<OptionsRange>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        int currentIndex=0;

        for(int i=0;i<optionsRange.optionsCodes.Length;i++)
        {
            // If optionCode matches no entry, currentIndex stays 0 and the arrows step from the
            // first option.
            if(optionsRange.optionCode==optionsRange.optionsCodes[i])
            {
                currentIndex=i;
            }
        }
        

        // An object named anything other than ArrowL or ArrowR does nothing when pressed.
        if(name=="ArrowL")
        {
            if(currentIndex!=0)
            {
                optionsRange.optionCode=optionsRange.optionsCodes[currentIndex-1];
                optionsRange.SetOption(currentIndex-1);
            }
        }
        else if(name=="ArrowR")
        {
            // With three codes, index 2 is the last one, so ArrowR is ignored there.
            if(currentIndex!=optionsRange.optionsCodes.Length-1)
            {
                optionsRange.optionCode=optionsRange.optionsCodes[currentIndex+1];
                optionsRange.SetOption(currentIndex+1);
            }
        }
    }
}
