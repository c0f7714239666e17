using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Drives the start-menu flow: gender pick, then one question per index, then the explore-timeline
/// button.
/// </summary>
public class ChoicesManager : MonoBehaviour {

    [Header("Question Properties")]
    public string[] questions;
    public Text questionText;
    public Sprite[] answersA;
    public Image answerAText;
    public Sprite[] answersB;
    public Image answerBText;
	/// <summary>
	/// answerTopic, answersA, answersB and answerBXPos are indexed in parallel with questions, so
	/// all of them need at least questions.Length entries.
	/// </summary>
	public string[] answerTopic;

    [Space(10)]
    [Header("Layout Properties")]
    public float yPos;
    [SerializeField]
	private GameObject[] answerBXPos;
	public float[] answerBWidth;

    [Space(10)]
    [Header("Mia Properties")]
    public GameObject miaText;
    public GameObject startingMiaText;
    public GameObject miaAvatar;
    public GameObject chosenAvatarMia;
    public GameObject miaOriginalLocation;

    [Space(10)]
    [Header("Tom Properties")]
    public GameObject tomText;
    public GameObject startingTomText;
    public GameObject tomAvatar;
    public GameObject chosenAvatarTom;
    public GameObject tomOriginalLocation;

    [Space(10)]
    [Header("Misc")]
    public GameObject appLogo;
    public GameObject instructionsSelection;
    public LevelManager levelManager;
    public CanvasGroup fadeInContent;

    [Space(10)]
    [Header("Client Amends")]
    public GameObject amendedInstructionSelection;
    public GameObject amendedExploreTimelineButton;
    public GameObject backButtonInScene;
    public float timeToWait;
    private float currentWaitTime;


    private CharacterManager characterManager;
    /// <summary>
    /// -1 means no question is shown yet. The gender pick moves it to 0, so from then on it is the
    /// index of the question on screen.
    /// </summary>
    private int questionsAsked = -1;
    public float buttonScale = 0.3f;

    void Start()
    {
        CheckHowSceneWasAccesed();
    }

    void Init()
    {
        characterManager = CharacterManager.INSTANCE;
        characterManager.characterChoices.gender = CharacterChoices.Gender.unselected;
        // Saved straight away so a gender left from an earlier session is not carried into this
        // one.
        characterManager.Save();

        TimelineManager.INSTANCE.ClearTimelineData();

        TimelineManager.INSTANCE.firstTimeOpeningTimeline = true;
        
        // Avatars may have been animated away from their start position, so they are put back at
        // their anchors.
        miaAvatar.GetComponent<RectTransform>().localPosition = miaOriginalLocation.GetComponent<RectTransform>().localPosition;
        tomAvatar.GetComponent<RectTransform>().localPosition = tomOriginalLocation.GetComponent<RectTransform>().localPosition;
    }

    //function that checks which gender was passed in the parameter and assignes it to the characters variables
    public void ChosenGender(string gender)
    {
        // Hidden first so the next question fades in after the text has been swapped.
        fadeInContent.alpha = 0;

        if (gender == "male")
        {
            //assigning the male gender
            CharacterManager.INSTANCE.characterChoices.gender = CharacterChoices.Gender.male;
        }
        else if (gender == "female")
        {
            //assigning the female gender
            CharacterManager.INSTANCE.characterChoices.gender = CharacterChoices.Gender.female;
        }

        questionText.gameObject.SetActive(true); //activate the text

        // Changes the text of the quesiton 
        ChosenAnswer(gender);

        //DOTWEEN Shortcut used to create the fade in effect on startScreen
        fadeInContent.DOFade(1, 0.4f);
    }

    //Function that assigns the chosen answer when the user clicks yes or no
    public void ChosenAnswer(string chosenAnswer)
    {
        //check if the inputted data is a string that filtered through the yes/no button
        //if so dont do that filter through system
        if (chosenAnswer == "male" || chosenAnswer == "female")
        {
        }
        //if the above satement is false do filter system accordingly
        else
        {
            // questionsAsked stays below questions.Length here, because reaching the end hides the
            // answer buttons. Answers other than "a" or "b" are ignored.
            if (questionsAsked <= questions.Length)
            {
                //checks to see what topic the questions is referring to and what kind of answer was chosen
                if (answerTopic[questionsAsked] == "travel")
                {
                    switch (chosenAnswer)
                    {
                        case "a":
                            CharacterManager.INSTANCE.characterChoices.travel = CharacterChoices.Travel.travelling;
                            break;
                        case "b":
                            CharacterManager.INSTANCE.characterChoices.travel = CharacterChoices.Travel.holiday;
                            break;
                        default:
                            break;
                    }
                }
                else if (answerTopic[questionsAsked] == "occupation")
                {
                    switch (chosenAnswer)
                    {
                        case "a":
                            CharacterManager.INSTANCE.characterChoices.occupation = CharacterChoices.Occupation.university;
                            break;
                        case "b":
                            CharacterManager.INSTANCE.characterChoices.occupation = CharacterChoices.Occupation.work;
                            break;
                        default:
                            break;
                    }
                }
                else if (answerTopic[questionsAsked] == "personality")
                {
                    switch (chosenAnswer)
                    {
                        case "a":
                            CharacterManager.INSTANCE.characterChoices.personality = CharacterChoices.Personality.adventurous;
                            break;
                        case "b":
                            CharacterManager.INSTANCE.characterChoices.personality = CharacterChoices.Personality.ambitious;
                            break;
                        default:
                            break;
                    }
                }
                else if (answerTopic[questionsAsked] == "chances")
                {
                    switch (chosenAnswer)
                    {
                        case "a":
                            CharacterManager.INSTANCE.characterChoices.chances = CharacterChoices.Chances.risky;
                            break;
                        case "b":
                            CharacterManager.INSTANCE.characterChoices.chances = CharacterChoices.Chances.cautious;
                            break;
                        default:
                            break;
                    }
                }
                else if (answerTopic[questionsAsked] == "social")
                {
                    switch (chosenAnswer)
                    {
                        case "a":
                            CharacterManager.INSTANCE.characterChoices.social = CharacterChoices.Social.party;
                            break;
                        case "b":
                            CharacterManager.INSTANCE.characterChoices.social = CharacterChoices.Social.friends;
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        //save to observe if there has been a change or update of the choices
        CharacterManager.INSTANCE.Save();

        // Moved forward after the answer is recorded, because the answer belongs to the question
        // that was on screen. Example: with 5 questions, the fifth answer takes the index from 4
        // to 5, which ends the flow.
        questionsAsked++;

        //check if final question was asked to load the final scene i.e Timeline for VR
        if (questionsAsked >= questions.Length)
        {
            // End of the questions: the answer buttons and character text are hidden and the
            // explore button is prepared to fade in after a delay.
            SetAll(false);

            chosenAvatarMia.SetActive(false);
            miaText.SetActive(false);
            chosenAvatarTom.SetActive(false);
            tomText.SetActive(false);
            amendedInstructionSelection.SetActive(true);

            Color buttonColor = amendedExploreTimelineButton.GetComponent<Image>().color;
            // Alpha starts at 0 so the DOFade in AmmendDisplayButton has something to fade from.
            buttonColor.a = 0f;
            amendedExploreTimelineButton.GetComponent<Image>().color = buttonColor;

            currentWaitTime = 0.0f;

            // Started by name so PreviousQuestion can stop it with StopCoroutine by the same
            // string.
            StartCoroutine("AmmendTimeToWaitForButton");

        }
        //if the above if statement fails
        //meaning if there are more questions to ask the user keep the paragraph on the screen and display
        //this paragraph replaces the previous paragraph and can so forth
        else
        {
            //change the paragraph so a new one appears
            questionText.text = questions[questionsAsked];

            //change the yes/no text
            answerAText.sprite = answersA[questionsAsked];
            answerAText.GetComponent<Image>().SetNativeSize();
            answerAText.GetComponent<RectTransform>().localScale = new Vector3(buttonScale, buttonScale, buttonScale);

            answerBText.sprite = answersB[questionsAsked];
            answerBText.GetComponent<Image>().SetNativeSize();
            answerBText.GetComponent<RectTransform>().localScale = new Vector3(buttonScale, buttonScale, buttonScale);

            // Answer B moves with the width of answer A for each question.
            answerBText.GetComponent<RectTransform>().localPosition = answerBXPos[questionsAsked].GetComponent<RectTransform>().localPosition;

            if(chosenAvatarMia.activeSelf)
            {
                miaText.SetActive(true);
            }
            else if(chosenAvatarTom.activeSelf)
            {
                tomText.SetActive(true);
            }
        }
    }

    IEnumerator AmmendTimeToWaitForButton ()
    {
        // The counter rises by 0.1 per second of real time, so a timeToWait of 1 means about 10
        // seconds.
        while (currentWaitTime < timeToWait)
        {
            currentWaitTime += 0.1f * Time.deltaTime;
            yield return null;
        }

        AmmendDisplayButton();

        yield return null;
    }

    //This function fades in the ammended button to link to the timeline
    void AmmendActivation()
    {
        backButtonInScene.GetComponent<BackButtonOnClickWorkAround>().enabled = true;
        amendedExploreTimelineButton.GetComponent<OnClickWorkAround>().enabled = true;

    }

    void AmmendDisplayButton()
    {
        // Clicks are turned off during the fade and turned back on in AmmendActivation when it
        // finishes, so the button cannot be pressed while half visible.
        backButtonInScene.GetComponent<BackButtonOnClickWorkAround>().enabled = false;
        amendedExploreTimelineButton.GetComponent<OnClickWorkAround>().enabled = false;

        amendedExploreTimelineButton.GetComponent<Image>().DOFade(1, 0.5f).OnComplete(AmmendActivation);

    }

    //simple function to deactivate all the components that were activated through the start screen animator
    void SetAll(bool enabled)
    {
		answerAText.transform.parent.gameObject.SetActive(enabled);
		answerBText.transform.parent.gameObject.SetActive(enabled);
    }

    //fucntion used to open the timeline in the start menu when the user has chosen their answers to all questions
    public void OpenTimelineScene()
    {
        if (levelManager != null)
        {
            levelManager.StartLoadingScene("Scene_Timeline");
        }
    }

    //Function to go back to the previous question or back to the start screen itself
    public void PreviousQuestion()
    {
       


        //if condition to check if user is at the first question
        questionsAsked--;
        // Going back from the gender screen (index -1) lands on -2, which clears the gender and
        // reloads the start menu.
        if (questionsAsked <= -2)
        {
            CharacterManager.INSTANCE.characterChoices.gender = CharacterChoices.Gender.unselected;
            //Back to start screen
            levelManager.StartLoadingScene("Scene_Start_Menu");
        }
        //if condition to check if user is at back at the first question of the process
        else if (questionsAsked == -1)
        {
            questionText.gameObject.SetActive(false);
            chosenAvatarMia.SetActive(false);
            chosenAvatarTom.SetActive(false);
            miaText.SetActive(false);
            tomText.SetActive(false);
            appLogo.SetActive(true);
            miaAvatar.SetActive(true);
            tomAvatar.SetActive(true);
            ResetSetFirstQuestion();
        }
        //if user hasnt reached the first question - just display the last question
        else
        {
            if (CharacterManager.INSTANCE.characterChoices.gender == CharacterChoices.Gender.female)
            {         
                miaText.SetActive(true);
                chosenAvatarMia.SetActive(true);           
            }
            else if (CharacterManager.INSTANCE.characterChoices.gender == CharacterChoices.Gender.male)
            {
                tomText.SetActive(true);
                chosenAvatarTom.SetActive(true);
            }


            // If the user returns from the end screen, the pending explore button is cancelled.
            StopCoroutine("AmmendTimeToWaitForButton");
            amendedInstructionSelection.SetActive(false);

                // Shows the answer buttons again, which the end screen hid.
                SetAll(true);
                
                //change the paragraph so a new one appears
                questionText.text = questions[questionsAsked];
            

            //change the yes/no text
            answerAText.sprite = answersA[questionsAsked];
            answerAText.GetComponent<Image>().SetNativeSize();
            answerAText.GetComponent<RectTransform>().localScale = new Vector3(buttonScale, buttonScale, buttonScale);

            answerBText.sprite = answersB[questionsAsked];
            answerBText.GetComponent<Image>().SetNativeSize();
            answerBText.GetComponent<RectTransform>().localScale = new Vector3(buttonScale, buttonScale, buttonScale);

            answerBText.GetComponent<RectTransform>().localPosition = answerBXPos[questionsAsked].GetComponent<RectTransform>().localPosition;
        }
    }

    //Function that checks how the scene was assesed
    //meaning depending on if they pressed back and then continued to the here
    //or if they just accessed this scene freshly this function runs
    void CheckHowSceneWasAccesed()
    {
        Init();
    }

    //function to re-enable and reset the layout of the start menu if the user reselects an avatar later on
    void ResetSetFirstQuestion()
    {
        miaAvatar.GetComponent<CanvasGroup>().alpha = 1;
        // 0.12 is the resting avatar scale used on the selection screen.
        miaAvatar.GetComponent<RectTransform>().localScale = new Vector3(0.12f, 0.12f, 0.12f);
        miaAvatar.GetComponent<RectTransform>().localPosition = miaOriginalLocation.GetComponent<RectTransform>().localPosition;
        startingMiaText.SetActive(true);

        appLogo.GetComponent<CanvasGroup>().alpha = 1;

        tomAvatar.GetComponent<CanvasGroup>().alpha = 1;
        tomAvatar.GetComponent<RectTransform>().localScale = new Vector3(0.12f, 0.12f, 0.12f);
        tomAvatar.GetComponent<RectTransform>().localPosition = tomOriginalLocation.GetComponent<RectTransform>().localPosition;
        startingTomText.SetActive(true);


    }
}
