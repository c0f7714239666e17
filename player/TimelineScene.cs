/*
 * Builds the timeline scene and the photo prefab it instantiates. Build lays out a horizontally
 * scrolling content strip, the markers and edge colliders for ScrollRectEnsureVisible and
 * CollisionScript, and a SceneManager object whose SharedData receives the profile parts, content
 * rect, reset button and disable layer. QuestionWindow builds the inactive question canvas and
 * hands its QuestionController to ScrollRectEnsureVisible. Photo and PhotoParts build each photo's
 * current and replacement parts, and photoCount numbers the instances from 1 for each build of the
 * scene. Drag moves the content directly whenever the scroll rect allows it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene_Timeline and its photo prefab: the scrolling timeline that SharedData fills, the question window of a
/// photo with its enlarged copy, the correct-answer window, and the reset, settings, disable layer and overlay.
/// </summary>
public static class TimelineScene
{
    const string PhotoPrefab = "Prefabs/UI/Timeline/Img_Photo_Placeholder_Alt";

    // Photo sizes in the prefab; the timeline shows them at scale 0.7
    const float PhotoWidth = 650;
    const float PhotoHeight = 800;

    /// <summary>
    /// The field is static, so it outlives scene loads. Build zeroes it so that naming restarts at
    /// Photo_1.
    /// </summary>
    static int photoCount;

    public static void Register()
    {
        Host.RegisterScene("Scene_Timeline", Build);
        Host.RegisterPrefab(PhotoPrefab, Photo);
    }

    /// <summary>Scrolls the timeline's content by dx when its ScrollRect is enabled and horizontal.</summary>
    public static void Drag(float dx)
    {
        // The timeline is looked up by tag on every call, so with no timeline loaded the lookup
        // gives null and a drag does nothing.
        GameObject timeline = GameObject.FindGameObjectWithTag("Timeline");
        ScrollRect scrollRect = timeline == null ? null : timeline.GetComponent<ScrollRect>();
        if (scrollRect != null && scrollRect.enabled && scrollRect.horizontal)
        {
            // dx is added straight to the content position, with no clamping here: drag -500 moves
            // the strip 500 to the left.
            scrollRect.content.anchoredPosition += new Vector2(dx, 0);
        }
    }

    static void Build()
    {
        photoCount = 0;

        // The timeline canvas: profile, the scroll view and its content, buttons and layers
        Transform canvas = Ui.Canvas("Canvas_Timeline").transform;
        Image profileAvatar = Ui.Image("Img_Profile_Avatar", canvas, null, -860, 440);
        Text profileUsername = Ui.Text("Txt_Profile_Username", canvas, "", -700, 440);

        GameObject timeline = Ui.Obj("Timeline", canvas);
        timeline.tag = "Timeline";
        ((RectTransform)timeline.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
        ScrollRect scrollRect = timeline.AddComponent<ScrollRect>();
        scrollRect.horizontal = true;
        scrollRect.vertical = false;
        AnimationController animationController = timeline.AddComponent<AnimationController>();

        // Content x = 0 is the left edge of the screen; photos sit at their xPos along it
        GameObject content = Ui.Obj("Timeline_Content", timeline.transform, -Screen.width / 2);
        content.tag = "Scroller";
        RectTransform contentRect = (RectTransform)content.transform;
        // The strip is 12700 wide, enough to hold the reset button at x 12300, and half the screen
        // high.
        contentRect.sizeDelta = new Vector2(12700, Screen.height / 2);
        scrollRect.content = contentRect;

        ScrollRectEnsureVisible ensureVisible = timeline.AddComponent<ScrollRectEnsureVisible>();
        ensureVisible.animationController = animationController;
        // Marker x values are in the timeline's space: mask and centre at 0, offsets 480 to the
        // right and left, removal at 480 to the right.
        ensureVisible._MaskTransform = Marker("Marker_Mask", timeline.transform, 0);
        ensureVisible._CenterMaskTransform = Marker("Marker_Center", timeline.transform, 0);
        ensureVisible._OffsetRightMaskTransform = Marker("Marker_Offset_Right", timeline.transform, 480);
        ensureVisible._OffsetLeftMaskTransform = Marker("Marker_Offset_Left", timeline.transform, -480);
        ensureVisible._removalRightPosistion = Marker("Marker_Removal_Right", timeline.transform, 480);

        // Photos touching a screen edge are marked so that a tap recentres them from that side
        EdgeCollider("Collider_Left_Edge", canvas, -Screen.width / 2, true);
        EdgeCollider("Collider_Right_Edge", canvas, Screen.width / 2, false);

        GameObject disableLayer = Ui.Obj("Img_Disable_Layer", canvas, active: false);
        // The disable layer starts inactive with a fully transparent image.
        disableLayer.AddComponent<Image>().color = new Color(0, 0, 0, 0);

        // The SceneManager object is not a child of the canvas and is found through its
        // SceneManager tag.
        GameObject sceneManager = Ui.Obj("SceneManager");
        sceneManager.tag = "SceneManager";
        LevelManager levelManager = sceneManager.AddComponent<LevelManager>();
        SharedData sharedData = sceneManager.AddComponent<SharedData>();
        // Fifteen empty PhotoProperties slots, one for each numbered photo.
        sharedData.timelinePhoto = new PhotoProperties[15];
        // The order is Tom, then Mia, unlike AppManager's userAvatars, which lists Mia, Tom and
        // Friend, so indices do not match between the two.
        sharedData.storedImages = new[] { Ui.Sprite("Avatar_Tom"), Ui.Sprite("Avatar_Mia") };
        sharedData.profileAvatar = profileAvatar;
        sharedData.profileUsername = profileUsername;
        sharedData.scrollerLength = contentRect;
        sharedData.disableLayer = disableLayer;

        // After the last photo; SharedData hides it until a layout or a played event needs it
        Button reset = Ui.Button("Btn_Reset_Timeline", content.transform, null, 12300);
        // The reset button gets its own SettingsManager with sharedData set, and calls it with
        // false, the path that asks for confirmation.
        SettingsManager resetSettings = reset.gameObject.AddComponent<SettingsManager>();
        resetSettings.sharedData = sharedData;
        reset.onClick.AddListener(() => resetSettings.ResetTimelineData(false));
        sharedData.resetButton = reset.gameObject;

        Button settings = Ui.Button("Btn_Settings", canvas, null, 860, 440);
        SettingsManager settingsManager = settings.gameObject.AddComponent<SettingsManager>();
        settings.onClick.AddListener(settingsManager.OpenSettingsMenu);

        // The question window is built after levelManager exists, because the controller is given
        // it.
        QuestionController questionController = QuestionWindow(levelManager);
        ensureVisible.go = questionController.gameObject;
        ensureVisible.goQuestionController = questionController;

        // Closes itself after a few seconds
        GameObject overlay = Ui.Canvas("Img_Overlay");
        overlay.AddComponent<Image>().sprite = Ui.Sprite("Timeline_Overlay");
        overlay.AddComponent<DelayScript>().timeToDelayInteractivity = 3f;
    }

    /// <summary>The question window (inactive until a VR or ripple photo is opened) and its windows.</summary>
    static QuestionController QuestionWindow(LevelManager levelManager)
    {
        // The question canvas is switched off right after it is made, before any of its parts are
        // added.
        GameObject window = Ui.Canvas("Window_Question", "SelectedPhoto");
        window.SetActive(false);
        Transform root = window.transform;
        QuestionController controller = window.AddComponent<QuestionController>();
        ChoiceScript choiceScript = window.AddComponent<ChoiceScript>();
        Ui.Set(controller, "choiceScript", choiceScript);
        Ui.Set(controller, "levelmanager", levelManager);

        // Tapping the background closes the window once a photo without an event is shown
        GameObject background = Ui.Obj("Btn_Question_Background", root);
        // The background is black at 0.8 alpha and is the first child, so it lies behind every
        // other part.
        background.AddComponent<Image>().color = new Color(0, 0, 0, 0.8f);
        Ui.Click(background, controller.CheckSceneStateForBackButton);
        Ui.Set(controller, "backgroundButton", background);

        // The event's parts start hidden: SetupQuestionState shows them for a VR event only
        Text title = Ui.Text("Txt_Event_Title", root, "", 400, 380, false);
        Text question = Ui.Text("Txt_Question", root, "", 400, 150, false);
        Image vrIcon = Ui.Image("Img_VR_Icon", root, "VR_Icon", 250, 380, false);
        // The file size text is a child of the VR icon, so it shows and hides with it.
        Text fileSize = Ui.Text("Txt_File_Size", vrIcon.transform, "", 0, -60);
        Ui.Set(controller, "vrEventTitle", title);
        Ui.Set(controller, "textBox", question);
        Ui.Set(controller, "fileSizeText", fileSize);
        Ui.Set(controller, "vrIcon", vrIcon.gameObject);
        // The butterfly icon shares the VR icon's spot at (250, 380), and both start hidden.
        Ui.Set(controller, "butterflyIcon", Ui.Image("Img_Butterfly_Icon", root, "Butterfly_Icon", 250, 380, false).gameObject);

        // The action button (play), with the delete button on it
        Button play = Ui.Button("Btn_Play", root, controller.GoToVRScene, 400, -250, false);
        Text actionText = Ui.Text("Txt_Action_Button", play.transform, "");
        Button delete = Ui.Button("Btn_Delete", play.transform, controller.DeleteVideo, 150, -120);
        Ui.Set(controller, "actionButton", play.gameObject);
        Ui.Set(controller, "deleteButton", delete.gameObject);

        // The enlarged copy of the opened photo
        GameObject enlarged = Ui.Obj("Img_Enlarged_Photo", root, -400);
        enlarged.tag = "TempWorkAround";
        ((RectTransform)enlarged.transform).sizeDelta = new Vector2(PhotoWidth, PhotoHeight);
        Ui.Set(controller, "photoGroup", enlarged.AddComponent<CanvasGroup>());
        enlarged.AddComponent<Image>().sprite = Ui.Sprite("Photo_Card");
        PhotoProperties enlargedPhoto = enlarged.AddComponent<PhotoProperties>();
        // PhotoParts gives the copy the same parts as a timeline photo. Unlike Photo, it gets no
        // selection background, collider or PhotoSelection.
        PhotoParts(enlargedPhoto);
        // The choicesManager field here receives the ChoiceScript, not a ChoicesManager.
        Ui.Set(enlargedPhoto, "choicesManager", choiceScript);
        Ui.Set(enlargedPhoto, "vrEventTitle", title);
        Ui.Set(enlargedPhoto, "vrEventDescription", question);
        Ui.Set(enlargedPhoto, "vrActionButtonText", actionText);
        Ui.Click(enlarged, enlargedPhoto.EnlargedPhotoPressed);
        Ui.Set(controller, "photoPlacementOne", enlarged);

        // Yes pairs PassOverChoice(true) with GotoWrongAnswer, and no pairs PassOverChoice(false)
        // with GotoCorrectAnswer.
        Button yes = Ui.Button("Btn_Yes", root, () => choiceScript.PassOverChoice(true), 250, -250, false);
        yes.onClick.AddListener(controller.GotoWrongAnswer);
        Button no = Ui.Button("Btn_No", root, () => choiceScript.PassOverChoice(false), 550, -250, false);
        no.onClick.AddListener(controller.GotoCorrectAnswer);
        Ui.Set(controller, "yesButton", yes.gameObject);
        Ui.Set(controller, "noButton", no.gameObject);
        // The download and stream buttons share the yes and no positions, x 250 and 550 at y -250.
        // All four start hidden.
        Ui.Set(controller, "downloadButton", Ui.Button("Btn_Download", root, controller.SelectedDownload, 250, -250, false).gameObject);
        Ui.Set(controller, "streamButton", Ui.Button("Btn_Stream", root, controller.SelectedStream, 550, -250, false).gameObject);
        Ui.Set(controller, "progressBar", Ui.Image("Img_Progress_Bar", root, "Progress_Bar", 400, -250, false));
        // The question back button sits top-left at (-860, 440), the same corner as the profile
        // avatar on the timeline canvas.
        Ui.Set(controller, "backButton", Ui.Button("Btn_Back_Question", root, controller.CheckSceneStateForBackButton, -860, 440, false).gameObject);

        // Chat logs of the ripple photos, indexed by the photo data's butterflyChatIndex
        GameObject chatLogs = Ui.Obj("Chat_Logs", root, 400, 0, false);
        chatLogs.AddComponent<CanvasGroup>();
        // There are four logs, so a butterflyChatIndex from 0 to 3 selects one. Each starts hidden
        // inside the hidden Chat_Logs group.
        GameObject[] logs = new GameObject[4];
        for (int i = 0; i < logs.Length; i++)
        {
            logs[i] = Ui.Image("Img_Chat_Log_" + i, chatLogs.transform, "Chat_Log_" + i, 0, 0, false).gameObject;
        }
        // The chat back arrow is visible within Chat_Logs, so it appears whenever the group is
        // switched on.
        GameObject chatBack = Ui.Image("Btn_Chat_Back", chatLogs.transform, "Back_Arrow", 0, -400).gameObject;
        Ui.Click(chatBack, controller.CheckSceneStateForBackButton);
        controller.chatLogLibary = chatLogs;
        Ui.Set(controller, "chatLogs", logs);
        Ui.Set(controller, "chatLogBackButton", chatBack);

        // Warning windows
        GameObject noConnection = Ui.Obj("Window_No_Connection", root, active: false);
        Ui.Text("Txt_No_Connection", noConnection.transform, "No internet connection. Connect and try again.", 0, 50);
        Ui.Button("Btn_Close_Warning", noConnection.transform, controller.CloseWarningWindow, 0, -100);
        GameObject mobileData = Ui.Obj("Window_Mobile_Data", root, active: false);
        Ui.Text("Txt_Mobile_Data", mobileData.transform, "You are on mobile data. Use it for this video?", 0, 50);
        Ui.Button("Btn_Mobile_Yes", mobileData.transform, controller.SelectedMobileDataYes, -150, -100);
        Ui.Button("Btn_Mobile_Close", mobileData.transform, controller.CloseWarningWindow, 150, -100);
        GameObject downloadError = Ui.Obj("Window_Download_Error", root, active: false);
        Ui.Text("Txt_Download_Error", downloadError.transform, "The download failed. Try again.", 0, 50);
        Ui.Button("Btn_Close_Warning", downloadError.transform, controller.CloseWarningWindow, 0, -100);
        Ui.Set(controller, "noConnectionWindow", noConnection);
        Ui.Set(controller, "mobileDataWindow", mobileData);
        Ui.Set(controller, "videoDownloadErrorWindow", downloadError);

        // The correct-answer window; its action stores a yes and shows the wrong answer instead
        GameObject correct = Ui.Obj("Window_Correct_Answer", root, active: false);
        Ui.Image("Img_Correct_Background", correct.transform, "Correct_Background");
        CorrectChoice correctChoice = correct.AddComponent<CorrectChoice>();
        correctChoice.vrEventTitle = Ui.Text("Txt_Correct_Title", correct.transform, "", 0, 380);
        correctChoice.vrEventDescription = Ui.Text("Txt_Correct_Answer", correct.transform, "", 0, 150);
        Button correctAction = Ui.Button("Btn_Correct_Action", correct.transform, correctChoice.ChangeToBadChoice, -200, -250);
        correctAction.onClick.AddListener(controller.GotoWrongAnswer);
        // actionButtonText holds the button's Image component, not a Text.
        correctChoice.actionButtonText = correctAction.GetComponent<Image>();
        correctChoice.choiceScript = choiceScript;
        correctChoice.windowsBackground = correct;
        // Return closes the question window through the controller, not just this window.
        Ui.Button("Btn_Return", correct.transform, controller.CloseWindow, 200, -250);
        Ui.Set(controller, "correctAnswerWindow", correct);

        return controller;
    }

    /// <summary>The timeline photo prefab, named Photo_1 .. Photo_15 in instantiation order.</summary>
    static GameObject Photo()
    {
        // Pre-increment, so the first instance after Build is Photo_1.
        GameObject photo = Ui.Obj("Photo_" + ++photoCount);
        ((RectTransform)photo.transform).sizeDelta = new Vector2(PhotoWidth, PhotoHeight);
        photo.AddComponent<Image>().sprite = Ui.Sprite("Photo_Card");
        photo.AddComponent<Button>();
        // The collider matches the photo's 650 by 800 rect, with a depth of 1.
        photo.AddComponent<Collider>().size = new Vector3(PhotoWidth, PhotoHeight, 1);
        CanvasGroup group = photo.AddComponent<CanvasGroup>();

        // The selection background is first so that it is drawn behind the photo
        GameObject selected = Ui.Image("Img_Selected_Background", photo.transform, "Selected_Background").gameObject;
        PhotoProperties properties = photo.AddComponent<PhotoProperties>();
        Ui.Set(properties, "selectedPhotoBackground", selected);
        // The photo root's CanvasGroup is kept as thisPhotoComponent, separate from the fade
        // groups that PhotoParts adds.
        properties.thisPhotoComponent = group;
        PhotoParts(properties);

        // PhotoSelection and ScrollingTarget are added last, once PhotoProperties is fully wired.
        photo.AddComponent<PhotoSelection>().photoProperties = properties;
        photo.AddComponent<ScrollingTarget>();
        return photo;
    }

    /// <summary>The parts of a photo that PhotoProperties shows: the current photo, the new one it changes to, the
    /// snapchat panel and the icons.</summary>
    static void PhotoParts(PhotoProperties p)
    {
        Transform root = p.transform;

        // The photo itself stays out of the group that fades out: the change hides it on its own at the end
        p.timelinePhoto = Ui.Image("Img_Photo", root, null, 0, 40);
        GameObject current = Ui.Obj("Group_Current", root);
        // The current group's CanvasGroup is what fades out. It holds the avatar, username,
        // description and likes, but not the photo.
        p.propertiesToFadeOut = current.AddComponent<CanvasGroup>();
        p.profileAvatar = Ui.Image("Img_Avatar", current.transform, null, -270, 360);
        p.profileUsername = Ui.Text("Txt_Username", current.transform, "", -120, 360);
        p.photoDesciptionText = Ui.Text("Txt_Description", current.transform, "", 0, -300);
        GameObject likes = Ui.Obj("Group_Likes", current.transform, -200, -360);
        // The likes group has its own CanvasGroup, kept as postPhoto008RemoveStuff and nested
        // inside the current group.
        p.postPhoto008RemoveStuff = likes.AddComponent<CanvasGroup>();
        p.likesDisplayed = Ui.Image("Img_Likes", likes.transform, "Likes_Icon", -60);
        p.likesText = Ui.Text("Txt_Likes", likes.transform, "");

        GameObject changed = Ui.Obj("Group_New", root);
        p.propertiesToFadeIn = changed.AddComponent<CanvasGroup>();
        // The new group starts invisible. Its parts mirror the current positions, for example the
        // avatar at (-270, 360) and the image at (0, 40) in both groups.
        p.propertiesToFadeIn.alpha = 0;
        p.updatedPhotoImage = Ui.Image("Img_New_Photo", changed.transform, null, 0, 40);
        p.newProfileAvatar = Ui.Image("Img_New_Avatar", changed.transform, null, -270, 360);
        p.newProfileUsername = Ui.Text("Txt_New_Username", changed.transform, "", -120, 360);
        p.newPhotoDesciptionText = Ui.Text("Txt_New_Description", changed.transform, "", 0, -300);
        // The new likes text is placed directly, with no likes icon or group of its own.
        p.newLikesText = Ui.Text("Txt_New_Likes", changed.transform, "", -200, -360);

        // The panel is visible from the start and holds its own two texts, placed at 0 and -40.
        p.snapchatPanel = Ui.Image("Panel_Snapchat", root, "Snapchat_Panel", 0, -200).gameObject;
        p.snapchatText = Ui.Text("Txt_Snapchat", p.snapchatPanel.transform, "");
        p.textPhotoDescription = Ui.Text("Txt_Snapchat_Description", p.snapchatPanel.transform, "", 0, -40);

        // The top and bottom icons sit at y ±360. The VR icons start shown and the butterfly icons
        // hidden.
        p.vrIconTop = Ui.Image("Img_VR_Icon_Top", root, "VR_Icon", 270, 360).gameObject;
        p.vrIconBottom = Ui.Image("Img_VR_Icon_Bottom", root, "VR_Icon", 270, -360).gameObject;
        p.butterflyIconTop = Ui.Image("Img_Butterfly_Icon_Top", root, "Butterfly_Icon", 270, 360, false).gameObject;
        p.butterflyIconBottom = Ui.Image("Img_Butterfly_Icon_Bottom", root, "Butterfly_Icon", 270, -360, false).gameObject;
    }

    static RectTransform Marker(string name, Transform parent, float x)
    {
        return (RectTransform)Ui.Obj(name, parent, x).transform;
    }

    static void EdgeCollider(string name, Transform parent, float x, bool isLeft)
    {
        GameObject edge = Ui.Obj(name, parent, x);
        Collider collider = edge.AddComponent<Collider>();
        // Each edge collider is 20 units wide and as tall as the screen.
        collider.size = new Vector3(20, Screen.height, 1);
        Ui.Set(edge.AddComponent<CollisionScript>(), "isLeftCollider", isLeft);
    }
}
