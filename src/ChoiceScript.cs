/*
 * Holds one VR event's title, question and answers, which come either from XML photo data matched
 * by timeline name or from values passed in directly, and records the player's yes/no for that
 * title. PassOverChoice turns off the answer buttons on the object tagged SelectedPhoto. It then
 * stores the choice in TimelineManager keyed by vrEventTitle, so a setup method should run before
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChoiceScript : MonoBehaviour {

    public Image accompanyImage;
    public Text eventText;
    public string choiceName;
    public string xmlDataPath;
    public bool safeChoice;

    /// <summary>
    /// Serialized, so the title can come from the Inspector; the other event fields are set only
    /// through the setup methods.
    /// </summary>
    [SerializeField] string vrEventTitle;
    string vrEventQuestion;
    string vrEventRightAnswer;
    string vrEventWrongAnswer;
    int vrEventActionButton;
    QuestionController questionController;

    public string VREventQuestion
    {
        get
        {
            return vrEventQuestion;
        }
    }

    public string VREventRightAnswer
    {
        get
        {
            return vrEventRightAnswer;
        }
    }

    public string VREventWrongAnswer
    {
        get
        {
            return vrEventWrongAnswer;
        }
    }


    public void PassOverChoice (bool selectedYes)
    {
        // FindGameObjectWithTag returns null when nothing has the tag, and this line then throws.
        questionController = GameObject.FindGameObjectWithTag("SelectedPhoto").GetComponent<QuestionController>();
        questionController.SetupAnswerButtons(false);

        TimelineManager.INSTANCE.StoreChoice(vrEventTitle, selectedYes);
    }

    public void SetupVREvent (string timelineName)
    {
        LoadPhotoXMLData userPhotoProperties = LoadPhotoXMLData.Load();

        // The first photo whose timelineName matches wins; with no match every field keeps its
        // previous value.
        foreach (Photo photoClass in userPhotoProperties.photoProperties)
        {                      
            if (photoClass.timelineName == timelineName)
            {
                vrEventTitle = photoClass.title;
                vrEventQuestion = photoClass.vrEventQuestion;
                vrEventRightAnswer = photoClass.vrEventRightAnswer;
                vrEventWrongAnswer = photoClass.vrEventWrongAnswer;
                vrEventActionButton = photoClass.vrEventActionButton;
                break;
            }
        }
    }

    public void SetupVREventTitle(string eventTitle)
    {
        vrEventTitle = eventTitle;
    }

    public void SetupAnswerBox (string title, string goodChoiceAnswer, string badChoiceAnswer, int actionButton)
    {
        vrEventTitle = title;
        vrEventRightAnswer = goodChoiceAnswer;
        vrEventWrongAnswer = badChoiceAnswer;
        vrEventActionButton = actionButton;
    }
}
