/*
 * Drives one post on a scrolling timeline: fills its texts, icons and sprites from XML photo data,
 * handles selecting and deselecting it, and runs the ripple changes that swap or remove it. Awake
 * looks up the timeline ScrollRect, AnimationController, SharedData and this object's
 * ScrollingTarget by tag and component, and later methods call those references directly. Each
 * animation entry point draws the post on top, freezes the ScrollRect and hands off to
 * ScrollingTarget. Scrolling resumes in FinishButterflyAnimations or the end-of-change callbacks,
 * which also report to SharedData. MiscVariables.INSTANCE.currentlySelectedPhoto is the shared
 * record of the one selected post.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class PhotoProperties : MonoBehaviour {

    [Header("Scripts/Classes")]
    public Photo photoClass = new Photo();
    public SharedData sharedData;
    [SerializeField]
    ChoiceScript choicesManager;
    public ScrollRect scrollRect;
    private ScrollingTarget scrollingTarget;

    [Space(10)]
    [Header("Icons")]
    public GameObject vrIconTop;
    public GameObject vrIconBottom;
    public GameObject butterflyIconTop;
    public GameObject butterflyIconBottom;
    [Space(10)]

    public string storedVREventTitle;

    [Header("Current Photo Properties")]
    public string timelineName;
    public string description;
    public string vrFileName;
    public string vrFileSize;
    public bool isVREvent;
    public bool isButterflyEffectEvent;
    public int likes;
    public bool isNotAClone = true;

    [Space(10)]
    [Header("Photo Components")]
    //Photo part 1
    public GameObject snapchatPanel;
    public Image likesDisplayed;
    public Image profileAvatar;
    public Image timelinePhoto;
    public Text likesText;
    public Text profileUsername;
    public Text textPhotoDescription;

    //Photo part 2
    public Text photoDesciptionText;
    public Text snapchatText;

    //Photo part 3
    public Image newProfileAvatar;
    public Text newLikesText;
    public Text newProfileUsername;
    public Text newTextPhotoDescription;
    public Text newPhotoDesciptionText;

    [SerializeField]
    AnimationController animationController;
    Animator photoAnimatorComponent;
    private  CharacterChoices characterChoices;
    [SerializeField] Text vrEventTitle;
    [SerializeField] Text vrEventDescription;
    [SerializeField] Text vrActionButtonText;

    private string profileName;
    private string vrRightAnswer;
    private string vrWrongAnswer;
    private Sprite profileImage;

    private bool aimingToClose;
    [SerializeField] Animator photoAnimations;
    [SerializeField] Animator questionAnimations;

    //While on timeline
    public float xPos;
    [SerializeField]
    GameObject selectedPhotoBackground;

    //Butterfly photo properties
    [Header("Butterfly Effect Properties")]
    public bool photoRequiredToChange;
    public Image updatedPhotoImage;
    /// <summary>
    /// photoPropertiesToChangeTo becomes timelineName in SwapToNewPhoto; the new* values below are
    /// staged by AddButterflyPropertiesToVREvent and shown by SwapToNewPhoto.
    /// </summary>
    public string photoPropertiesToChangeTo;
    public string newLikesValue;
    public string newUsername;
    public string newPhotoDescription;
    public Sprite newUsernameAvatar;
    public Sprite newTimelinePhoto;
    [Space(10)]
    public CanvasGroup propertiesToFadeOut;
    public CanvasGroup propertiesToFadeIn;
    public CanvasGroup thisPhotoComponent;
    /// <summary>
    /// Scaled wait before clicks are re-enabled; ReEnableButtonFunctionality shows how it maps to
    /// seconds.
    /// </summary>
    public float timeBeforeButtonActive = 0.01f;

    //Switch properties
    [Header("Switching Properties")]
    public string photoPropertiesToSwitchTo;
    public string switchedLikesValue;
    public string switchedUsername;
    public string switchedPhotoDescription;
    public Sprite switchedUsernameAvatar;
    public Sprite switchedTimelinePhoto;
    [Space (10)]
    public GameObject photoPlaceholder;
    public int chatLogIndexNumber;
    /// <summary>
    /// True when the last selection went through an off-stage offset fix instead of a plain scale.
    /// </summary>
    public bool selectedFromTheLeftOrRight;
    public CanvasGroup postPhoto008RemoveStuff;
    public GameObject componentToDestory;

    /// <summary>
    /// Set by CollisionScript edge triggers; at most one is true, and both clear when the post
    /// leaves the trigger.
    /// </summary>
    public bool offStageLeft;
    public bool offStageRight;
   



    void Awake()
    {
        Init();
    }

    void Init ()
    {
        // The ScrollRect is fetched only for posts that have a selection background; others keep
        // the one set in the Inspector.
        if (selectedPhotoBackground != null)
        {
            selectedPhotoBackground.SetActive(false);
            scrollRect = GameObject.FindGameObjectWithTag("Timeline").GetComponent<ScrollRect>();
        }

        // Each lookup is guarded, so a missing tag leaves the field as it was; a null
        // animationController later makes PhotoSelected and PhotoSelectedWithoutWindowOpening do
        // nothing.
        if (GameObject.FindGameObjectWithTag("Timeline"))
        {
            GameObject timelineFind = GameObject.FindGameObjectWithTag("Timeline");
            animationController = timelineFind.GetComponent<AnimationController>();

        }

        if (GameObject.FindGameObjectWithTag("SceneManager"))
        {
            sharedData = GameObject.FindGameObjectWithTag("SceneManager").GetComponent<SharedData>();
        }

        if (this.gameObject.GetComponent<ScrollingTarget>())
        {
            scrollingTarget = this.gameObject.GetComponent<ScrollingTarget>();
        }

        if (this.gameObject.GetComponent<Animator>())
        {
            photoAnimatorComponent = this.gameObject.GetComponent<Animator>();
        }
    }

    public void SwapToNewPhoto()
    {
        newLikesText.text = newLikesValue;
        newProfileUsername.text = newUsername;
        newPhotoDesciptionText.text = newPhotoDescription;
        newProfileAvatar.sprite = newUsernameAvatar;
        // Changing timelineName here means the name checks in EndPhotoChangeIdle see the new
        // post's name, not the old one.
        timelineName = photoPropertiesToChangeTo;
    }

    public void FinishButterflyAnimations ()
    {
        scrollRect.enabled = true;
    }

    public void AnimateToNewChanges ()
    {
        // Drawing last keeps the animating post above its siblings, and disabling the ScrollRect
        // stops the timeline moving under it; the other Animate methods and MoveToPreviousVRPhoto
        // share this prelude and differ only in the ScrollingTarget call.
        this.gameObject.transform.SetAsLastSibling();
        scrollRect.enabled = false;
        updatedPhotoImage.sprite = newTimelinePhoto;
        scrollingTarget.StartAnimChangePhoto();
    }

    public void AnimateToRemovePhoto ()
    {
        this.gameObject.transform.SetAsLastSibling();
        scrollRect.enabled = false;
        updatedPhotoImage.sprite = newTimelinePhoto;
        scrollingTarget.StartAnimRemovePhoto();
    }

    public void AnimateToRemoveIdlePhoto ()
    {
        this.gameObject.transform.SetAsLastSibling();
        scrollRect.enabled = false;
        updatedPhotoImage.sprite = newTimelinePhoto;
        scrollingTarget.StartAnimRemoveIdlePhoto();
    }

    public void AnimatePhoto008 ()
    {
        this.gameObject.transform.SetAsLastSibling();
        scrollRect.enabled = false;
        updatedPhotoImage.sprite = newTimelinePhoto;
        scrollingTarget.SwapPhoto008();
    }

    /// <summary>
    /// Same prelude, but the swap runs here as a 0.6 s cross-fade instead of a ScrollingTarget
    /// animation.
    /// </summary>
    public void AnimateToNewChangesNoMovement ()
    {
        this.gameObject.transform.SetAsLastSibling();
        scrollRect.enabled = false;
        updatedPhotoImage.sprite = newTimelinePhoto;
        StartPhotoChangeIdle();
    }

    public void StartPhotoChangeIdle ()
    {
        SwapToNewPhoto();
        propertiesToFadeOut.DOFade(0, 0.6f);
        // Only the fade-in carries the callback; both fades last 0.6 s, so they end together.
        propertiesToFadeIn.DOFade(1, 0.6f).OnComplete(EndPhotoChangeIdle);
    }

    public void RemovePhoto015 ()
    {
        // Fades the whole post out over 0.6 s before FinishRemovingPhoto015 runs.
        thisPhotoComponent.DOFade(0, 0.6f).OnComplete(FinishRemovingPhoto015);
    }

    void FinishRemovingPhoto015 ()
    {
        // SharedData's final check runs first; Destroy takes effect at the end of the frame.
        sharedData.FinalCheckingButterflyEffect();
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Branches on the already-swapped name with substring matching. For example, a name containing
    /// "photo011_D" re-enables scrolling and starts SharedData's check without hiding
    /// timelinePhoto, while an unlisted name zeroes timelinePhoto's alpha and goes through
    /// EnableScrolling.
    /// </summary>
    void EndPhotoChangeIdle ()
    {
        if (timelineName.Contains("photo008_D"))
        {
            EnableScrolling();
        }
        else if (timelineName.Contains("photo004_B") || timelineName.Contains("photo011_D") || timelineName.Contains("photo012_D"))
        {
             scrollRect.enabled = true;
            sharedData.StartCheckingForButterflyEffect();
        }
        else
        {
            timelinePhoto.canvasRenderer.SetAlpha(0);
            EnableScrolling();

        }
    }

    void EnableScrolling ()
    {
        // For a name containing "photo014_D", the post at sharedData.timelinePhoto[14] is faded
        // and destroyed instead. Its own removal runs FinalCheckingButterflyEffect, so the final
        // check still happens once, after that fade, and this branch does not re-enable scrolling.
        if (timelineName.Contains("photo014_D"))
        {
            sharedData.timelinePhoto[14].RemovePhoto015();
        }
        else
        {
            scrollRect.enabled = true;
            sharedData.FinalCheckingButterflyEffect();
        }
    }

    public void AnimateToNewChangesRelationship ()
    {
        this.gameObject.transform.SetAsLastSibling();
        scrollRect.enabled = false;
        updatedPhotoImage.sprite = newTimelinePhoto;
        scrollingTarget.StartAnimChangePhotoRelationShip();
    }

    public void MoveToPreviousVRPhoto()
    {
        this.gameObject.transform.SetAsLastSibling();
        scrollRect.enabled = false;
        updatedPhotoImage.sprite = newTimelinePhoto;
        scrollingTarget.GoBackToEventPhoto();
    }

    public void IsActivePhoto (bool isActive)
    {
        // Needs a Button on this object; interactable simply follows isActive.
        if (isActive == true)
        {
            this.gameObject.GetComponent<Button>().interactable = true;
        } else if (isActive == false)
        {
            this.gameObject.GetComponent<Button>().interactable = false;
        }
    }

    public void RemoveThisPhotoFromTimeline ()
    {
        Destroy(this.gameObject);
    }

    public void PhotoSelected ()
    {
        if (animationController != null)
        {
            if (MiscVariables.INSTANCE.currentlySelectedPhoto != null)
            {
                // Any previous selection, including this post itself, is descaled and cleared
                // before this post is centred.
                MiscVariables.INSTANCE.currentlySelectedPhoto.DeScaleCopyOfPhoto();
                MiscVariables.INSTANCE.currentlySelectedPhoto = null;
            }

                 scrollingTarget.ApplyCentering();
        }
    }

    public void SelectedNonVRPhoto()
    {
        MiscVariables miscVariables = MiscVariables.INSTANCE;

        if (selectedPhotoBackground != null)
        {
            selectedPhotoBackground.SetActive(true);
            // Alpha is zeroed first so CrossFadeAlpha always fades in from transparent over 0.15
            // s.
            selectedPhotoBackground.GetComponent<Image>().canvasRenderer.SetAlpha(0);
            selectedPhotoBackground.GetComponent<Image>().CrossFadeAlpha(1, 0.15f, false);
        }

        // Selection is compared by timelineName, not by reference: a different name, or no
        // selection, selects this post, and the same name deselects it.
        if (miscVariables.currentlySelectedPhoto == null || miscVariables.currentlySelectedPhoto.timelineName != this.timelineName)
        {

            if (miscVariables.currentlySelectedPhoto != null)
            {
                miscVariables.currentlySelectedPhoto.DeScaleCopyOfPhoto();
            }

            // Posts overlapping an edge trigger get an offset fix instead of a plain scale.
            if (offStageLeft)
            {
                scrollingTarget.FixOffSetLeft();
                selectedFromTheLeftOrRight = true;
            } else if (offStageRight)
            {
                scrollingTarget.FixOffSetRight();
                selectedFromTheLeftOrRight = true;
            }
            else
            {
                scrollingTarget.ScalePhoto();
                selectedFromTheLeftOrRight = false;
            }

            PhotoSelection photoSelected = this.gameObject.GetComponent<PhotoSelection>();
            // Clicks stay blocked until ReEnableButtonFunctionality sets photoInteractable back to
            // true.
            photoSelected.photoInteractable = false;
           
            scrollRect.enabled = false;
           
            // Becomes the shared selection, and is drawn last so the scaled copy sits above its
            // neighbours.
            miscVariables.currentlySelectedPhoto = this;
          
            this.gameObject.transform.SetAsLastSibling();
            
        }else if (miscVariables.currentlySelectedPhoto.timelineName == this.timelineName)
        {
            PhotoSelection photoSelected = this.gameObject.GetComponent<PhotoSelection>();
            photoSelected.photoInteractable = false;
            scrollRect.enabled = false;
            // Second click on the selected post: the shared selection is cleared, then this post
            // is descaled.
            miscVariables.currentlySelectedPhoto = null;
            DeScaleCopyOfPhoto();
        }
    }

    public void StartReEnablingButton()
    {
        // Started by name, so the string must match the coroutine's method name; a rename is not
        // caught by the compiler.
        StartCoroutine("ReEnableButtonFunctionality");
    }

    IEnumerator ReEnableButtonFunctionality ()
    {
        float countUp = 0;

        while (countUp < timeBeforeButtonActive)
        {
            // countUp grows by 0.1 per second of scaled time, so the wait is
            // timeBeforeButtonActive × 10 s. The default 0.01 gives about 0.1 s, and with
            // Time.timeScale at 0 the loop never ends.
            countUp += 0.1f * Time.deltaTime;
            yield return null;
        }

        PhotoSelection photoSelected = this.gameObject.GetComponent<PhotoSelection>();
        photoSelected.photoInteractable = true;
        yield return null;
    }

    void ScaleCopyOfPhoto ()
    {
        scrollingTarget.ScalePhoto();
    }

   public  void DeScaleCopyOfPhoto() {

        // Hiding the background and freezing the ScrollRect apply only to posts that have a
        // selection background; every post is descaled.
        if (selectedPhotoBackground != null)
        {
            scrollRect.enabled = false;
            selectedPhotoBackground.SetActive(false);
            selectedPhotoBackground.GetComponent<Image>().CrossFadeAlpha(0, 0.15f, false);
        }
        scrollingTarget.DeScalePhoto();
    }

    public void PhotoSelectedWithoutWindowOpening ()
    {
        if (animationController != null) {
            // Centres without opening the window, and only when the AnimationController was found.
            scrollingTarget.ApplyCenteringWithoutOpeningWindow();
        }
    }

    public void EnlargedPhotoPressed()
    {
        if (this.isVREvent == true)
        {
            RunVREvent();
        }
        else if (this.isVREvent == false)
        {
            // Non-VR posts remove the object set in componentToDestory instead.
            Destroy(componentToDestory);
        }
    }

    void RunVREvent ()
    {
        // ChoiceScript is filled first, so its event fields are ready when QuestionController,
        // found on this object or a parent, displays the event.
        choicesManager.SetupVREvent(this.timelineName);
        QuestionController questionController = this.gameObject.GetComponentInParent<QuestionController>();
        questionController.DisplayVREventInformation(this.timelineName);
    }

    public void AssignPhotoValues(string photoName, bool isVRActive, bool isButterflyEffect, Sprite photoImage,string vrEventText, string eventText, string likesCount, string username, string fileSize, string butterflyPhoto)
    {
        // The XML is loaded anew on each call.
        LoadPhotoXMLData userPhotoProperties = LoadPhotoXMLData.Load();

        // Set before the search, so the VR flag and sprite apply even when no Photo matches;
        // SetUpSelectedPhoto then runs with the old photoClass.
        isVREvent = isVRActive;
        timelinePhoto.sprite = photoImage;

        foreach (Photo photoClass in userPhotoProperties.photoProperties)
        {
           
            if (photoClass.timelineName == photoName)
            {
                
                // Only the name is copied here; the full Photo replaces photoClass further down.
                this.photoClass.timelineName = photoClass.timelineName;
                
                // isVRActive takes precedence when both flags are true; the plain branch hides the
                // panel but leaves isButterflyEffectEvent unchanged.
                if (isVRActive)
                {
                    isVREvent = true;
                    vrIconTop.SetActive(true);
                    vrIconBottom.SetActive(true);
                    snapchatPanel.SetActive(true);
                    isButterflyEffectEvent = false;
                    butterflyIconTop.SetActive(false);
                    butterflyIconBottom.SetActive(false);
                    // Reads this.photoClass before it is replaced, and SetUpSelectedPhoto later
                    // overwrites this text with photoText.
                    textPhotoDescription.text = this.photoClass.vrEventQuestion;
                } else if (isButterflyEffect)
                {
                    isVREvent = false;
                    vrIconTop.SetActive(false);
                    vrIconBottom.SetActive(false);
                    snapchatPanel.SetActive(true);
                    isButterflyEffectEvent = true;
                    butterflyIconTop.SetActive(true);
                    butterflyIconBottom.SetActive(true);
                } else
                {
                    snapchatPanel.SetActive(false);
                }

                // Takes the username of the Photo held before the replacement on the next line.
                newUsername = this.photoClass.username;
                this.photoClass = photoClass;
                photoDesciptionText.text = this.photoClass.photoText;
                likesText.text = this.photoClass.likesNumber;
                profileUsername.text = this.photoClass.username;          
                vrFileSize = fileSize;
                photoPropertiesToChangeTo = butterflyPhoto;
                // The suffix depends only on isVREvent, so butterfly and plain posts both get "
                // Ripple Effect"; for example, a VR title "Party" shows "Party VR Event".
                snapchatText.text = this.photoClass.title + DisplayVROrButterflyText(isVREvent);
                // avatarIndex must be a valid index into TimelineManager.userAvatars, or this
                // throws.
                profileAvatar.sprite = TimelineManager.INSTANCE.userAvatars[this.photoClass.avatarIndex];
                break;
            }
            
        }  

        SetUpSelectedPhoto();
    }

    string DisplayVROrButterflyText (bool displayVREventText)
    {
        if (displayVREventText)
        {
            // Leading space because the result is appended straight after the title.
            return " VR Event";
        } else
        {
            return " Ripple Effect";
        }
    }

    void SetUpSelectedPhoto ()
    {
        // Keeps timelineName in step with photoClass, which the selection and ripple checks
        // compare against.
        timelineName = this.photoClass.timelineName;
        textPhotoDescription.text = this.photoClass.photoText;

        if (isVREvent == true)
        {
            isVREvent = true;
            vrIconTop.SetActive(true);
            vrIconBottom.SetActive(true);
            // Only VR posts take a file name; others keep whatever vrFileName held.
            vrFileName = photoClass.videoURL;
        }
        else if (isVREvent == false)
        {
            isVREvent = false;
            vrIconTop.SetActive(false);
            vrIconBottom.SetActive(false);
        }
    }

    public void ChosenVREvent ()
    {
        // Only the title field is checked; the description and button texts must be assigned
        // alongside it.
        if (vrEventTitle != null)
        {
            vrEventTitle.text = this.photoClass.title;
            vrEventDescription.text = this.photoClass.vrEventWrongAnswer;
            vrActionButtonText.text = this.photoClass.vrEventActionButton.ToString();
        }
    }

    public void SetPropertiesAllActive()
    {
        vrIconTop.SetActive(true);
        vrIconBottom.SetActive(true);
        snapchatPanel.SetActive(true);
        profileAvatar.gameObject.SetActive(true);
        profileUsername.gameObject.SetActive(true);
        photoDesciptionText.gameObject.SetActive(true);
    }

    public void SetPropertiesAllInactive()
    {
        vrIconTop.SetActive(false);
        vrIconBottom.SetActive(false);
        snapchatPanel.SetActive(false);
        profileAvatar.gameObject.SetActive(false);
        profileUsername.gameObject.SetActive(false);
        photoDesciptionText.gameObject.SetActive(false);
        // Unlike the other five, likesText is hidden here but not re-shown by
        // SetPropertiesAllActive.
        likesText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stages the target post's likes, photo, text, user, avatar and chat index for the later swap;
    /// with no matching name the staged values stay as they were.
    /// </summary>
    public void AddButterflyPropertiesToVREvent (string butterflyTimelineName)
    {
        LoadPhotoXMLData userPhotoProperties = LoadPhotoXMLData.Load();

        foreach (Photo photoClass in userPhotoProperties.photoProperties)
        {
            if (photoClass.timelineName == butterflyTimelineName)
            {                
                newLikesValue = photoClass.likesNumber;
              // imageIndexNumber and avatarIndex index TimelineManager's arrays and must be in
              // range.
              newTimelinePhoto = TimelineManager.INSTANCE.timelinePhotoImages[photoClass.imageIndexNumber];
                newPhotoDescription = photoClass.photoText;
                newUsername = photoClass.username;
                newUsernameAvatar = TimelineManager.INSTANCE.userAvatars[photoClass.avatarIndex];
                chatLogIndexNumber = photoClass.butterflyChatIndex;
                break;
            }
        }
    }

    public void CleanPhotoProperties()
    {
        // Resets the cross-fade groups to show the original content again, so the next swap starts
        // from the same state.
        updatedPhotoImage.sprite = null;
        propertiesToFadeIn.alpha = 0;
        propertiesToFadeOut.alpha = 1;
    }
}
