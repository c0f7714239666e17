using System;
using System.Collections;
using System.IO;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuestionController : MonoBehaviour
{
    [Header("Instance of Script - Will automatically add itself")]
    public static QuestionController INSTANCE;


    [SerializeField][Space(10)][Header("Scripts")]
    private ChoiceScript choiceScript;
    [SerializeField]
    private LevelManager levelmanager;
    private PhotoProperties photoProperties;

    [SerializeField][Space(10)][Header("Layout Properties")]
    private GameObject photoPlacementOne;
    [SerializeField]
    private GameObject correctAnswerWindow;
    [SerializeField]
    private GameObject noConnectionWindow;
    [SerializeField]
    private GameObject mobileDataWindow;
    [SerializeField]
    private GameObject videoDownloadErrorWindow;
    [SerializeField]
    private GameObject butterflyIcon;
    [SerializeField]
    private GameObject vrIcon;
    [SerializeField]
    public Text vrEventTitle;
    [SerializeField]
    private Text textBox;

    [SerializeField][Space(10)][Header("Correct Window Properties")]
    private GameObject yesButton;
    [SerializeField]
    private GameObject noButton;
    [SerializeField]
    private GameObject actionButton;
    [SerializeField]
    private GameObject downloadButton;
    [SerializeField]
    private GameObject streamButton;
    [SerializeField]
    private Image progressBar;
    [SerializeField]
    private GameObject deleteButton;
    [SerializeField]
    private Text fileSizeText;
    [SerializeField]
    private GameObject backgroundButton;
    [SerializeField]
    private GameObject backButton;
    [SerializeField]
    private CanvasGroup photoGroup;

    [SerializeField][Space(10)][Header("Chat Logs")]
    public GameObject chatLogLibary;
    [SerializeField]
    private GameObject[] chatLogs;
    [SerializeField]
    private GameObject chatLogBackButton;

    [Space(10)][Header("Alpha Time")]
    public float alphaNumber = 1f;
    public float alphaChangeOverTime = 1.7f;
    public float timeToDelayPhotoBeforeChange = 1.5f;

    /// <summary>
    /// Holds the download in flight, or null when none is running. CancelVideoDownload treats null
    /// as "nothing to cancel", so clear it whenever a download ends.
    /// </summary>
    [Space(10)]WWW videoURL;
    private string filesURL = "https://videos.example/app/vr/";
    private bool selectedDownload;

    /// <summary>
    /// Allow access to script
    /// </summary>
    public void Init()
    {
        // The chat log back button stays disabled until a photo change finishes in
        // EndPhotoChangeIdle.
        chatLogBackButton.GetComponent<EventTrigger>().enabled = false;

        // DisplayExpandedLayout hid the photo in the last window, and ShowWorking looks it up by tag
        photoPlacementOne.SetActive(true);

        //Get the photo properties
        photoProperties = photoPlacementOne.GetComponent<PhotoProperties>();

        // Init also caches photoProperties. It must run before any method that reads
        // photoProperties, such as SetupQuestionState or SetupPlayButton.
        INSTANCE = this;
    }

    /// <summary>
    /// Sets up current selected VR event title text
    /// </summary>
    public void SetUpSelectedVREventTitle()
    {
        vrEventTitle.text = photoProperties.photoClass.title;
        fileSizeText.text = photoProperties.photoClass.vrFileSize;
    }


    /// <summary>
    /// Sets up the question window as soon as it becomes active
    /// </summary>
    public void SetupQuestionState()
    {
        //Stop the timeline from being clicked out of the window until a non VR Event has been setup
        backgroundButton.GetComponent<EventTrigger>().enabled = false;

        //Set alpha photo
        photoGroup.alpha = 0;
        StartCoroutine("FadeInPhoto");

        if (photoProperties.isVREvent) //VR EVENT
        {
            //Disable butterfyl icon
            butterflyIcon.SetActive(false);

            //Setup screen
            choiceScript.SetupVREventTitle(photoProperties.photoClass.title);
            vrEventTitle.text = photoProperties.photoClass.title;
            textBox.text = photoProperties.photoClass.vrEventQuestion;
            SetupAnswerButtons(true);
            // Starts nearly transparent, then fades to alphaNumber over alphaChangeOverTime
            // seconds.
            textBox.canvasRenderer.SetAlpha(0.01f);
            textBox.CrossFadeAlpha(alphaNumber, alphaChangeOverTime, false);

            //Only on the front end question screen do we want to setup fade in
            if (yesButton.GetComponent<Image>())
            {
                vrIcon.SetActive(true);
                vrIcon.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
                vrIcon.GetComponent<Image>().CrossFadeAlpha(alphaNumber, alphaChangeOverTime, false);

                vrEventTitle.gameObject.SetActive(true);
                vrEventTitle.canvasRenderer.SetAlpha(0.0f);
                vrEventTitle.CrossFadeAlpha(alphaNumber, alphaChangeOverTime, false);

                textBox.gameObject.SetActive(true);
                textBox.canvasRenderer.SetAlpha(0.0f);
                textBox.CrossFadeAlpha(alphaNumber, alphaChangeOverTime, false);

                backButton.SetActive(true);
                backButton.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
                backButton.GetComponent<Image>().CrossFadeAlpha(alphaNumber, alphaChangeOverTime, false);

                //Setup the answers buttons
                yesButton.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
                noButton.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);

                yesButton.GetComponent<Image>().CrossFadeAlpha(alphaNumber, alphaChangeOverTime, false);
                noButton.GetComponent<Image>().CrossFadeAlpha(alphaNumber, alphaChangeOverTime, false);
            }
        }
        else if (photoProperties.isButterflyEffectEvent)
        {
            //Add the material and proper photo to the photo
            photoProperties.AddButterflyPropertiesToVREvent(photoProperties.photoPropertiesToChangeTo);

            //Disable text
            vrEventTitle.gameObject.SetActive(false);

            //Show snapchat screen
            photoProperties.snapchatPanel.SetActive(true);

            //Enable butterfyl icon
            butterflyIcon.SetActive(true);
            butterflyIcon.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
            butterflyIcon.GetComponent<Image>().CrossFadeAlpha(alphaNumber, alphaChangeOverTime, false);

            //Setup chat log
            chatLogLibary.SetActive(true);
            // chatLogIndexNumber must be a valid index into chatLogs, or this throws.
            chatLogs[photoProperties.chatLogIndexNumber].SetActive(true);

            //Fade chat log
            chatLogLibary.GetComponent<CanvasGroup>().alpha = 0;
            // DOTween fade of the whole chat log group. It runs alongside the photo fade started
            // above.
            chatLogLibary.GetComponent<CanvasGroup>().DOFade(alphaNumber, alphaChangeOverTime);

            StartCoroutine("DelayBeforePhotoChange");
        }
        else if (!photoProperties.isVREvent && !photoProperties.isButterflyEffectEvent)
        {
            //Position on screen
            photoPlacementOne.GetComponent<RectTransform>().position = new Vector3((Screen.width / 2), (Screen.height / 2), 0f);

            //Enable timelime to be clicked out of the window if a non VR Event has been setup
            backgroundButton.GetComponent<EventTrigger>().enabled = true;

            //Hide snapchat panel
            photoProperties.snapchatPanel.SetActive(false);

            //Disable text
            vrEventTitle.gameObject.SetActive(false);

            //Hide back button the the chat log
            backButton.SetActive(false);
        }
    }

    /// <summary>
    /// Adds a delay before the photo changes
    /// </summary>
    /// <returns></returns>
    private IEnumerator DelayBeforePhotoChange()
    {
        float timeCurrentlyWaited = 0f;

        // Counts scaled frame time, so with timeToDelayPhotoBeforeChange at 1.5 the swap starts
        // after about 1.5 s of unpaused play.
        while (timeCurrentlyWaited < timeToDelayPhotoBeforeChange)
        {
            timeCurrentlyWaited += Time.deltaTime;
            yield return null;
        }

        StartPhotoChangeIdle();
        yield return null;
    }

    /// <summary>
    /// Performs the photo changing
    /// </summary>
    private void StartPhotoChangeIdle()
    {
        PhotoProperties photoProper = photoPlacementOne.GetComponent<PhotoProperties>();

        photoProper.updatedPhotoImage.sprite = photoProper.newTimelinePhoto;
        photoProper.SwapToNewPhoto();

        //Animation
        photoProper.propertiesToFadeIn.DOFade(1, 2.7f);
        // Tweens last 2.7 s. The chat log back button is enabled in EndPhotoChangeIdle only after
        // the fade-out completes, so the chat cannot be left mid-swap.
        photoProper.propertiesToFadeOut.DOFade(0, 2.7f).OnComplete(EndPhotoChangeIdle);
    }

    /// <summary>
    /// Stops the photo change idle process, setup the photo for touching
    /// </summary>
    private void EndPhotoChangeIdle()
    {
        PhotoProperties photoProper = photoPlacementOne.GetComponent<PhotoProperties>();
        photoProper.timelinePhoto.canvasRenderer.SetAlpha(0);

        //Re-enable the back button
        chatLogBackButton.GetComponent<EventTrigger>().enabled = true;
    }

    /// <summary>
    /// Fades in the photo
    /// </summary>
    /// <returns></returns>
    private IEnumerator FadeInPhoto()
    {
        // Here alphaChangeOverTime is a rate per second. At 1.7 the fade from 0 to 1 takes about
        // 0.59 s. Elsewhere the same field is passed to CrossFadeAlpha as a duration in seconds.
        while (photoGroup.alpha < 1)
        {
            photoGroup.alpha += alphaChangeOverTime * Time.deltaTime;
            yield return null;
        }
        yield return null;
    }

    /// <summary>
    /// Displays the correct panels on screed
    /// </summary>
    public void DisplayExpandedLayout()
    {
        backgroundButton.GetComponent<EventTrigger>().enabled = false;

        photoPlacementOne.SetActive(false);

        vrEventTitle.gameObject.SetActive(true);

        vrIcon.SetActive(true);

        fileSizeText.text = photoPlacementOne.GetComponent<PhotoProperties>().vrFileSize;
        textBox.gameObject.SetActive(true);
    }

    /// <summary>
    /// Sets up the question panel on screen
    /// </summary>
    public void DisplayVREventInformation(string timelineName)
    {
        //Load XML data
        LoadPhotoXMLData timelinePhotos = LoadPhotoXMLData.Load();

        //Setup layout
        DisplayExpandedLayout();

        yesButton.SetActive(true);
        noButton.SetActive(true);

        //Setup question
        foreach (Photo vrEvent in timelinePhotos.photoProperties)
        {
            // The first photo with a matching timelineName wins. With no match the question text
            // stays unchanged.
            if (vrEvent.timelineName == timelineName)
            {
                textBox.text = vrEvent.vrEventQuestion;
                break;
            }
        }
    }

    /// <summary>
    /// Goes to the correct answer
    /// </summary>
    public void GotoCorrectAnswer()
    {
        PhotoProperties photoProper = photoPlacementOne.GetComponent<PhotoProperties>();
        CorrectChoice correctWindow = correctAnswerWindow.GetComponent<CorrectChoice>();

        correctAnswerWindow.SetActive(true);

        correctWindow.vrEventDescription.text = photoProper.photoClass.vrEventRightAnswer;
        correctWindow.vrEventTitle.text = photoProper.photoClass.title;
        // vrEventActionButton is an index into TimelineManager's eventActionButtons and must be in
        // range.
        correctWindow.actionButtonText.sprite = TimelineManager.INSTANCE.eventActionButtons[photoProper.photoClass.vrEventActionButton];
    }

    /// <summary>
    /// Goes to the wrong answer
    /// </summary>
    public void GotoWrongAnswer()
    {
        PhotoProperties photoProper = photoPlacementOne.GetComponent<PhotoProperties>();

        //Check frile URL
        TimelineManager.INSTANCE.vrVideoTitle = photoPlacementOne.GetComponent<PhotoProperties>().vrFileName;

        // Runs before CheckForFile, which decides between the play button and the download/stream
        // buttons.
        photoProper.ChosenVREvent();

        //Check if file has been downloaded
        CheckForFile();
    }


    /// <summary>
    /// VIEW VIDEO WILL LOAD THE VIDEO
    /// </summary>
    public void GoToVRScene()
    {
        //Track Previous Scene
        Scene scene = SceneManager.GetActiveScene();
        string sceneName = scene.name;

        string vrVideoFilepath = photoPlacementOne.GetComponent<PhotoProperties>().vrFileName;
        if(File.Exists(Application.persistentDataPath + "/SavedData/" + vrVideoFilepath + "_1440.mp4"))
        {
            TimelineManager.INSTANCE.vrVideoTitle = "file://" + Application.persistentDataPath + "/SavedData/" + vrVideoFilepath + "_1440.mp4";
        }

        //We don't want the script to go otherwise we'll have to restart the video player again
        DontDestroyOnLoad(TimelineManager.INSTANCE);

        TimelineManager.INSTANCE.previousScene = sceneName;
        levelmanager.StartLoadingScene("Scene_VR_Movie_Display");
    }

    /// <summary>
    /// Callback for the back button on hte question/chat
    /// </summary>
    public void CheckSceneStateForBackButton()
    {
        PhotoProperties photoProper = photoPlacementOne.GetComponent<PhotoProperties>();

        // Order matters. Each branch steps back one screen: video ready, then downloading, then
        // the download/stream choice. Only when none of them is showing does the window close.
        if (actionButton.activeSelf)
        {
            //VIDEO IS ON SCREEN, GO BACK TO QUESTION
            string vrVideoFilepath = photoPlacementOne.GetComponent<PhotoProperties>().vrFileName;
            actionButton.SetActive(false);

            if(File.Exists(Application.persistentDataPath + "/SavedData/" + vrVideoFilepath + "_1440.mp4"))
            {
                //Setup question
                textBox.text = photoProper.photoClass.vrEventQuestion;

                SetupAnswerButtons(true);
            }
            else
            {
                //Setup download 
                SetupOnlineButtons(true);
            }
        }
        else if (progressBar.gameObject.activeSelf)
        {
            //VIDEO IS DOWNLOADING, CANCEL DOWNLOAD
            CancelVideoDownload();
            // Rebuilds the online buttons after the cancel, so the user can choose download or
            // stream again.
            SetupOnlineButtons(true);
        }
        else if (downloadButton.activeSelf || streamButton.activeSelf)
        {
            //THAT WAS FOR WHEN USING 4G, GO BACK TO THE QUESTION
            SetupOnlineButtons(false);
            SetupAnswerButtons(true);

            //Setup question
            textBox.text = photoProper.photoClass.vrEventQuestion;
        }
        else
        {
            //QUESTION/CHAT IS NOT ON SCREEN
            foreach (GameObject log in chatLogs)
            {
                log.SetActive(false);
            }

            photoProper.CleanPhotoProperties();

            chatLogLibary.SetActive(false);

            chatLogBackButton.GetComponent<EventTrigger>().enabled = false;

            deleteButton.SetActive(true);

            // Closing deactivates this object. Chat logs are hidden and the photo reset first, so
            // the next open starts clean.
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Callback for the return button on the correct answer window
    /// </summary>
    public void CloseWindow()
    {
        PhotoProperties photoProper = photoPlacementOne.GetComponent<PhotoProperties>();
        photoProper.CleanPhotoProperties();

        //Disable the butterfly panel button
        chatLogBackButton.GetComponent<EventTrigger>().enabled = false;

        correctAnswerWindow.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Callback to setup answer buttons
    /// </summary>
    /// <param name="setActive">True or False</param>
    public void SetupAnswerButtons(bool setActive)
    {
        yesButton.SetActive(setActive);
        noButton.SetActive(setActive);
    }

    /// <summary>
    /// Callbaack to setup online buttons
    /// </summary>
    /// <param name="setActive">True or False</param>
    public void SetupOnlineButtons(bool setActive)
    {
        downloadButton.SetActive(setActive);
        streamButton.SetActive(setActive);
    }

    /// <summary>
    /// Callback when the stream button is clicked
    /// </summary>
    public void SelectedStream()
    {
        selectedDownload = false;

        // Mobile data needs confirmation through mobileDataWindow. SelectedMobileDataYes then uses
        // selectedDownload to resume the chosen action.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                noConnectionWindow.SetActive(true);
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                SetupStreamURL();
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                mobileDataWindow.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets up the video stream
    /// </summary>
    public void SetupStreamURL()
    {
        mobileDataWindow.SetActive(false);

        // Streaming needs no local file: the title becomes the remote URL built from filesURL and
        // vrFileName.
        TimelineManager.INSTANCE.vrVideoTitle = filesURL + photoPlacementOne.GetComponent<PhotoProperties>().vrFileName + ".mp4";

        SetupOnlineButtons(false);
        SetupPlayButton();
    }

    /// <summary>
    ///  Callbck to setup play button and icon
    /// </summary>
    private void SetupPlayButton()
    {
        string vrVideoFilepath = photoPlacementOne.GetComponent<PhotoProperties>().vrFileName;

        actionButton.SetActive(true);
        actionButton.GetComponent<Image>().sprite = TimelineManager.INSTANCE.eventActionButtons[photoProperties.photoClass.vrEventActionButton];

        // The delete button is offered only when a downloaded copy exists.
        if (File.Exists(Application.persistentDataPath + "/SavedData/" + vrVideoFilepath + "_1440.mp4"))
        {
            deleteButton.SetActive(true);
        }
        else
        {
            deleteButton.SetActive(false);
        }
    }

    /// <summary>
    /// Checks if a file has been downloaded
    /// </summary>
    private void CheckForFile()
    {
        string vrVideoFilepath = photoPlacementOne.GetComponent<PhotoProperties>().vrFileName;

        if (File.Exists(Application.persistentDataPath + "/SavedData/" + vrVideoFilepath + "_1440.mp4"))
        {
            //Developer wants to see watch video button
            actionButton.SetActive(true);
            actionButton.GetComponent<Image>().sprite = TimelineManager.INSTANCE.eventActionButtons[photoProperties.photoClass.vrEventActionButton];
        }
        else
        {
            //Developer wants to see online buttons
            SetupOnlineButtons(true);
        }
    }

    /// <summary>
    /// Callback when the download button is clicked
    /// </summary>
    public void SelectedDownload()
    {
        QuestionController questionController = GameObject.FindGameObjectWithTag("SelectedPhoto").GetComponent<QuestionController>();
        // Remembered so SelectedMobileDataYes knows to download rather than stream.
        selectedDownload = true;

        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                noConnectionWindow.SetActive(true);
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                StartDownloadingVideo();
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                mobileDataWindow.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Begins downloading the video
    /// </summary>
    public void StartDownloadingVideo()
    {
        mobileDataWindow.SetActive(false);
        SetupOnlineButtons(false);

        // Started by string name so that StopCoroutine("StartDownload") in CancelVideoDownload can
        // stop it. Starting it with an IEnumerator instead would leave that stop call doing
        // nothing.
        StartCoroutine("StartDownload");
    }

    /// <summary>
    /// Displays wait screen of progress as video downloads
    /// </summary>
    /// <returns></returns>
    IEnumerator StartDownload()
    {
        string filename = photoPlacementOne.GetComponent<PhotoProperties>().vrFileName;

        progressBar.gameObject.SetActive(true);
        progressBar.fillAmount = 0f;

        // Downloads fetch the "_1440.mp4" file, while streaming in SetupStreamURL plays the plain
        // ".mp4" name. Every File.Exists check looks for the "_1440.mp4" copy under SavedData.
        videoURL = new WWW(filesURL + filename + "_1440.mp4");

        while (!videoURL.isDone)
        {
            // If the connection drops mid-download, the error window is shown and the download
            // cancelled. The cancel stops this coroutine, so the loop does not continue.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                progressBar.fillAmount = videoURL.progress;
            }
            else
            {
                videoDownloadErrorWindow.SetActive(true);
                CancelVideoDownload();
            }

            yield return 0;
        }


        CheckIfVideoDownloaded();
        yield return null;
    }

    /// <summary>
    /// Verifys the file has been downloaded
    /// </summary>
    private void CheckIfVideoDownloaded()
    {
        string vrFilename = photoPlacementOne.GetComponent<PhotoProperties>().vrFileName + "_1440.mp4";

        // The finished bytes are written only if the download ended without an error and a network
        // is still reachable when the loop ends. Otherwise the result is treated as a failed
        // download and cancelled.
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork when string.IsNullOrEmpty(videoURL.error):
            case NetworkReachability.ReachableViaCarrierDataNetwork when string.IsNullOrEmpty(videoURL.error):
                // Writes to persistentDataPath/SavedData, the same path that GoToVRScene,
                // CheckForFile and DeleteVideo look in.
                File.WriteAllBytes(Application.persistentDataPath + "/SavedData/" + vrFilename, videoURL.bytes);

                progressBar.gameObject.SetActive(false);
                // Cleared so a later CancelVideoDownload sees no active download and does not
                // delete the file just saved.
                videoURL.Dispose();
                videoURL = null;

                SetupPlayButton();
                break;
            default:
                videoDownloadErrorWindow.SetActive(true);
                CancelVideoDownload();
                break;
        }
    }

    /// <summary>
    /// Deletes the downloaded video
    /// </summary>
    public void DeleteVideo()
    {
        string fileName = photoPlacementOne.GetComponent<PhotoProperties>().vrFileName;

        if (File.Exists(Application.persistentDataPath + "/SavedData/" + fileName + "_1440.mp4"))
        {
            File.Delete(Application.persistentDataPath + "/SavedData/" + fileName + "_1440.mp4");
        }

        // Both are hidden before CheckForFile, which shows the play button again only if the file
        // still exists.
        actionButton.SetActive(false);
        deleteButton.SetActive(false);

        CheckForFile();
    }

    /// <summary>
    /// Cancels the video being downloaded
    /// </summary>
    public void CancelVideoDownload()
    {
        // Does nothing when no download is active, so calling it twice is harmless.
        if (videoURL != null)
        {
            StopCoroutine("StartDownload");
            videoURL.Dispose();

            videoURL = null;

            progressBar.gameObject.SetActive(false);
            // Removes any partial file, then CheckForFile brings the download and stream buttons
            // back.
            DeleteVideo();
        }
    }


    /// <summary>
    /// Display the correct chat log for butterfry effect
    /// </summary>
    /// <param name="indexNumberCalledFor">Index number in the array which reference a chat log</param>
    public void DisplayButterflyText(int indexNumberCalledFor)
    {
        chatLogLibary.SetActive(true);
        chatLogs[indexNumberCalledFor].SetActive(true);
    }

    /// <summary>
    /// Closes the warning window when there is no internet
    /// </summary>
    public void CloseWarningWindow()
    {
        // Dismissing a warning forgets the pending choice, so a later mobile data confirmation
        // does not act on a stale choice.
        selectedDownload = false;

        noConnectionWindow.SetActive(false);
        mobileDataWindow.SetActive(false);
        videoDownloadErrorWindow.SetActive(false);
    }

    /// <summary>
    /// Callback when the yes button is clicked for mobile data
    /// </summary>
    public void SelectedMobileDataYes()
    {
        //If selected download, begin download
        if (selectedDownload)
        {
            StartDownloadingVideo();
        }
        else
        {
            SetupStreamURL();
        }
        // Closed again here because StartDownloadingVideo and SetupStreamURL are also reachable
        // without this window.
        mobileDataWindow.SetActive(false);
        selectedDownload = false;
    }
}
