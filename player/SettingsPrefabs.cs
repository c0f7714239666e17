/*
 * Registers builders for the settings canvas, five confirmation canvases and the VR gallery icon,
 * each under a key in Prefabs/UI/Settings/. Every canvas carries its own SettingsManager and
 * LevelManager, and each button calls a method on that canvas's SettingsManager. Menu buttons pass
 * false to reset, character select and switch, and the matching confirmation's yes button passes
 * true. Confirmation builds the question text and no button shared by all confirmations,
 * OtherCharacter adds the QuitWindowProperties parts where the other character is offered, and
 * each caller adds its yes button last.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The settings prefabs that SettingsManager and VRGalleryManager load: the settings canvas, its five confirmation
/// canvases and the VR gallery icon.
/// </summary>
public static class SettingsPrefabs
{
    /// <summary>
    /// Keys are plain concatenations, so the trailing slash is needed:
    /// "Prefabs/UI/Settings/SettingsCanvas".
    /// </summary>
    const string Path = "Prefabs/UI/Settings/";

    public static void Register()
    {
        Host.RegisterPrefab(Path + "SettingsCanvas", SettingsCanvas);
        Host.RegisterPrefab(Path + "Reset_Timeline_Confirm_Canvas", ResetConfirm);
        Host.RegisterPrefab(Path + "Character_Select_Confirm_Canvas", CharacterSelectConfirm);
        Host.RegisterPrefab(Path + "Quit_Timeline_Confirm_Canvas_One", QuitConfirmOne);
        Host.RegisterPrefab(Path + "Quit_Timeline_Confirm_Canvas_Two", QuitConfirmTwo);
        Host.RegisterPrefab(Path + "Switch_Timeline_Confirm_Canvas", SwitchConfirm);
        // The key keeps the spelling Galler, the same as the root object that VRGalleryIcon names.
        Host.RegisterPrefab(Path + "Img_VR_Galler_Placeholder", VRGalleryIcon);
    }

    /// <summary>
    /// One SettingsManager holds every window field of this canvas. The sharing and URL components
    /// sit on the same object so that the buttons can call them directly.
    /// </summary>
    static GameObject SettingsCanvas()
    {
        GameObject canvas = Ui.Canvas("SettingsCanvas", "Settings");
        Transform root = canvas.transform;
        SettingsManager settings = canvas.AddComponent<SettingsManager>();
        settings.levelManager = canvas.AddComponent<LevelManager>();
        FacebookSharing facebook = canvas.AddComponent<FacebookSharing>();
        TwitterSharing twitter = canvas.AddComponent<TwitterSharing>();
        twitter.descriptionParam = "I explored my timeline & its VR events in the app.";
        GotoCompanyURLs urls = canvas.AddComponent<GotoCompanyURLs>();

        // The menu: its two scene-dependent windows (Init shows one of them) and the buttons both share
        GameObject menu = Ui.Obj("Window_Settings", root);
        settings.settingsWindow = menu;
        Ui.Text("Txt_Settings_Title", menu.transform, "Settings", 0, 400);

        // The default and timeline windows share one position and both start active.
        GameObject defaults = Ui.Obj("Window_Default_Settings", menu.transform, 0, 150);
        settings.defaultSettingsWindow = defaults;
        // Here character select goes straight to GoToCharacterSelect, and quit loads the start
        // menu with no confirmation. The timeline window reuses both button names with different
        // handlers.
        Ui.Button("Btn_Character_Select", defaults.transform, settings.GoToCharacterSelect, 0, 60);
        Ui.Button("Btn_Quit", defaults.transform, () => settings.LoadScene("Scene_Start_Menu"), 0, -60);

        GameObject timeline = Ui.Obj("Window_Timeline_Settings", menu.transform, 0, 150);
        settings.timelineSettingsWindow = timeline;
        // False asks for the confirmation step. The reset confirmation canvas calls the same
        // method with true.
        Ui.Button("Btn_Reset", timeline.transform, () => settings.ResetTimelineData(false), 0, 150);
        Ui.Button("Btn_Character_Select", timeline.transform, () => settings.GoBackToCharacterSelect(false), 0, 50);
        Ui.Button("Btn_Switch_Character", timeline.transform, () => settings.SwitchTimeline(false), 0, -50);
        // QuitToMainMenu takes a string instead: empty from this menu, and "one" or "two" from the
        // two quit confirmations.
        Ui.Button("Btn_Quit", timeline.transform, () => settings.QuitToMainMenu(""), 0, -150);

        Ui.Button("Btn_VR_Gallery", menu.transform, settings.OpenVRGallery, -300, -150);
        Ui.Button("Btn_Credits", menu.transform, settings.DisplayCredits, 300, -150);
        Ui.Button("Btn_Share_Facebook", menu.transform, facebook.FacebookShare, -200, -300);
        Ui.Button("Btn_Share_Twitter", menu.transform, twitter.ShareToTwitter, 0, -300);
        Ui.Button("Btn_Website", menu.transform, () => urls.GoToWebsite("https://www.company.example"), 200, -300);

        // Windows opened over the menu; the back button closes the open one, then the menu
        GameObject gallery = Ui.Obj("Window_VR_Gallery", root, active: false);
        settings.vrWindow = gallery;
        Ui.Text("Txt_VR_Gallery_Title", gallery.transform, "VR Gallery", 0, 400);
        // The scroller is tagged VRGalleryScroller and placed at x -900 inside the gallery window.
        Ui.Obj("Scroller_VR_Gallery", gallery.transform, -900).tag = "VRGalleryScroller";

        GameObject credits = Ui.Obj("Window_Credits", root, active: false);
        settings.creditsWindow = credits;
        Ui.Text("Txt_Credits", credits.transform, "Made by the app's team. Thanks for playing.");

        // The back button is a child of the root, so it stays outside every window it closes.
        Ui.Button("Btn_Settings_Back", root, settings.BackButton, -850, 450);
        return canvas;
    }

    static GameObject ResetConfirm()
    {
        SettingsManager settings = Confirmation("Reset_Timeline_Confirm_Canvas", "Reset your timeline? Every VR event played on it is forgotten.");
        // On every confirmation, yes sits at (-150, -100) and no at (150, -100).
        Ui.Button("Btn_Confirm_Yes", settings.transform, () => settings.ResetTimelineData(true), -150, -100);
        return settings.gameObject;
    }

    static GameObject CharacterSelectConfirm()
    {
        SettingsManager settings = Confirmation("Character_Select_Confirm_Canvas", "Go back to character select? Your timeline is reset.");
        Ui.Button("Btn_Confirm_Yes", settings.transform, () => settings.GoBackToCharacterSelect(true), -150, -100);
        return settings.gameObject;
    }

    static GameObject QuitConfirmOne()
    {
        SettingsManager settings = Confirmation("Quit_Timeline_Confirm_Canvas_One", "Quit to the start menu?");
        // OtherCharacter runs first, so its why-not text and avatar come before the play-as button
        // in child order.
        QuitWindowProperties offer = OtherCharacter(settings.transform);
        // The offer of the other character: playing as them switches the timeline
        Button playAs = Ui.Button("Btn_Play_As", settings.transform, () => settings.SwitchTimeline(true), 0, -250);
        // The play-as label is a child of its button and starts empty.
        offer.playAsText = Ui.Text("Txt_Play_As", playAs.transform, "");
        Ui.Button("Btn_Confirm_Yes", settings.transform, () => settings.QuitToMainMenu("one"), -150, -100);
        return settings.gameObject;
    }

    static GameObject QuitConfirmTwo()
    {
        SettingsManager settings = Confirmation("Quit_Timeline_Confirm_Canvas_Two", "Quit? Your timeline is reset.");
        Ui.Button("Btn_Confirm_Yes", settings.transform, () => settings.QuitToMainMenu("two"), -150, -100);
        return settings.gameObject;
    }

    static GameObject SwitchConfirm()
    {
        // SwitchConfirm is the only caller that passes an empty question. It gets no question text
        // and shows only the why-not text and avatar from OtherCharacter.
        SettingsManager settings = Confirmation("Switch_Timeline_Confirm_Canvas", "");
        OtherCharacter(settings.transform);
        Ui.Button("Btn_Confirm_Yes", settings.transform, () => settings.SwitchTimeline(true), -150, -100);
        return settings.gameObject;
    }

    /// <summary>A confirmation canvas with its question and its no button; the caller adds the yes button.</summary>
    static SettingsManager Confirmation(string name, string question)
    {
        GameObject canvas = Ui.Canvas(name);
        SettingsManager settings = canvas.AddComponent<SettingsManager>();
        // Every yes (and the quit window's offer) ends in a scene load through it
        settings.levelManager = canvas.AddComponent<LevelManager>();
        // An empty question means no Txt_Confirm_Question object at all, not an empty text.
        if (question != "")
        {
            Ui.Text("Txt_Confirm_Question", canvas.transform, question, 0, 100);
        }
        // No calls CloseOpenWindow on this canvas's own SettingsManager, not on the settings
        // menu's manager.
        Ui.Button("Btn_Confirm_No", canvas.transform, settings.CloseOpenWindow, 150, -100);
        return settings;
    }

    /// <summary>The text and avatar that the quit and switch confirmations fill with the other character.</summary>
    static QuitWindowProperties OtherCharacter(Transform canvas)
    {
        // The component goes on the canvas root, next to that canvas's SettingsManager.
        QuitWindowProperties offer = canvas.gameObject.AddComponent<QuitWindowProperties>();
        offer.whyNotText = Ui.Text("Txt_Why_Not", canvas, "", 0, 200);
        // The why-not text and the avatar both start blank: no words and no sprite.
        offer.characterAvatar = Ui.Image("Img_Character_Avatar", canvas, null, 0, 0);
        return offer;
    }

    /// <summary>
    /// One gallery entry. VRVideoProperties receives its image, the title above it, the file size
    /// below it and the locked icon object.
    /// </summary>
    static GameObject VRGalleryIcon()
    {
        GameObject icon = Ui.Obj("Img_VR_Galler_Placeholder");
        VRVideoProperties properties = icon.AddComponent<VRVideoProperties>();
        properties.videoImage = Ui.Image("Img_VR_Video", icon.transform);
        properties.titleText = Ui.Text("Txt_VR_Title", icon.transform, "", 0, 250);
        properties.fileSizeText = Ui.Text("Txt_VR_File_Size", icon.transform, "", 0, -250);
        properties.lockedIcon = Ui.Image("Img_Locked", icon.transform, "Icon_Locked").gameObject;
        return icon;
    }
}
