/*
 * Builds the start menu scene, which is registered under two names, as a chain of screens. A timed
 * loading clip calls FinishedLoading, the caution screen waits for continue, and the first showing
 * of the start screen switches on the intro, which holds the menu as its startMenuScreen. ClipEnd
 * fires a callback once after a delay, and ClipShows sets a CanvasGroup's alpha from its
 * animator's current state. The rest wires the same objects into ChoicesManager, the two avatars'
 * TestTweenScript and ChosenAvatar components, and the back, settings and explore buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds Scene_Start_Menu (also loaded as Scene_Character_Select): the loading and caution screens, the intro, the
/// avatar pick, the five questions and the explore-timeline button.
/// </summary>
public static class StartMenuScene
{
    // Topic, question, sprite of answer A, sprite of answer B.
    static readonly string[][] questions =
    {
        new[] { "travel", "After school, go travelling or go on holiday?", "Answer_Travelling", "Answer_Holiday" },
        new[] { "personality", "Are you adventurous or ambitious?", "Answer_Adventurous", "Answer_Ambitious" },
        new[] { "occupation", "Next year, university or work?", "Answer_University", "Answer_Work" },
        new[] { "chances", "Do you take risks or play it safe?", "Answer_Risky", "Answer_Cautious" },
        new[] { "social", "A big party or a night with friends?", "Answer_Party", "Answer_Friends" },
    };

    public static void Register()
    {
        Host.RegisterScene("Scene_Start_Menu", Build);
        // Both names share one builder, so character select rebuilds the whole start menu,
        // beginning again at the loading screen.
        Host.RegisterScene("Scene_Character_Select", Build);
    }

    static void Build()
    {
        Transform canvas = Ui.Canvas("Canvas_Start_Menu").transform;
        Ui.Obj("FacebookInit", canvas).AddComponent<FacebookInit>();
        LevelManager levelManager = Ui.Obj("LevelManager", canvas).AddComponent<LevelManager>();
        LoadingScreenManager loading = Ui.Obj("LoadingScreenManager", canvas).AddComponent<LoadingScreenManager>();
        ChoicesManager choices = Ui.Obj("ChoicesManager", canvas).AddComponent<ChoicesManager>();

        // Loading screen: its clip ends after a while and calls FinishedLoading.
        GameObject loadingWindow = Window("Window_Loading", canvas, 1, out loading.loadingAnimationController);
        loading.loadingAnimationController.AddState("Anim_Loading");
        loading.loadingAnimationController.AddState("Anim_Loading_Fade_Out", "finishedLoading");
        Shows(loadingWindow, "Anim_Loading");
        // ClipEnd counts 1.5 seconds of deltaTime down from this moment, then calls
        // FinishedLoading once.
        loadingWindow.AddComponent<ClipEnd>().Set(1.5f, loading.FinishedLoading);
        Ui.Text("Txt_Loading", loadingWindow.transform, "Loading...");

        // Caution screen: fades in once the app is loaded; continue plays its fade-out.
        GameObject caution = Window("Window_Caution", canvas, 0, out loading.cautionAnimationController);
        loading.cautionAnimationController.AddState("Anim_Caution_Hidden");
        loading.cautionAnimationController.AddState("Anim_Caution_Fade_In", "appLoaded");
        loading.cautionAnimationController.AddState("Anim_Continue_Fade_Out", "appLoaded", "continuePressed");
        Shows(caution, "Anim_Caution_Fade_In");
        Ui.Text("Txt_Caution", caution.transform, "Caution: watch the 360 videos seated and aware of your surroundings.", 0, 100);
        Ui.Button("Btn_Continue", caution.transform, loading.ContinuePressed, 0, -300);

        // Start screen: fades in once continue is pressed and then shows the intro.
        GameObject start = Window("Window_Start", canvas, 0, out loading.startAnimationController);
        loading.startAnimationController.AddState("Anim_Start_Hidden");
        loading.startAnimationController.AddState("Anim_Start_Fade_In", "continuePressed");

        // The menu starts inactive under the start window. Nothing here switches it on; it is
        // handed to the intro's StartScreen.
        GameObject menu = Ui.Obj("Window_Start_Menu", start.transform, 0, 0, false);
        // Shows returns the ClipShows, so the intro becomes the object switched on at the start
        // window's first showing.
        Shows(start, "Anim_Start_Fade_In").activateOnShow = BuildIntro(start.transform, menu);

        // Avatar pick.
        GameObject logo = Ui.Image("Img_App_Logo", menu.transform, "App_Logo", 0, 350).gameObject;
        logo.AddComponent<CanvasGroup>();
        GameObject disable = Ui.Image("Img_Disable_Screen", menu.transform, null, 0, 0, false).gameObject;
        GameObject chosenPos = Ui.Obj("Pos_Chosen_Avatar", menu.transform, -600, 150);
        GameObject miaStart = Ui.Obj("Pos_Mia_Start", menu.transform, -300, 0);
        GameObject tomStart = Ui.Obj("Pos_Tom_Start", menu.transform, 300, 0);
        // The chosen images are placed at the chosenPos marker and the avatars at their start
        // markers, so the markers must be made first.
        GameObject miaChosen = ChosenImage("Img_Chosen_Mia", "Avatar_Mia", menu.transform, chosenPos);
        GameObject tomChosen = ChosenImage("Img_Chosen_Tom", "Avatar_Tom", menu.transform, chosenPos);
        GameObject miaText = Ui.Text("Txt_Mia_Intro", menu.transform, "This is Mia. Help her choose.", -600, -150, false).gameObject;
        GameObject tomText = Ui.Text("Txt_Tom_Intro", menu.transform, "This is Tom. Help him choose.", -600, -150, false).gameObject;
        GameObject mia = Avatar("Btn_Mia", "Avatar_Mia", "female", menu.transform, miaStart, chosenPos, logo, disable, miaChosen);
        GameObject tom = Avatar("Btn_Tom", "Avatar_Tom", "male", menu.transform, tomStart, chosenPos, logo, disable, tomChosen);
        // Each avatar is paired with the other: Mia's tween fades Tom's CanvasGroup and the
        // reverse. Both ChosenAvatars get the same tom, mia and logo references.
        foreach ((GameObject self, GameObject other) in new[] { (mia, tom), (tom, mia) })
        {
            self.GetComponent<TestTweenScript>().avatarToFade = other.GetComponent<CanvasGroup>();
            ChosenAvatar chosen = self.GetComponent<ChosenAvatar>();
            chosen.choicesManager = choices;
            chosen.otherAvatar = other;
            Ui.Set(chosen, "tomAvatar", tom);
            Ui.Set(chosen, "miaAvatar", mia);
            Ui.Set(chosen, "appLogo", logo);
        }

        // Questions: the answer buttons (their images show the answers) sit under the question text, so they hide
        // with it when the user goes back to the avatars and hide it with them at the end.
        GameObject questionWindow = Ui.Obj("Window_Questions", menu.transform, 200, 0);
        // This CanvasGroup covers the question text and, through it, both answer buttons.
        CanvasGroup fadeInContent = questionWindow.AddComponent<CanvasGroup>();
        Text questionText = Ui.Text("Txt_Question", questionWindow.transform, "", 0, 150, false);
        // The answer buttons pass only "a" or "b". Which question is answered is left to
        // ChoicesManager.
        Button answerA = Ui.Button("Btn_Answer_A", questionText.transform, () => choices.ChosenAnswer("a"), -200, -250);
        Button answerB = Ui.Button("Btn_Answer_B", questionText.transform, () => choices.ChosenAnswer("b"), 200, -250);

        // The explore button waits inside the closing instructions, faded out and not clickable.
        GameObject explore = Ui.Obj("Window_Explore", menu.transform, 0, 0, false);
        Ui.Text("Txt_Explore_Instructions", explore.transform, "Your timeline is ready.", 0, 100);
        // The null handler leaves OnClickWorkAround as the only click path, and it starts
        // disabled.
        Button exploreButton = Ui.Button("Btn_Explore_Timeline", explore.transform, null, 0, -150);
        // A zero-alpha colour hides the image. Once the button is visible, Screen prints it with "
        // (alpha 0.00)".
        exploreButton.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        OnClickWorkAround exploreClick = exploreButton.gameObject.AddComponent<OnClickWorkAround>();
        exploreClick.choicesManager = choices;
        exploreClick.enabled = false;

        // The back button also has no handler. Its click is handled by
        // BackButtonOnClickWorkAround.
        Button back = Ui.Button("Btn_Back", menu.transform, null, -850, 450);
        back.gameObject.AddComponent<BackButtonOnClickWorkAround>().choicesManager = choices;

        Button settings = Ui.Button("Btn_Settings", menu.transform, null, 850, 450);
        // This SettingsManager only opens the settings menu and, unlike the settings canvas's
        // manager, gets no LevelManager.
        settings.onClick.AddListener(settings.gameObject.AddComponent<SettingsManager>().OpenSettingsMenu);

        // All four arrays come from one table, so question i always pairs with topic i and with
        // answer sprites i.
        choices.questions = questions.Select(q => q[1]).ToArray();
        choices.answerTopic = questions.Select(q => q[0]).ToArray();
        choices.answersA = questions.Select(q => Ui.Sprite(q[2])).ToArray();
        choices.answersB = questions.Select(q => Ui.Sprite(q[3])).ToArray();
        // One B-position object is made per question, all at (200, -250) under the question text,
        // named Pos_Answer_B_1 to Pos_Answer_B_5.
        Ui.Set(choices, "answerBXPos", questions.Select((q, i) => Ui.Obj("Pos_Answer_B_" + (i + 1), questionText.transform, 200, -250)).ToArray());
        choices.questionText = questionText;
        choices.answerAText = answerA.GetComponent<Image>();
        choices.answerBText = answerB.GetComponent<Image>();
        choices.miaText = miaText;
        // GetChild(0) depends on the order of children under each avatar button.
        choices.startingMiaText = mia.transform.GetChild(0).gameObject;
        choices.miaAvatar = mia;
        choices.chosenAvatarMia = miaChosen;
        choices.miaOriginalLocation = miaStart;
        choices.tomText = tomText;
        choices.startingTomText = tom.transform.GetChild(0).gameObject;
        choices.tomAvatar = tom;
        choices.chosenAvatarTom = tomChosen;
        choices.tomOriginalLocation = tomStart;
        choices.appLogo = logo;
        choices.levelManager = levelManager;
        choices.fadeInContent = fadeInContent;
        choices.amendedInstructionSelection = explore;
        choices.amendedExploreTimelineButton = exploreButton.gameObject;
        choices.backButtonInScene = back.gameObject;
        choices.timeToWait = 0.1f;
    }

    // The intro: closes on a tap or after its countdown; the menu is its start menu screen.
    static GameObject BuildIntro(Transform parent, GameObject menu)
    {
        GameObject intro = Ui.Obj("Window_Intro", parent, 0, 0, false);
        StartScreen startScreen = intro.AddComponent<StartScreen>();
        Ui.Text("Txt_Intro", intro.transform, "Every choice you make shapes your timeline.", 0, 100);
        Button close = Ui.Button("Btn_Close_Intro", intro.transform, startScreen.CloseWindow);
        Ui.Set(startScreen, "continueButton", close.gameObject);
        Ui.Set(startScreen, "startMenuScreen", menu);
        // The menu was created before the intro. This moves it after the intro among the start
        // window's children, so it is drawn above it.
        menu.transform.SetAsLastSibling();
        return intro;
    }

    // A window whose animator's clips show or hide it.
    static GameObject Window(string name, Transform parent, float alpha, out Animator animator)
    {
        // Shows later fetches both components with GetComponent, so it must only be called on a
        // window built here.
        GameObject window = Ui.Obj(name, parent);
        window.AddComponent<CanvasGroup>().alpha = alpha;
        animator = window.AddComponent<Animator>();
        return window;
    }

    static ClipShows Shows(GameObject window, string state)
    {
        ClipShows shows = window.AddComponent<ClipShows>();
        shows.animator = window.GetComponent<Animator>();
        shows.group = window.GetComponent<CanvasGroup>();
        shows.state = state;
        return shows;
    }

    static GameObject ChosenImage(string name, string sprite, Transform parent, GameObject position)
    {
        GameObject image = Ui.Image(name, parent, sprite, position.transform.localPosition.x, position.transform.localPosition.y, false).gameObject;
        image.AddComponent<CanvasGroup>();
        // Chosen images are shown at 0.38 scale, against 0.12 for the avatar buttons. Both start
        // inactive.
        image.transform.localScale = new Vector3(0.38f, 0.38f, 0.38f);
        return image;
    }

    // An avatar on the pick screen: a tap moves it to the chosen position, then the chosen image fades in.
    static GameObject Avatar(string name, string sprite, string gender, Transform parent, GameObject startPos,
        GameObject chosenPos, GameObject logo, GameObject disable, GameObject chosenImage)
    {
        Vector3 at = startPos.transform.localPosition;
        Button button = Ui.Button(name, parent, null, at.x, at.y);
        GameObject avatar = button.gameObject;
        avatar.GetComponent<Image>().sprite = Ui.Sprite(sprite);
        avatar.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);
        // Substring(4) drops the "Btn_" prefix, so "Btn_Mia" gives the label "Mia" and the object
        // Txt_Mia_Name. Its y of -1800 is in the button's scaled space, about -216 on the menu at
        // scale 0.12.
        Ui.Text("Txt_" + name.Substring(4) + "_Name", avatar.transform, name.Substring(4), 0, -1800);
        TestTweenScript tween = avatar.AddComponent<TestTweenScript>();
        tween.posToGoTo = chosenPos;
        tween.disableSceen = disable;
        tween.contentToFade = logo.GetComponent<CanvasGroup>();
        // The CanvasGroup added here is the one the pairing loop in Build reads back as the other
        // avatar's avatarToFade.
        tween.selectedAvatar = avatar.AddComponent<CanvasGroup>();
        tween.fadeInImage = chosenImage.GetComponent<CanvasGroup>();
        tween.chosenAvatar = avatar.AddComponent<ChosenAvatar>();
        tween.gender = gender;
        // A tap starts MoveToNewPos, which moves the avatar towards posToGoTo.
        button.onClick.AddListener(tween.MoveToNewPos);
        return avatar;
    }

    /// <summary>Stands in for a clip's end event: calls the action once, a time after the object starts.</summary>
    public class ClipEnd : MonoBehaviour
    {
        /// <summary>
        /// timeLeft is counted down from the value Set gives. Until Set is called, action is null
        /// and Update does nothing.
        /// </summary>
        float timeLeft;
        UnityAction action;

        public void Set(float seconds, UnityAction onEnd)
        {
            timeLeft = seconds;
            action = onEnd;
        }

        void Update()
        {
            // The countdown only runs while an action is pending. For example, Set(1.5) with
            // 0.5-second frames fires on the third update.
            if (action != null && (timeLeft -= Time.deltaTime) <= 0)
            {
                // Action is cleared before the call. A callback that calls Set again therefore
                // schedules a fresh run instead of having it wiped.
                UnityAction run = action;
                action = null;
                run();
            }
        }
    }

    /// <summary>Stands in for a window's fade clips: shows it while its animator is in the state, and the first time
    /// it shows activates the object that its clip switches on.</summary>
    public class ClipShows : MonoBehaviour
    {
        public Animator animator;
        public CanvasGroup group;
        public string state;
        public GameObject activateOnShow;

        void Update()
        {
            // Only layer 0 is checked. Alpha is all or nothing, rewritten every frame, so any
            // other change to this group's alpha is overwritten.
            bool shown = animator.GetCurrentAnimatorStateInfo(0).IsName(state);
            group.alpha = shown ? 1 : 0;
            if (shown && activateOnShow != null)
            {
                activateOnShow.SetActive(true);
                // Cleared after the first showing, so later showings never switch the object on
                // again, even if it was turned off in between.
                activateOnShow = null;
            }
        }
    }
}
