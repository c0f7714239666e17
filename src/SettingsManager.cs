using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SettingsManager : MonoBehaviour {

    //Here below are the configurations for the settings windows thats avaiable
    [Header("Setting Windows")]
    public GameObject settingsWindow;
    public GameObject vrWindow;
    public GameObject defaultSettingsWindow;
    public GameObject resetTimelineWindow;
    public GameObject timelineSettingsWindow;
    public GameObject creditsWindow;
    public GameObject downloadVRWindow;

    [Space(10)]
    [Header("Misc")]
    public LevelManager levelManager;
    [SerializeField]
    private bool optionMenuOpen;

    //SCRIPT ACCESS STARTS HERE
    public SharedData sharedData;

    //acccessing the TimelineManager singleton 
    private TimelineManager timelineManager = TimelineManager.INSTANCE;
    private CharacterManager characterManager = CharacterManager.INSTANCE;
    private VRGalleryManager vrGallery = VRGalleryManager.INSTANCE;


    //Script access ends here


    //initialse the view of the settings menu
    //uses the current scene we are at to display an option
    public void Init()
    {
        CheckScene();
    }

    //switch statement that checks what scene we have entered into and displays the associated settings manager
    void CheckScene()
    {
        switch (SceneManager.GetActiveScene().name)
        {
            case "Scene_Timeline":
                defaultSettingsWindow.SetActive(false);
                timelineSettingsWindow.SetActive(true);
                // Filled only in the timeline scene. The reset, character-select and settings
                // methods depend on it.
                if (sharedData == null)
                {
                    sharedData = SharedData.INSTANCE;
                }
                break;
            default:

                defaultSettingsWindow.SetActive(true);
                timelineSettingsWindow.SetActive(false);
                break;

        }

    }

    //open setttings window
    public void OpenSettingsMenu()
    {
        


        //checks if there is a canvas currently active in the current scene
        //if there is close the canvas
        if (GameObject.FindGameObjectWithTag("Settings"))
        {
            // Pressing the settings button again closes the open canvas, so it works as a toggle.
            Destroy(GameObject.FindGameObjectWithTag("Settings"));

            optionMenuOpen = false;
        }
        //if hte above needs to fail then open the settings canvas
        else if (!GameObject.FindGameObjectWithTag("Settings"))
        {
            GameObject settingsCanvas = Instantiate(Resources.Load("Prefabs/UI/Settings/SettingsCanvas"), Vector3.zero, Quaternion.identity) as GameObject;

            // Each new canvas sets its own windows for the current scene.
            settingsCanvas.GetComponent<SettingsManager>().Init();
        }
    }

    //function to open vr window from settings menu
    //this function only enables and disables different windows within the settings menu
    public void OpenVRGallery()
    {
        if (vrWindow != null)
        {
            vrWindow.SetActive(true);
            vrGallery.GenerateVRGallery();

        }
    }

    //function to switch the canvas over to the credits window
    //only enables and disables different windows within the settings menu window
    public void DisplayCredits()
    {
        if (creditsWindow != null)
        {
            creditsWindow.SetActive(true);
        }
    }

    //function to reset all the timeline in the timeline scene only
    //instantiates a confirmation box before reseting
    public void ResetTimelineData(bool isConfirmationWindow)
    {
        Scene scene = SceneManager.GetActiveScene();
        string sceneName = scene.name;

        //if the window has not been access open and instantiate confirmation window
        if (!isConfirmationWindow)
        {
            // The first call only opens a confirmation canvas. That canvas calls back with true,
            // so sharedData is passed along for it.
            GameObject confirmation = Instantiate(Resources.Load("Prefabs/UI/Settings/Reset_Timeline_Confirm_Canvas")) as GameObject;

            SettingsManager settingsManager = confirmation.GetComponent<SettingsManager>();
            settingsManager.sharedData = sharedData;
        }
        //if the window is access then reset your current orientation in the scene
        //then reload the scene
        else if (isConfirmationWindow)
        {
            sharedData.ResetTimeline();
            // The stored choice event is cleared so the reloaded timeline does not resume a
            // pending choice.
            timelineManager.storedChoiceEvent = null;
            levelManager.StartLoadingScene(sceneName);
        }
    }

    //fucniton that clicks back to previous window if there is one active
    //if not the function just deletes the current settings menu
    public void GoBackToCharacterSelect(bool isConfirmationWindow)
    {
        if (!isConfirmationWindow)
        {
            GameObject confirmation = Instantiate(Resources.Load("Prefabs/UI/Settings/Character_Select_Confirm_Canvas")) as GameObject;

            SettingsManager settingsManager = confirmation.GetComponent<SettingsManager>();
            settingsManager.sharedData = sharedData;

        }
        else if (isConfirmationWindow)
        {
            sharedData.ResetTimeline();
            timelineManager.storedChoiceEvent = null;
            levelManager.StartLoadingScene("Scene_Character_Select");
        }
    }


    //function to simply go back buttons of the above functions
    public void BackButton()
    {
        if(vrWindow.activeSelf)
        {
            vrWindow.SetActive(false);    
        }
        else if(creditsWindow.activeSelf)
        {
            creditsWindow.SetActive(false);
        }
        else
        {
            Destroy(GameObject.FindGameObjectWithTag("Settings"));
        }
    }

    //fucntion to load a new scene
    public void LoadScene(string scene)
    {
        // LoadScene finishes at the end of the frame, so the reset below still runs in this scene.
        SceneManager.LoadScene(scene);

        if (scene == "Scene_Start_Menu")
        {
            ResetAllGameplayData();
        }
    }

    //function to quit back to the home screen when in the timeline scene
    //checks what stage the user is at in the confirmation phase
    public void QuitToMainMenu(string stage)
    {
        switch (stage)
        {
            //if this is the final rut down to the LOADstart menu fucnthion
            //also resets the gamepaly timeline system data
            case "two":
                // "two" is the second confirmation. Everything else opens the first confirmation,
                // which offers the other character.
                timelineManager.SetTimelineNames();
                // Set to true, unlike ResetAllGameplayData, so the timeline counts as first-time
                // on the next visit.
                timelineManager.firstTimeOpeningTimeline = true;

                timelineManager.checkConsumablesEventActive = true;
                timelineManager.checkDistractionEventActive = true;
                timelineManager.checkRoadSaftyEventActive = true;
                timelineManager.checkMoreSaftyEventActive = true;
                levelManager.StartLoadingScene("Scene_Start_Menu");
                break;
            //if this is one to warn before fully clicking back to the start menu
            //display the quit timeline confirm 2 window
            case "one":
                Instantiate(Resources.Load("Prefabs/UI/Settings/Quit_Timeline_Confirm_Canvas_Two"));
                Destroy(this.gameObject);
                break;
            //run this if the previous if statements fail
            default:
                GameObject confirmation = Instantiate(Resources.Load("Prefabs/UI/Settings/Quit_Timeline_Confirm_Canvas_One")) as GameObject;
                QuitWindowProperties quitWindowProperties = confirmation.GetComponent<QuitWindowProperties>();

                if (characterManager.characterChoices.gender == CharacterChoices.Gender.male)
                {
                    quitWindowProperties.whyNotText.text = "Why not explore Mia's timeline to see more VR events?";
                    // Index 0 holds Mia's avatar and index 1 holds Tom's, so the other character
                    // is always the one shown.
                    quitWindowProperties.characterAvatar.sprite = timelineManager.userAvatars[0];
                    quitWindowProperties.playAsText.text = "Play as Mia";
                }
                else if (characterManager.characterChoices.gender == CharacterChoices.Gender.female)
                {
                    quitWindowProperties.whyNotText.text = "Why not explore Tom's timeline to see more VR events?";
                    quitWindowProperties.characterAvatar.sprite = timelineManager.userAvatars[1];
                    quitWindowProperties.playAsText.text = "Play as Tom";
                }
                break;
        }
    }

    //simple fucntion to just destroy the current window that is active
    public void CloseOpenWindow()
    {
        Destroy(this.gameObject);
    }

    //this just moves back tot he character select screen 
    public void GoToCharacterSelect()
    {
        ResetAllGameplayData();
        SceneManager.LoadScene("Scene_Character_Select");
        // The settings canvas is destroyed separately, because this object may be a separate
        // confirmation canvas.
        Destroy(GameObject.FindGameObjectWithTag("Settings"));
        Destroy(this.gameObject);
    }

    //confirmation windows that instantiates show there is a prompt for the user tot eh opposite side of the timeline
    public void SwitchTimeline(bool isConfirmationWindow)
    {
        if (!isConfirmationWindow)
        {
            GameObject confirmation = Instantiate(Resources.Load("Prefabs/UI/Settings/Switch_Timeline_Confirm_Canvas")) as GameObject;

            QuitWindowProperties quitWindowProperties = confirmation.GetComponent<QuitWindowProperties>();

            if (characterManager.characterChoices.gender == CharacterChoices.Gender.male)
            {
                quitWindowProperties.whyNotText.text = "Explore Mia's timeline to view more VR events?";
                quitWindowProperties.characterAvatar.sprite = timelineManager.userAvatars[0];
            }
            else if (characterManager.characterChoices.gender == CharacterChoices.Gender.female)
            {
                quitWindowProperties.whyNotText.text = "Explore Tom's timeline to view more VR events?";
                quitWindowProperties.characterAvatar.sprite = timelineManager.userAvatars[1];
            }
        }
        else if (isConfirmationWindow)
        {
            ChangeCharacter();
        }
    }

    //the function to actually switch sides of the timeline from male to female and back
    public void ChangeCharacter()
    {
        Scene scene = SceneManager.GetActiveScene();

        string sceneName = scene.name;

        if (characterManager.characterChoices.gender == CharacterChoices.Gender.male)
        {
            characterManager.characterChoices.gender = CharacterChoices.Gender.female;
        }
        else if (characterManager.characterChoices.gender == CharacterChoices.Gender.female)
        {
            characterManager.characterChoices.gender = CharacterChoices.Gender.male;
        }

        // Switching characters clears the stored choice event, saves the new gender and resets the
        // timeline before the scene reloads.
        timelineManager.storedChoiceEvent = string.Empty;

        characterManager.Save();
        timelineManager.ResetTimelineData();

        levelManager.StartLoadingScene(sceneName);

    }


    //just resets all the data that the user has used so far before loading into the start menu
    private void ResetAllGameplayData()
    {
        if (timelineManager != null)
        {
            timelineManager.SetTimelineNames();
            timelineManager.firstTimeOpeningTimeline = false;

            timelineManager.checkConsumablesEventActive = true;
            timelineManager.checkDistractionEventActive = true;
            timelineManager.checkRoadSaftyEventActive = true;
            timelineManager.checkMoreSaftyEventActive = true;


            characterManager.characterChoices.ResetAllCharacterData();
            characterManager.Save();
            // Loaded straight after saving so the in-memory choices match what was stored.
            characterManager.Load();
        }
    }
}
