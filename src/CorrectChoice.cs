/*
 * Button handler that records a yes for the linked ChoiceScript's event, then hides the window
 * background.
 */
using UnityEngine;
using UnityEngine.UI;

public class CorrectChoice : MonoBehaviour {


    public Text vrEventDescription;
    public Text vrEventTitle;
    public Image actionButtonText;
    public ChoiceScript choiceScript;
    public GameObject windowsBackground;

    public void ChangeToBadChoice()
    {
        choiceScript.PassOverChoice(true);
        windowsBackground.SetActive(false);
    }
}
