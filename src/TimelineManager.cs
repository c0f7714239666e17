/*
 * Holds timeline state on an object that survives scene loads, reached through INSTANCE.
 * SetTimelineNames builds the fifteen photo names from the choices CharacterManager holds, so that
 * manager must have woken first. StoreChoice records a VR event's title and answer, and
 * ProcessChoice hands a title to the matching SharedData check. ClearTimelineData empties the
 * state, while ResetTimelineData re-arms the four events and rebuilds the names.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the timeline between scenes: the photo names in order, the photos queued to change, and the VR event played
/// last.
/// </summary>
public class TimelineManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. A second manager overwrites it, while DontDestroyOnLoad keeps the earlier
    /// object alive.
    /// </summary>
    public static TimelineManager INSTANCE;

    [Header("Timeline")]
    public string[] timelinePhotoName = new string[15];
    public Sprite[] timelinePhotoImages;
    /// <summary>
    /// Index 0 holds Mia's avatar, index 1 Tom's, then the friends'.
    /// </summary>
    public Sprite[] userAvatars;
    public Sprite[] eventActionButtons;
    public List<PhotoProperties> photosRequiredToChange = new List<PhotoProperties>();
    public bool firstTimeOpeningTimeline = true;

    [Space(10)]
    [Header("VR Events")]
    // True while the event has not been played yet.
    public bool checkConsumablesEventActive = true;
    public bool checkDistractionEventActive = true;
    public bool checkRoadSaftyEventActive = true;
    public bool checkMoreSaftyEventActive = true;
    public string storedChoiceEvent;
    public bool storedSelectedYes;
    public bool VRVideoComplete;
    public string vrVideoTitle;
    public string previousScene;

    void Awake()
    {
        INSTANCE = this;
        DontDestroyOnLoad(gameObject);
    }

    //sets the base timeline for the saved character
    public void SetTimelineNames()
    {
        // Throws NullReferenceException if no CharacterManager has woken yet.
        CharacterChoices choices = CharacterManager.INSTANCE.characterChoices;
        // These names are used unless a choice below overrides them, so female, uni and gap year
        // need no test.
        string gender = "Female";
        string summer = "GapYear";
        string occupation = "Uni";

        if (choices.gender == CharacterChoices.Gender.male)
        {
            gender = "Male";
        }
        if (choices.occupation == CharacterChoices.Occupation.work)
        {
            occupation = "Work";
        }
        if (choices.travel == CharacterChoices.Travel.holiday)
        {
            // Personality counts only for a holiday; a gap year ignores it.
            if (choices.personality == CharacterChoices.Personality.adventurous)
            {
                summer = "HolidayAdventurous";
            }
            else
            {
                summer = "HolidayAmbitious";
            }
        }

        // Gender goes into every name, the summer choice only into the fourth and the occupation
        // only into the eighth. A male adventurous worker on holiday gets
        // photo004_A_Male_HolidayAdventurous and photo008_AB_Male_Work.
        timelinePhotoName = new string[]
        {
            "photo001_" + gender, "photo002_" + gender, "photo003_A_" + gender, "photo004_A_" + gender + "_" + summer,
            "photo005_AB_" + gender, "photo006_AB_" + gender, "photo007_ABC_" + gender, "photo008_AB_" + gender + "_" + occupation,
            "photo009_A_" + gender, "photo010_ABC_" + gender, "photo011_ABC_" + gender, "photo012_ABC_" + gender,
            "photo013_A_" + gender, "photo014_A_" + gender, "photo015_A_" + gender
        };
    }

    public void StoreChoice(string title, bool selectedYes)
    {
        // Only records the event; nothing is passed on until ProcessChoice is called with it.
        storedChoiceEvent = title;
        storedSelectedYes = selectedYes;
    }

    //runs the event's changes on the timeline once all its photos exist
    public void ProcessChoice(string title, bool selectedYes)
    {
        // Titles come in pairs that share one SharedData check, and any other title does nothing.
        switch (title)
        {
            case "Drug Driving":
            case "Drink Driving":
                SharedData.INSTANCE.CheckConsumableEvent(selectedYes);
                break;
            case "Pedestrian":
            case "Passenger Distraction":
                SharedData.INSTANCE.CheckDistractionEvent(selectedYes);
                break;
            case "Rural Road":
            case "Speeding":
                SharedData.INSTANCE.CheckRoadSaftyEvent(selectedYes);
                break;
            case "Seat Belt":
            case "Mobile":
                SharedData.INSTANCE.CheckMoreSaftyEvent(selectedYes);
                break;
            default:
                break;
        }
    }

    //forgets the played timeline
    public void ClearTimelineData()
    {
        // Leaves fifteen nulls rather than names, and vrVideoTitle and previousScene keep their
        // values.
        timelinePhotoName = new string[15];
        storedChoiceEvent = null;
        storedSelectedYes = false;
        VRVideoComplete = false;
        ResetEvents();
    }

    //rebuilds the base timeline for the current character
    public void ResetTimelineData()
    {
        // Unlike ClearTimelineData, this leaves storedChoiceEvent and storedSelectedYes as they
        // are.
        ResetEvents();
        SetTimelineNames();
    }

    void ResetEvents()
    {
        // Clear empties the list in place, so any other holder of this list sees it empty too.
        photosRequiredToChange.Clear();
        checkConsumablesEventActive = true;
        checkDistractionEventActive = true;
        checkRoadSaftyEventActive = true;
        checkMoreSaftyEventActive = true;
    }
}
