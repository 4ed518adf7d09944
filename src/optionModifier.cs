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

    /// <summary>
    /// Finds the current option's index, then steps left or right, stopping at either end of
    /// optionsCodes.
    /// </summary>
    public void OnPointerDown(PointerEventData evenData)
    {
        int savedValue=0;

        for(int i=0;i<optionsRange.optionsCodes.Length;i++)
        {
            // If optionCode matches no entry, savedValue stays 0 and the arrows step from the
            // first option.
            if(optionsRange.optionCode==optionsRange.optionsCodes[i])
            {
                savedValue=i;
            }
        }
        

        // The arrow direction comes from the GameObject name, so renaming the arrows disables
        // them.
        if(name=="ArrowL")
        {
            if(savedValue!=0)
            {
                optionsRange.optionCode=optionsRange.optionsCodes[savedValue-1];
                optionsRange.SetOption(savedValue-1);
            }
        }
        else if(name=="ArrowR")
        {
            if(savedValue!=optionsRange.optionsCodes.Length-1)
            {
                optionsRange.optionCode=optionsRange.optionsCodes[savedValue+1];
                optionsRange.SetOption(savedValue+1);
            }
        }
    }
}
