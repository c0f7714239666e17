using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using DG.Tweening;


// --------------------------------------------------------------------------------------- README
// To aid in comprehension, the following code has been generated to manage the Timeline UI
// scene. The code utlises the XML file and works in conjunction with the TimelineManager,
// CharacterChoices, LoadPhotoXMLData, PhotoProperties, and AnimationController scripts mainly.
// --------------------------------------------------------------------------------------- README


public class SharedData : MonoBehaviour 
{
    // Singleton instance
    public static SharedData INSTANCE;

    // Arrays 
    public PhotoProperties[] timelinePhoto;

    // Strings
    public string xmlDataPath;
    /// <summary>
    /// This is filled by SetupProfile and copied onto every photo by AssignActiveValues.
    /// </summary>
    public string username;

    // Image & Text
    public Image profileAvatar;
    /// <summary>
    /// Shows the profile name that SetupProfile sets from the chosen gender.
    /// </summary>
    public Text profileUsername;

    // RectTransform
    public RectTransform scrollerLength;

    // Sprites
    public Sprite profileImage;
    /// <summary>
    /// storedImages holds the male avatar at index 0 and the female avatar at index 1.
    /// </summary>
    public Sprite[] storedImages;

    // Prefabs
    CharacterChoices characterChoices;
    /// <summary>
    /// A field initializer runs when the component is created, possibly before CharacterManager has
    /// set its instance, so Start reads it again.
    /// </summary>
    CharacterManager characterManager = CharacterManager.INSTANCE;
    [SerializeField] TimelineManager timelineManager;

    // Integers
    int timelineLength;

    // Single
    public float photoWidth = 650f;
    /// <summary>
    /// Width value of the scroller.
    /// </summary>
    float scrollerWidth;
    /// <summary>
    /// butterflyTimeDelay is in units where 0.1 equals about one second of scaled time, because the
    /// delay loops add 0.1 times deltaTime.
    /// </summary>
    public float butterflyTimeDelay = 0.1f;

    // GameObjects
    GameObject timelineContainer;
    /// <summary>
    /// Hidden in Start and shown again only when a widened layout or a played VR event applies.
    /// </summary>
    public GameObject resetButton;
    /// <summary>
    /// While active, this layer covers the scroller until ReAssignPhotoTimelineNames hides it at
    /// the end of a reverse run.
    /// </summary>
    [SerializeField] public GameObject disableLayer;

    // Int
    int imageInCurrentLoop = 4;

    // VR Events
    public PhotoProperties lastVREventPhoto;

    private void Awake()
    {
        // INSTANCE is set in Awake so that other scripts can use it in their Start.
        Init();
    }

    /// <summary>
    /// Everything here depends on other singletons set in their own Awake, which is why it runs in
    /// Start.
    /// </summary>
    private void Start()
    {
        // Get singleton references
        timelineManager = TimelineManager.INSTANCE;
        characterManager = CharacterManager.INSTANCE;

        // Make sure the reset button is hidden if this is the first time opening the timline
        resetButton.SetActive(false);

        // Load
        characterManager.Load();
        // Both loads run before SetProperties, which reads characterChoices from the character
        // manager.
        VRGalleryManager.INSTANCE.Load();

        // Setups
        SetProperties();
    }

    /// <summary>
    /// Only the first SharedData becomes the shared instance.
    /// </summary>
    private void Init() 
    {
        // Singleton instance
        if (INSTANCE == null)
        {
            INSTANCE = this;
        }
        else if (INSTANCE != this)
        {
            // Only the first instance is kept, and a later duplicate destroys its whole
            // GameObject.
            Destroy(gameObject);
        }
    }

    // Store the required properties
    private void SetProperties() 
    {
        // Store main object references
        characterChoices = characterManager.characterChoices;

        // Generate the timeline
        GenerateTimeline();

        // Setup parts & behaviours of the timeline
        SetupProfile();
        // GenerateTimeline has already called StartOfTimeline before SetupProfile set the username
        // and avatar. This second pass through SetupTimeline is what applies them to the photos,
        // so SetupProfile must stay between the two calls.
        SetupTimeline();

        // Move to the previously selected photo
        GoToPreviouslySelectedPhoto();
    }

    // ----------------------------------------
    // Start Butterfly Effect Check
    // ----------------------------------------

    public void StartCheckingForButterflyEffect()
    {
        // Run routine to check for butterfly effect
        StartCoroutine("ButterflyEffectDelay");
    }

    /// <summary>
    /// Photos from index 7 onward are queued in reverse, and the reverse ripple then runs after a
    /// short delay.
    /// </summary>
    public void StartCheckingForReverseButterflyEffect()
    {
        // 1. Clear out any photos recorded
        // 2. Create a new list of photos that need to be changed
        // 3. Reverse the list so that it is going in the correct order to change to
        timelineManager.photosRequiredToChange.Clear();
        // Indices 0 to 6 are never queued here, so the reverse ripple only affects photos from
        // index 7 onward. Null slots, left when the timeline is shorter than the array, are
        // skipped.
        for (int photo = 7; photo < timelinePhoto.Length; photo++) 
        {
            if (timelinePhoto[photo] != null)
            {
                timelineManager.photosRequiredToChange.Add(timelinePhoto[photo]);
            }
        }
        // Reversing puts the last photo at index 0. Each step removes element 0, so the photos are
        // processed from the end of the timeline backwards.
        timelineManager.photosRequiredToChange.Reverse();

        // Run routine to check for butterfly effect
        StartCoroutine("ReverseButterflyEffectDelay");
    }

    /// <summary>
    /// The forward ripple check is delayed by about butterflyTimeDelay / 0.1 seconds.
    /// </summary>
    IEnumerator ButterflyEffectDelay() 
    {
        // Reset value
        float countUp = 0;
        // countUp grows by 0.1 per second of scaled time, so the default butterflyTimeDelay of 0.1
        // gives a wait of about 1 second. The wait scales with Time.deltaTime, so it does not
        // advance while Time.timeScale is 0.
        while (countUp < butterflyTimeDelay) 
        {
            // Increment and wait for next frame
            countUp += 0.1f * Time.deltaTime;
            yield return null;
        }

        // Then check for butterfly effect
        CheckButterflyEffectRequired();

        // Stop
        yield return null;
    }

    /// <summary>
    /// Same delay as the forward check, followed by the reverse check.
    /// </summary>
    IEnumerator ReverseButterflyEffectDelay() 
    {
        // Reset value
        float countUp = 0;
        while (countUp < butterflyTimeDelay) 
        {
            // Increment and wait for next frame
            countUp += 0.1f * Time.deltaTime;
            yield return null;
        }

        // Then check for butterfly effect
        CheckReverseButterflyEffectRequired();

        // Stop
        yield return null;
    }

    /// <summary>
    /// Waits before scrolling back so the timeline has settled.
    /// </summary>
    IEnumerator DelayBeforeGoingToSelectedVREvent()
    {
        // Reset value
        float countUp = 0;
        while(countUp < butterflyTimeDelay)
        {
            // Increment and wait for next frame
            countUp += 0.1f * Time.deltaTime;
            yield return null;
        }

        // Move to the assigned vr event
        GoToSelectedVREvent();

        // Stop
        yield return null;
    }

    /// <summary>
    /// Scrolls to the photo recorded by the last VR event method.
    /// </summary>
    void GoToSelectedVREvent()
    {
        if (lastVREventPhoto != null)
        {
            // Nothing happens if no VR event photo has been recorded yet.
            lastVREventPhoto.MoveToPreviousVRPhoto();
        }
    }

    // ---------------------------------------
    // Setup Butterfly Effect Check (Forwards)
    // ---------------------------------------

    public void CheckButterflyEffectRequired()
    {
        // Continue to check for photos that are required to be changed, by to the 0 index
        if (timelineManager.photosRequiredToChange.Count != 0)
        {
            // Check to see which animation to run
            if (timelineManager.photosRequiredToChange[0].photoPropertiesToChangeTo.Contains("photo013_BC") || timelineManager.photosRequiredToChange[0].photoPropertiesToChangeTo.Contains("photo013_D"))
            {
                // This doesn't move all of the images around in the timeline
                timelineManager.photosRequiredToChange[0].AnimateToNewChangesRelationship();
            }
            else if (timelineManager.photosRequiredToChange[0].photoPropertiesToChangeTo.Contains("photo004_B") || timelineManager.photosRequiredToChange[0].photoPropertiesToChangeTo.Contains("photo006_C") || timelineManager.photosRequiredToChange[0].photoPropertiesToChangeTo.Contains("photo011_D") ||
                     timelineManager.photosRequiredToChange[0].photoPropertiesToChangeTo.Contains("photo012_D"))
            {
                // This doesn't move all of the images around in the timeline either
                timelineManager.photosRequiredToChange[0].AnimateToNewChangesNoMovement();
            }
            else
            {
                // Otherwise run the standard one
                timelineManager.photosRequiredToChange[0].AnimateToNewChanges();
            }

            // Then remove oldest photo link
            timelineManager.photosRequiredToChange.RemoveAt(0);
        }
        else
        {
            // Otherwise we are finished, so disable the scroll rect option, and then go back to the selected vr event
            if(lastVREventPhoto != null)
            { lastVREventPhoto.scrollRect.enabled = false; }

            // The return to the selected VR event is delayed so the last animation can finish
            // before the timeline scrolls.
            StartCoroutine("DelayBeforeGoingToSelectedVREvent");
        }
    }

    public void CheckReverseButterflyEffectRequired()
    {
        // Continue to check for photos that are required to be changed, by to the 0 index
        if (timelineManager.photosRequiredToChange.Count != 0)
        {
            // Check to see which animation to run
            if (timelineManager.photosRequiredToChange[0].photoPropertiesToChangeTo.Contains("photo008_D") )
            {
                // Change the scroller distances so that its makes some more room for the photo that will be changed to
                scrollerLength.sizeDelta = new Vector2(5120, Screen.height / 2);

                // imageInCurrentLoop starts at 4 and nothing in this class resets it to 4, so its
                // value carries over between reverse runs. From 4, a removal sets it to 1 and then
                // increments it to 2, and two idle removals bring it back to 4. The result is that
                // the first queued photo and then every third one take the AnimateToRemovePhoto
                // path.
                if(imageInCurrentLoop >= 4)
                {
                    timelineManager.photosRequiredToChange[0].AnimateToNewChanges();
                }
                else
                {
                    timelineManager.photosRequiredToChange[0].AnimatePhoto008();
                }
            }
            
            // Check to see if this is the 5th photo to be changed along, as we want it to remove the specified photo
            else if (imageInCurrentLoop >= 4)
            {
                // Set back to 1
                imageInCurrentLoop = 1;

                // Remove the photo that doesn't fit
                timelineManager.photosRequiredToChange[0].AnimateToRemovePhoto();

                // Increase
                imageInCurrentLoop++;
            }
            else
            {
                // Remove the photo with animation
                timelineManager.photosRequiredToChange[0].AnimateToRemoveIdlePhoto();

                // Increase
                imageInCurrentLoop++;
            }

            // Then remove oldest photo link
            timelineManager.photosRequiredToChange.RemoveAt(0);
        }
        else if (timelineManager.storedChoiceEvent == "Drug Driving" || timelineManager.storedChoiceEvent == "Drink Driving" ||
                 timelineManager.storedChoiceEvent == "Seat Belt" || timelineManager.storedChoiceEvent == "Mobile")
        {
            // Otherwise we are finished, so disable the scroll rect option, and then go back to the selected vr event
            lastVREventPhoto.scrollRect.enabled = false;

            // Unlike the forward path, this assumes lastVREventPhoto was set by a VR event method.
            StartCoroutine("DelayBeforeGoingToSelectedVREvent");
        }
        else
        {
            // Reassign the timeline order
            ReAssignPhotoTimelineNames();
        }
    }

    // -----------------------------
    // Final Check For Animations
    // -----------------------------

    public void FinalCheckingButterflyEffect()
    {
        // End of the loop
        if (timelineManager.photosRequiredToChange.Count != 0)
        {
            // Check to see if there is any other photo changes to make
            StartCoroutine("DelayBeforeGoingToIdlePhotoChange");
        }
        else if (timelineManager.storedChoiceEvent == "Drug Driving" || timelineManager.storedChoiceEvent == "Drink Driving" ||
          timelineManager.storedChoiceEvent == "Seat Belt" || timelineManager.storedChoiceEvent == "Mobile")
        {
            // Otherwise we are finished, so disable the scroll rect option, and then go back to the selected vr event
            lastVREventPhoto.scrollRect.enabled = false;

            StartCoroutine("DelayBeforeGoingToSelectedVREvent");
        }
        else
        {
            // Reassign the timeline order
            ReAssignPhotoTimelineNames();
        }
    }

    IEnumerator DelayBeforeGoingToIdlePhotoChange() 
    {
        // Reset value
        float countUp = 0;
        // A third of butterflyTimeDelay means that with the default 0.1 this waits about 0.33
        // seconds (0.0333 / 0.1 per second), so chained idle photo changes follow each other
        // faster than the first change.
        while (countUp < butterflyTimeDelay / 3) 
        {
            // Increment and wait for next frame
            countUp += 0.1f * Time.deltaTime;
            yield return null;
        }

        // Animate the next photo without moving the timeline
        timelineManager.photosRequiredToChange[0].AnimateToNewChangesNoMovement();

        // Then remove oldest photo link
        timelineManager.photosRequiredToChange.RemoveAt(0);

        // Stop
        yield return null;
    }

    public void ReAssignPhotoTimelineNames() 
    {
        // Reassign the timeline order
        for (int photo = 0; photo < timelineLength; photo++)
        {
            // Every slot up to timelineLength must hold a photo, or this throws.
            timelineManager.timelinePhotoName[photo] = timelinePhoto[photo].timelineName;
        }

        // Hide the disable layer, so the user can interact with the timeline again
        disableLayer.SetActive(false);
    }

    // Go to the previously selected vr event
    private void GoToPreviouslySelectedPhoto()
    {
        // Go to the first selected
        if (timelineManager.storedChoiceEvent == "Drug Driving" || timelineManager.storedChoiceEvent == "Drink Driving")
        {
            // Photo V2 is 2 indexes along
            timelinePhoto[2].PhotoSelectedWithoutWindowOpening();
        }
        else if(timelineManager.storedChoiceEvent == "Pedestrian" || timelineManager.storedChoiceEvent == "Passenger Distraction")
        {
            // Photo V2 is 4 indexes along
            timelinePhoto[4].PhotoSelectedWithoutWindowOpening();
        }
        else if (timelineManager.storedChoiceEvent == "Rural Road" || timelineManager.storedChoiceEvent == "Speeding")
        {
            // Photo V2 is 6 indexes along
            timelinePhoto[6].PhotoSelectedWithoutWindowOpening();
        }
        else if (timelineManager.storedChoiceEvent == "Seat Belt" || timelineManager.storedChoiceEvent == "Mobile")
        {
            // Photo V2 is 9 indexes along
            timelinePhoto[9].PhotoSelectedWithoutWindowOpening();
        }
    }

    // Setup the profile options
    private void SetupProfile() 
    {
        // Force the gender
        if (characterChoices.gender == CharacterChoices.Gender.male)
        {
            // AssignActiveValues copies this username and image onto every photo, so they must be
            // set before the photos are assigned.
            username = "Tom98";
            profileImage = storedImages[0];
        }
        else if (characterChoices.gender == CharacterChoices.Gender.female)
        {
            username = "Mia98";
            profileImage = storedImages[1];
        }
        else 
        {
            // Any gender other than male or female leaves the avatar sprite empty.
            username = "Error";
            profileImage = null;
        }

        // Setup the image and text
        profileUsername.text = username;
        profileAvatar.sprite = profileImage;
    }

    // Create the timeline options
    private void GenerateTimeline() 
    {
        // Get the timeline container
        if (GameObject.FindGameObjectWithTag("Scroller"))
        {
            // If no object has the Scroller tag, timelineContainer stays null and SetParent below
            // throws.
            timelineContainer = GameObject.FindGameObjectWithTag("Scroller");
        }

        // This section of code checks to see if its an extended line or not (idle prezi behaviour)
        if (timelineManager.timelinePhotoName[7] == "photo008_D_Male" || timelineManager.timelinePhotoName[7] == "photo008_D_Female")
        {
            // Width of 5100 of the scroller
            scrollerLength.sizeDelta = new Vector2(5100, Screen.height / 2);
            // The 8 photo layout puts the reset button just after the last photo.
            resetButton.transform.localPosition = new Vector3(7250, 0, 0);

            // Set the line behaviour
            timelineLength = 8;

            // Make the reset button visible
            resetButton.SetActive(true);
        }
        else if (timelineManager.timelinePhotoName[10] == "photo011_D_Male" || timelineManager.timelinePhotoName[10] == "photo011_D_Female")
        {
            // Width of 10200 of the scroller
            scrollerLength.sizeDelta = new Vector2(10200, Screen.height / 2);
            // The 14 photo extended layout moves the reset button further along to match the wider
            // scroller.
            resetButton.transform.localPosition = new Vector3(12300, 0, 0);

            // Set the line behaviour
            timelineLength = 14;

            // Make the reset button visible
            resetButton.SetActive(true);
        }
        else
        {
            // Set the timeline sizes depending on if the has butterfly effect occured or not
            Debug.Log("There are 15 photos within the timeline.");
            // Only index 3 is null-checked. Index 5 is dereferenced whenever index 3 does not
            // contain "photo004_B".
            if (timelineManager.timelinePhotoName[3] != null)
            {
                Debug.Log("There is a value found in the third photo");
                // Either of these names shows that an earlier choice already widened the timeline,
                // so the wider scroller is restored.
                if (timelineManager.timelinePhotoName[3].Contains("photo004_B") || timelineManager.timelinePhotoName[5].Contains("photo006_C"))
                {
                    Debug.Log("This returns as true");
                    // Set the scroller
                    scrollerLength.sizeDelta = new Vector2(10967, Screen.height / 2);
                    resetButton.SetActive(true);
                }
            }

            // Set the line behaviour
            timelineLength = 15;
        }

        // This is where the instances of the photo is created
        for (int photos = 0; photos != timelineLength; photos++)
        {
            // Create photo in scene view, set its parent to the timeline container & store the collected data
            GameObject timelinePhotoTemp = Instantiate(Resources.Load("Prefabs/UI/Timeline/Img_Photo_Placeholder_Alt"), Vector3.zero, Quaternion.identity) as GameObject;
            // The prefab is expected to carry PhotoProperties. Its position is set later by
            // AssignActiveValues from the XML xPos.
            PhotoProperties timelinePhotoProperties = timelinePhotoTemp.GetComponent<PhotoProperties>();
            // SetParent keeps the world position here, and localPosition is overwritten afterwards
            // anyway.
            timelinePhotoTemp.transform.SetParent(timelineContainer.transform);

            // Scale down so there fits all into the scroller
            timelinePhotoTemp.GetComponent<RectTransform>().localScale = new Vector3(0.7f, 0.7f, 0.7f);

            // Add to array
            timelinePhoto[photos] = timelinePhotoProperties;
        }

        // Then
        StartOfTimeline();
    }

    // Function runs when opening the timeline scene
    public void SetupTimeline() 
    {
        // Check if there is a open timeline window active and to close it if there is
        if (GameObject.FindGameObjectWithTag("Timeline").GetComponent<AnimationController>()) 
        {
            // This expects an object tagged Timeline to exist. Only the AnimationController on it
            // is optional.
            AnimationController anim = GameObject.FindGameObjectWithTag("Timeline").GetComponent<AnimationController>();
            anim.CloseOpenWindow();
        }

        // Run start of timeline options
        StartOfTimeline();
    }

    public void StartOfTimeline() 
    {
        // Setup a base timeline to begin with, this is based off of what your character is... default stuff.
        // This is the stored ordered version of the timeline that runs first. (Looks pretty, as there is no photo overlapping issues)
        // Before first open
        if (timelineManager.firstTimeOpeningTimeline)
        {
            // Assigned timeline named ready to be opened
            timelineManager.SetTimelineNames();

            // Setting to false
            timelineManager.firstTimeOpeningTimeline = false;
        }

        // If not overzealous run base timelines
        for (int photos = 0; photos < timelineLength; photos++)
        {
            // Slots beyond the photos created for this layout stay null and are skipped.
            if (timelinePhoto[photos] != null)
            {
                // This reads timelinePhotoName, which SetTimelineNames fills on the first opening.
                // That is why the flag check comes before this loop.
                AssignActiveValues(timelineManager.timelinePhotoName[photos], timelinePhoto[photos]);
            }
        }

        // Load unique VR event cards for timeline (if they are active)
        if (timelineManager.checkConsumablesEventActive == false)
        {
            if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                if (characterChoices.travel == CharacterChoices.Travel.holiday)
                {
                    if (characterChoices.personality == CharacterChoices.Personality.adventurous)
                    {
                        // When the event has already been played, the switch and secondary targets
                        // are restored. Photo 2 can then show its switched version again after the
                        // scene reloads.
                        AssignSwitchValues("photo004_A_Female_HolidayAdventurous", timelinePhoto[2]);
                        StoreSecondaryValues("photo003_B_Female_HolidayAdventurous", timelinePhoto[2]);
                    }
                    else if (characterChoices.personality == CharacterChoices.Personality.ambitious)
                    {
                        AssignSwitchValues("photo004_A_Female_HolidayAmbitious", timelinePhoto[2]);
                        StoreSecondaryValues("photo003_B_Female_HolidayAmbitious", timelinePhoto[2]);
                    }
                }
                else if (characterChoices.travel == CharacterChoices.Travel.travelling)
                {
                    AssignSwitchValues("photo004_A_Female_GapYear", timelinePhoto[2]);
                    StoreSecondaryValues("photo003_B_Female_GapYear", timelinePhoto[2]);
                }
            }
            else if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                if (characterChoices.travel == CharacterChoices.Travel.holiday)
                {
                    if (characterChoices.personality == CharacterChoices.Personality.adventurous)
                    {
                        AssignSwitchValues("photo004_A_Male_HolidayAdventurous", timelinePhoto[2]);
                        StoreSecondaryValues("photo003_B_Male_HolidayAdventurous", timelinePhoto[2]);
                    }
                    else if (characterChoices.personality == CharacterChoices.Personality.ambitious)
                    {
                        AssignSwitchValues("photo004_A_Male_HolidayAmbitious", timelinePhoto[2]);
                        StoreSecondaryValues("photo003_B_Male_HolidayAmbitious", timelinePhoto[2]);
                    }
                }
                else if (characterChoices.travel == CharacterChoices.Travel.travelling)
                {
                    AssignSwitchValues("photo004_A_Male_GapYear", timelinePhoto[2]);
                    StoreSecondaryValues("photo003_B_Male_GapYear", timelinePhoto[2]);
                }
            }
            // Called even when no gender, travel or personality branch matched, so the photo still
            // shows the ripple state.
            DisableVREvent(2);
        }

        if (timelineManager.checkDistractionEventActive == false)
        {
            if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                StoreSecondaryValues("photo005_C_Female", timelinePhoto[4]);
            }
            else if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                AssignSwitchValues("photo006_AB_Male", timelinePhoto[4]);
                StoreSecondaryValues("photo005_C_Male", timelinePhoto[4]);
            }
            DisableVREvent(4);
        }

        if (timelineManager.checkRoadSaftyEventActive == false)
        {
            if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                AssignSwitchValues("photo007_ABC_Female_Continue", timelinePhoto[6]);
                StoreSecondaryValues("photo007_D_Female", timelinePhoto[6]);
            }
            else if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                AssignSwitchValues("photo007_ABC_Male_Continue", timelinePhoto[6]);
                StoreSecondaryValues("photo007_D_Male", timelinePhoto[6]);
            }
            DisableVREvent(6);
        }

        // Check for photo index length as the Timeline 1 only has a length of 8
        if (timelineManager.checkMoreSaftyEventActive == false && timelineLength >= 9)
        {
            // The guard on timelineLength keeps index 9 from being used on the 8 photo timeline.
            if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                StoreSecondaryValues("photo010_D_Female", timelinePhoto[9]);
            }
            else if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                StoreSecondaryValues("photo010_D_Male", timelinePhoto[9]);
            }
            DisableVREvent(9);
        }

        // Have the layer over the scroller if so
        if(timelineManager.VRVideoComplete)
        {
            // Activate the disable layer
            disableLayer.SetActive(true);

            // Run the process choice code in the timeline manager as 
            // we need all the GameObjects to be established before running
            timelineManager.ProcessChoice(timelineManager.storedChoiceEvent, timelineManager.storedSelectedYes);

            // We don't want to run this code again
            timelineManager.VRVideoComplete = false;
        }
    }

    // -------------------------
    // VR Events
    // -------------------------

    // Sets up the consumables event
    public void CheckConsumableEvent(bool selectedYes) 
    {
        // This becomes the photo the timeline scrolls back to once the ripple animations finish.
        lastVREventPhoto = timelinePhoto[2];

        // Set up so the timeline is larger when activating the cards within the timeline (excluding the idle expanded edition)
        if (timelineManager.timelinePhotoName[7].Contains("photo008_D") || timelineManager.timelinePhotoName[10].Contains("photo011_D"))
        {
        }
        else
        {
            // Width of 10967 of the scroller
            scrollerLength.sizeDelta = new Vector2(10967, Screen.height / 2);
        }
        resetButton.SetActive(true);
        DisableVREvent(2);
        // Clearing the flag makes StartOfTimeline treat this event as already played, and it then
        // rebuilds the switched photo-2 values.
        timelineManager.checkConsumablesEventActive = false;

        // Then load the card in the next index position, depending on which option was selected
        // Activation of other papers depend on which timeline is in use
        if (selectedYes == false)
        {
            // Change the photo order
            if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                if (characterChoices.travel == CharacterChoices.Travel.holiday)
                {
                    if (characterChoices.personality == CharacterChoices.Personality.adventurous)
                    {
                        AssignActiveValues("photo004_A_Male_HolidayAdventurous", timelinePhoto[3]);
                    }
                    else if (characterChoices.personality == CharacterChoices.Personality.ambitious)
                    {
                        AssignActiveValues("photo004_A_Male_HolidayAmbitious", timelinePhoto[3]);
                    }
                }
                else if (characterChoices.travel == CharacterChoices.Travel.travelling)
                {
                    AssignActiveValues("photo004_A_Male_GapYear", timelinePhoto[3]);
                }

                // We want to skip the introduction of the otherwise events of there is a timeline that has opens up the extended timeline
                if (timelinePhoto[7].timelineName == "photo008_D_Male" || timelinePhoto[10].timelineName == "photo011_D_Male")
                {
                }
                else
                {
                    // These indices need the 15 photo layout. The check on photos 7 and 10 above
                    // keeps them from being reassigned on the extended timelines.
                    AssignActiveValues("photo009_A_Male", timelinePhoto[8]);
                    AssignActiveValues("photo013_A_Male", timelinePhoto[12]);
                    AssignActiveValues("photo014_A_Male", timelinePhoto[13]);
                    AssignActiveValues("photo015_A_Male", timelinePhoto[14]);
                }
            }
            else if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                if (characterChoices.travel == CharacterChoices.Travel.holiday)
                {
                    if (characterChoices.personality == CharacterChoices.Personality.adventurous)
                    {
                        AssignActiveValues("photo004_A_Female_HolidayAdventurous", timelinePhoto[3]);
                    }
                    else if (characterChoices.personality == CharacterChoices.Personality.ambitious)
                    {
                        AssignActiveValues("photo004_A_Female_HolidayAmbitious", timelinePhoto[3]);
                    }
                }
                else if (characterChoices.travel == CharacterChoices.Travel.travelling)
                {
                    AssignActiveValues("photo004_A_Female_GapYear", timelinePhoto[3]);
                }

                // We want to skip the introduction of the otherwise events of there is a timeline that has opens up the extended timeline
                if (timelinePhoto[7].timelineName == "photo008_D_Female" || timelinePhoto[10].timelineName == "photo011_D_Female")
                {
                }
                else
                {
                    AssignActiveValues("photo009_A_Female", timelinePhoto[8]);
                    AssignActiveValues("photo013_A_Female", timelinePhoto[12]);
                    AssignActiveValues("photo014_A_Female", timelinePhoto[13]);
                    AssignActiveValues("photo015_A_Female", timelinePhoto[14]);
                }
            }
        }
        else if (selectedYes == true)
        {
            // Change the photo order
            if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                // Change the photo next to be loaded (v2)
                if (characterChoices.travel == CharacterChoices.Travel.holiday)
                {
                    if (characterChoices.personality == CharacterChoices.Personality.adventurous)
                    {
                        // Go to the active, switched version
                        AssignSwitchValues("photo004_A_Male_HolidayAdventurous", timelinePhoto[2]);

                        // Store secondary changes - v3
                        StoreSecondaryValues("photo003_B_Male_HolidayAdventurous", timelinePhoto[2]);

                        // Assign to the next photo too though (v2)
                        AssignSecondaryValues("photo004_B_Male_HolidayAdventurous", timelinePhoto[3]);
                    }
                    else if (characterChoices.personality == CharacterChoices.Personality.ambitious)
                    {
                        // Go to the active, switched version
                        AssignSwitchValues("photo004_A_Male_HolidayAmbitious", timelinePhoto[2]);

                        // Store secondary changes - v3
                        StoreSecondaryValues("photo003_B_Male_HolidayAmbitious", timelinePhoto[2]);

                        // Assign to the next photo too though (v2)
                        AssignSecondaryValues("photo004_B_Male_HolidayAmbitious", timelinePhoto[3]);
                    }
                }
                else if (characterChoices.travel == CharacterChoices.Travel.travelling)
                {
                    // Go to the active, switched version
                    AssignSwitchValues("photo004_A_Male_GapYear", timelinePhoto[2]);

                    // Store secondary changes - v3
                    StoreSecondaryValues("photo003_B_Male_GapYear", timelinePhoto[2]);

                    // Assign to the next photo too though (v2)
                    AssignSecondaryValues("photo004_B_Male_GapYear", timelinePhoto[3]);
                }

                // We want to skip the introduction of the otherwise events of there is a timeline that has opens up the extended timeline
                if (timelinePhoto[7].timelineName == "photo008_D_Male" || timelinePhoto[10].timelineName == "photo011_D_Male")
                {
                }
                else
                {
                    // Assign secondary for the rest (this will turn them part forward in the timeline)
                    AssignSecondaryValues("photo009_BC_Male", timelinePhoto[8]);
                    AssignSecondaryValues("photo013_BC_Male", timelinePhoto[12]);
                    AssignSecondaryValues("photo014_BC_Male", timelinePhoto[13]);
                    AssignSecondaryValues("photo015_BC_Male", timelinePhoto[14]);
                }
            }
            else if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                // Change the photo next to be loaded (v2)
                if (characterChoices.travel == CharacterChoices.Travel.holiday)
                {
                    if (characterChoices.personality == CharacterChoices.Personality.adventurous)
                    {
                        // Go to the active, switched version
                        AssignSwitchValues("photo004_A_Female_HolidayAdventurous", timelinePhoto[2]);

                        // Store secondary changes - v3
                        StoreSecondaryValues("photo003_B_Female_HolidayAdventurous", timelinePhoto[2]);

                        // Assign to the next photo too though (v2)
                        AssignSecondaryValues("photo004_B_Female_HolidayAdventurous", timelinePhoto[3]);
                    }
                    else if (characterChoices.personality == CharacterChoices.Personality.ambitious)
                    {
                        // Go to the active, switched version
                        AssignSwitchValues("photo004_A_Female_HolidayAmbitious", timelinePhoto[2]);

                        // Store secondary changes - v3
                        StoreSecondaryValues("photo003_B_Female_HolidayAmbitious", timelinePhoto[2]);

                        // Assign to the next photo too though (v2)
                        AssignSecondaryValues("photo004_B_Female_HolidayAmbitious", timelinePhoto[3]);
                    }
                }
                else if (characterChoices.travel == CharacterChoices.Travel.travelling)
                {
                    // Go to the active, switched version
                    AssignSwitchValues("photo004_A_Female_GapYear", timelinePhoto[2]);

                    // Store secondary changes - v3
                    StoreSecondaryValues("photo003_B_Female_GapYear", timelinePhoto[2]);

                    // Assign to the next photo too though (v2)
                    AssignSecondaryValues("photo004_B_Female_GapYear", timelinePhoto[3]);
                }

                // We need to also change the image that occurs in photo 5, based on what comes before it, so we are just going to check the photo has been changed to
                if (timelinePhoto[5].timelineName != "photo006_C_Female")
                {
                    // Photo 5 is changed only if the distraction event has not already switched it
                    // to the photo006_C path.
                    AssignSecondaryValues("photo006_BC_Female_Tomless", timelinePhoto[5]);
                }

                // We want to skip the introduction of the otherwise events of there is a timeline that has opens up the extended timeline
                if (timelinePhoto[7].timelineName == "photo008_D_Female")
                {
                }
                else if (timelinePhoto[10].timelineName == "photo011_D_Female")
                {
                    // Only the photo before the expanded section is turned forward
                    AssignSecondaryValues("photo009_BC_Female", timelinePhoto[8]);
                }
                else
                {
                    // Assign secondary for the rest (this will turn them part forward in the timeline)
                    AssignSecondaryValues("photo009_BC_Female", timelinePhoto[8]);
                    AssignSecondaryValues("photo013_BC_Female", timelinePhoto[12]);
                    AssignSecondaryValues("photo014_BC_Female", timelinePhoto[13]);
                    AssignSecondaryValues("photo015_BC_Female", timelinePhoto[14]);
                }
            }
        }

        // Assign these values at the current time to the timeline manager
        timelineManager.timelinePhotoName[3] = timelinePhoto[3].timelineName;

        // Photos 8 and above do not exist on the 8 photo timeline. Photo 13 is assumed to exist
        // whenever photo 12 does.
        if (timelinePhoto[8] != null)
        {
            timelineManager.timelinePhotoName[8] = timelinePhoto[8].timelineName;
        }
        if (timelinePhoto[12] != null)
        {
            timelineManager.timelinePhotoName[12] = timelinePhoto[12].timelineName;
            timelineManager.timelinePhotoName[13] = timelinePhoto[13].timelineName;
        }
        if (timelinePhoto[14] != null)
        {
            timelineManager.timelinePhotoName[14] = timelinePhoto[14].timelineName;
        }
    }

    // Sets up the distraction event
    public void CheckDistractionEvent(bool selectedYes) 
    { 
        // Make the reset button visible
        resetButton.SetActive(true);
        DisableVREvent(4);
        timelineManager.checkDistractionEventActive = false;

        // Set up so the timeline is larger when activating the cards within the timeline (excluding the idle expanded edition)
        if (timelineManager.timelinePhotoName[7].Contains("photo008_D") || timelineManager.timelinePhotoName[10].Contains("photo011_D"))
        {
        }
        else
        {
            // Width of 10967 of the scroller
            scrollerLength.sizeDelta = new Vector2(10967, Screen.height / 2);
        }

        // Then load the next photo in the timeline
        if (selectedYes == false) 
        {
            if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                AssignActiveValues("photo006_AB_Male", timelinePhoto[5]);

                // We want to skip the introduction of the otherwise events of there is a timeline that has opens up the extended timeline
                if (timelinePhoto[7].timelineName != "photo008_D_Male")
                {
                    if (characterChoices.occupation == CharacterChoices.Occupation.work)
                    {
                        AssignActiveValues("photo008_AB_Male_Work", timelinePhoto[7]);
                    }
                    else if (characterChoices.occupation == CharacterChoices.Occupation.university)
                    {
                        AssignActiveValues("photo008_AB_Male_Uni", timelinePhoto[7]);
                    }
                }
            }
            else if(characterChoices.gender == CharacterChoices.Gender.female)
            {
                AssignActiveValues("photo006_AB_Female", timelinePhoto[5]);

                // We want to skip the introduction of the otherwise events of there is a timeline that has opens up the extended timeline
                if (timelinePhoto[7].timelineName != "photo008_D_Female")
                {
                    if (characterChoices.occupation == CharacterChoices.Occupation.work)
                    {
                        AssignActiveValues("photo008_AB_Female_Work", timelinePhoto[7]);
                    }
                    else if (characterChoices.occupation == CharacterChoices.Occupation.university)
                    {
                        AssignActiveValues("photo008_AB_Female_Uni", timelinePhoto[7]);
                    }
                }
            }
        }
        else if (selectedYes == true)
        {
            if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                AssignSwitchValues("photo006_AB_Male", timelinePhoto[4]);

                // Store secondary changes - v3
                StoreSecondaryValues("photo005_C_Male", timelinePhoto[4]);
                AssignSecondaryValues("photo006_C_Male", timelinePhoto[5]);
            }
            else if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                // Store secondary changes - v3
                StoreSecondaryValues("photo005_C_Female", timelinePhoto[4]);
                AssignSecondaryValues("photo006_C_Female", timelinePhoto[5]);
            }
        }

        // Assign these values at the current time to the timeline manager
        timelineManager.timelinePhotoName[5] = timelinePhoto[5].timelineName;
    }

    // Sets up the road saftey event
    public void CheckRoadSaftyEvent(bool selectedYes) 
    { 
        // Make the reset button visible
        resetButton.SetActive(true);
        // This is read before the assignments below overwrite photo 9, so the later check can tell
        // whether photo 9 was a VR event before this choice.
        bool vrEvent = timelinePhoto[9].isVREvent;
        DisableVREvent(6);
        timelineManager.checkRoadSaftyEventActive = false;

        // Then load the next photo in the timeline
        if (selectedYes == false)
        {
            // Go to the par that hasn't changed
            AssignActiveValues(timelineManager.timelinePhotoName[7], timelinePhoto[7]);
            // The names stored in the timeline manager are reapplied, so these photos go back to
            // the path recorded for them rather than to a fixed default.
            AssignActiveValues(timelineManager.timelinePhotoName[8], timelinePhoto[8]);

            // Assign the schools as well (if the timeline has skipped over the school component)
            CheckMoreSaftyEvent(false);

            if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                AssignActiveValues("photo007_ABC_Male_Continue", timelinePhoto[6]);
                AssignActiveValues("photo010_ABC_Male", timelinePhoto[9]);
            }
            else if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                AssignActiveValues("photo007_ABC_Female_Continue", timelinePhoto[6]);
                AssignActiveValues("photo010_ABC_Female", timelinePhoto[9]);
            }
            // Photo 9 keeps its VR icons only if it was still an active VR event before this
            // method changed it.
            if(vrEvent == false)
                DisableVREvent(9);
        }
        else if (selectedYes == true)
        {
            // Changing the reset button position, so its on the otherside of the contained photos
            resetButton.transform.localPosition = new Vector3(7250, 0, 0);

            // Go to the changed path
            if (characterChoices.gender == CharacterChoices.Gender.male)
            {
                // Go to the active, switched version
                AssignSwitchValues("photo007_ABC_Male_Continue", timelinePhoto[6]);

                // Store secondary changes - v3
                StoreSecondaryValues("photo007_D_Male", timelinePhoto[6]);

                // Assign to the next photo too though (v2)
                AssignSecondaryValues("photo008_D_Male", timelinePhoto[7]);
            }
            else if (characterChoices.gender == CharacterChoices.Gender.female)
            {
                // Go to the active, switched version
                AssignSwitchValues("photo007_ABC_Female_Continue", timelinePhoto[6]);

                // Store secondary changes - v3
                StoreSecondaryValues("photo007_D_Female", timelinePhoto[6]);

                // Assign to the next photo too though (v2)
                AssignSecondaryValues("photo008_D_Female", timelinePhoto[7]);
            }
        }

        // Assign these values at the current time to the timeline manager
        timelineManager.timelinePhotoName[7] = timelinePhoto[7].timelineName;
    }

    // Sets up the moresafty event
    public void CheckMoreSaftyEvent(bool selectedYes) 
    {
        // Store the vr event photo
        lastVREventPhoto = timelinePhoto[9];

        // Make the reset button visible
        resetButton.SetActive(true);
        // The photo is disabled before the names are copied, so its ripple caption uses the stored
        // title.
        DisableVREvent(9);
        timelineManager.checkMoreSaftyEventActive = false;

        // Any gender other than male or female changes no photos, but the names are still copied
        // back below.
        if (characterChoices.gender == CharacterChoices.Gender.male)
        {
            // Then load the next photo in the timeline
            if (selectedYes == false)
            {
                // Go to on the active, switched version
                if (characterChoices.occupation == CharacterChoices.Occupation.work)
                {
                    // Both occupation branches reapply the same stored name. Any other occupation
                    // value skips photo 10.
                    AssignActiveValues(timelineManager.timelinePhotoName[10], timelinePhoto[10]);
                }
                else if (characterChoices.occupation == CharacterChoices.Occupation.university)
                {
                    AssignActiveValues(timelineManager.timelinePhotoName[10], timelinePhoto[10]);
                }

                AssignActiveValues(timelineManager.timelinePhotoName[11], timelinePhoto[11]);
                AssignActiveValues(timelineManager.timelinePhotoName[12], timelinePhoto[12]);
                AssignActiveValues(timelineManager.timelinePhotoName[13], timelinePhoto[13]);
                if (timelinePhoto[14] != null)
                {
                    AssignActiveValues(timelineManager.timelinePhotoName[14], timelinePhoto[14]);
                }
            }
            else if (selectedYes == true)
            {
                // Set up expanded timeline
                scrollerLength.sizeDelta = new Vector2(10200, Screen.height / 2);
                resetButton.transform.localPosition = new Vector3(12300, 0, 0);

                // Assign secondary for the rest photo (this will turn them part forward in the timeline)
                StoreSecondaryValues("photo010_D_Male", timelinePhoto[9]);
                AssignSecondaryValues("photo011_D_Male", timelinePhoto[10]);
                AssignSecondaryValues("photo012_D_Male", timelinePhoto[11]);
                AssignSecondaryValues("photo013_D_Male", timelinePhoto[12]);
                AssignSecondaryValues("photo014_D_Male", timelinePhoto[13]);
            }
        }
        else if (characterChoices.gender == CharacterChoices.Gender.female)
        {
            // Then load the next photo in the timeline
            if (selectedYes == false)
            {
                // Go to on the active, switched version
                if (characterChoices.occupation == CharacterChoices.Occupation.work)
                {
                    AssignActiveValues(timelineManager.timelinePhotoName[10], timelinePhoto[10]);
                }
                else if (characterChoices.occupation == CharacterChoices.Occupation.university)
                {
                    AssignActiveValues(timelineManager.timelinePhotoName[10], timelinePhoto[10]);
                }

                AssignActiveValues(timelineManager.timelinePhotoName[11], timelinePhoto[11]);
                AssignActiveValues(timelineManager.timelinePhotoName[12], timelinePhoto[12]);
                AssignActiveValues(timelineManager.timelinePhotoName[13], timelinePhoto[13]);

                // The first photo doesn't have this bit, so we need to keep away from it
                if (timelinePhoto[14] != null)
                {
                    // On shorter timelines timelinePhoto[14] is null, hence the guard.
                    AssignActiveValues(timelineManager.timelinePhotoName[14], timelinePhoto[14]);
                }
            }
            else if (selectedYes == true)
            {
                // Set up expanded timeline
                scrollerLength.sizeDelta = new Vector2(10200, Screen.height / 2);
                resetButton.transform.localPosition = new Vector3(12300, 0, 0);

                // Assign secondary for the rest photo (this will turn them part forward in the timeline)
                StoreSecondaryValues("photo010_D_Female", timelinePhoto[9]);
                AssignSecondaryValues("photo011_D_Female", timelinePhoto[10]);
                AssignSecondaryValues("photo012_D_Female", timelinePhoto[11]);
                AssignSecondaryValues("photo013_D_Female", timelinePhoto[12]);
                AssignSecondaryValues("photo014_D_Female", timelinePhoto[13]);
            }
        }

        // Need to store the untransformed photos images within the timeline manager, so that when it does run the butterfly effect again, it will know what the orginal photo here
        for (int photo = 9; photo < timelineManager.timelinePhotoName.Length; photo++)
        {
            // Index 14 can be null on shorter timelines, so each slot is checked before its name
            // is copied back.
            if (timelinePhoto[photo] != null)
            {
                timelineManager.timelinePhotoName[photo] = timelinePhoto[photo].timelineName;
            }
        }
    }

    // ---------------------------------
    // Reset Timeline
    // ---------------------------------
    
    // Reset the timeline
    public void ResetTimeline() 
    {
        // Activate the conditions
        timelineManager.checkMoreSaftyEventActive = true;
        // Setting all four flags back to true makes StartOfTimeline skip the played-event
        // branches, so every VR event photo is shown again.
        timelineManager.checkRoadSaftyEventActive = true;
        timelineManager.checkDistractionEventActive = true;
        timelineManager.checkConsumablesEventActive = true;

        // Reset to normal timeline
        timelineManager.SetTimelineNames();

        // Then rerun timeline setup (won't overwrite this value)
        SetupTimeline();
    }

    // -------------------------------------------
    // Assingment Photo Functions
    // -------------------------------------------

    // Assign timeline values to photo
    private void AssignActiveValues(string photoName, PhotoProperties timelinePhoto)
    {
        // First load the XML photo experience data. This is called within singleton class.
        LoadPhotoXMLData photoData = LoadPhotoXMLData.Load();

        // Check each item in the class
        foreach (Photo photoProperties in photoData.photoProperties)
        {
            // Check to see if there is a matching photo name - per iteration
            if (photoProperties.timelineName == photoName)
            {
                // Store values
                timelinePhoto.photoClass = photoProperties;
                // The profile name and avatar apply to every photo, so a gender change needs
                // SetupProfile to run before this.
                timelinePhoto.profileAvatar.sprite = profileImage;
                timelinePhoto.profileUsername.text = username;
                // imageIndexNumber from the XML must be a valid index into timelinePhotoImages, or
                // this throws.
                timelinePhoto.timelinePhoto.sprite = timelineManager.timelinePhotoImages[photoProperties.imageIndexNumber];
                timelinePhoto.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(photoProperties.xPos, 0, 0);
                timelinePhoto.vrFileSize = photoProperties.vrFileSize;
                timelinePhoto.SetPropertiesAllActive();
                timelinePhoto.timelineName = photoName;

                // Based off the XML boolean
                if (photoProperties.vrEvent == "true") 
                {
                    // The XML value is compared as the exact strings "true" and "false". Any other
                    // value leaves the VR flags and icons as they were before.
                    timelinePhoto.isVREvent = true;
                    timelinePhoto.vrIconBottom.SetActive(true);
                    timelinePhoto.snapchatPanel.SetActive(true);
                    timelinePhoto.snapchatText.text = photoProperties.title + " VR Event";
                }
                else if (photoProperties.vrEvent == "false") 
                {
                    timelinePhoto.isVREvent = false;
                    timelinePhoto.vrIconTop.SetActive(false);
                    timelinePhoto.vrIconBottom.SetActive(false);
                    timelinePhoto.snapchatPanel.SetActive(false);
                }
                // This title is kept because DisableVREvent later builds the "Ripple Effect"
                // caption from it.
                timelinePhoto.storedVREventTitle = photoProperties.title;
                timelinePhoto.photoDesciptionText.text = photoProperties.photoText;
                timelinePhoto.likesText.text = photoProperties.likesNumber;
                timelinePhoto.xPos = photoProperties.xPos;

                // Check to see if it has been expanded
                if (photoName.Contains("photo008_D"))
                {
                    // This runs when the photo008_D path is taken, the branch that produces the
                    // shortened 8 photo timeline.
                    timelinePhoto.postPhoto008RemoveStuff.alpha = 0;
                }
                // The first XML entry with a matching name wins, and later duplicates are ignored.
                // If no entry matches, the photo is left exactly as it was.
                break;
            }
        }
    }

    // Stores the secondary values to be changed to in the switch prefab container
    private void StoreSecondaryValues(string photoName, PhotoProperties timelinePhoto)
    {
        // Name of the photo to change to
        timelinePhoto.photoPropertiesToChangeTo = photoName;
    }

    // Assign the secondary values that need to be transformed too
    private void AssignSecondaryValues(string photoName, PhotoProperties timelinePhoto)
    {
        // First load the XML photo experience data. This is called within singleton class.
        LoadPhotoXMLData photoData = LoadPhotoXMLData.Load();

        // Check each item in the class
        foreach (Photo photoProperties in photoData.photoProperties)
        {
            // Check to see if there is a matching photo name - per iteration
            if (photoProperties.timelineName == photoName)
            {
                // Store values
                timelinePhoto.photoPropertiesToChangeTo = photoName;
                // These values are only staged for now. They are shown when the photo's change
                // animation runs from the queue.
                timelinePhoto.newLikesValue = photoProperties.likesNumber;
                timelinePhoto.newTimelinePhoto = timelineManager.timelinePhotoImages[photoProperties.imageIndexNumber];
                timelinePhoto.newPhotoDescription = photoProperties.photoText;
                timelinePhoto.newUsername = photoProperties.username;
                timelinePhoto.newUsernameAvatar = timelineManager.userAvatars[photoProperties.avatarIndex];
                timelinePhoto.photoRequiredToChange = true;
                // Photos are queued in the order these calls are made, and the butterfly check
                // always takes index 0. The calling order therefore decides the animation order. A
                // photo assigned twice is queued twice, because nothing checks for duplicates.
                timelineManager.photosRequiredToChange.Add(timelinePhoto);
                break;
            }
        }
    }

    // Assign timeline values to secondary photo
    private void AssignSwitchValues(string photoName, PhotoProperties timelinePhoto)
    {
        // Need to look for which of the binodynal string you want to change to
        LoadPhotoXMLData photoData = LoadPhotoXMLData.Load();

        // Check each item in the class
        foreach (Photo photoProperties in photoData.photoProperties)
        {
            // Check to see if there is a matching photo name - per iteration
            if (photoProperties.timelineName == photoName)
            {
                // Value
                timelinePhoto.photoPropertiesToSwitchTo = photoName;
                // The switch values are stored separately from the change values, so one photo can
                // hold both a switch target and a later change target.
                timelinePhoto.switchedLikesValue = photoProperties.likesNumber;
                timelinePhoto.switchedTimelinePhoto = timelineManager.timelinePhotoImages[photoProperties.imageIndexNumber];
                timelinePhoto.switchedPhotoDescription = photoProperties.photoText;
                break;
            }
        }
    }

    // Remove the prefab that isn't being used
    private void AssignInactiveValues(PhotoProperties timelinePhoto) 
    {
        // Destroy gameObject
        Destroy(timelinePhoto.gameObject);
    }

    // Disable the VR event on the photo within the timeline
    private void DisableVREvent(int photoIconIndex)
    {
        // Make sure the photo exists first
        if (timelinePhoto[photoIconIndex] != null)
        {
            // Disable the VR icons and enable the butterfly icon instead
            timelinePhoto[photoIconIndex].vrIconTop.SetActive(false);
            // The VR icons are hidden and the butterfly icons shown, so a photo never shows both
            // at once after this call.
            timelinePhoto[photoIconIndex].vrIconBottom.SetActive(false);

            // Enable the snapchat slide at the base
            timelinePhoto[photoIconIndex].snapchatPanel.SetActive(true);

            // Change the VR event to false
            timelinePhoto[photoIconIndex].isVREvent = false;

            // Enable the butterfly effect icons
            timelinePhoto[photoIconIndex].butterflyIconTop.SetActive(true);
            timelinePhoto[photoIconIndex].butterflyIconBottom.SetActive(true);
            // Do not call this on an index that may be null. The check above skips null slots
            // silently.
            timelinePhoto[photoIconIndex].isButterflyEffectEvent = true;

            // Then change the text to show the ripple effect has started
            timelinePhoto[photoIconIndex].snapchatText.text = timelinePhoto[photoIconIndex].storedVREventTitle + " Ripple Effect";
        }
    }
}
