/*
 * Drives the settings menu from the avatar screen and from the timeline, following each
 * confirmation to the scene it loads. The next scene's own start-up resets the same state, so
 * several tests assert the reset straight after the confirming tap and only then Wait; this shows
 * the menu did the reset itself. SavedChoices reads the saved choices file as text, and the file
 * holds XML tags despite its .binary name.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The settings menu, its confirmations and the VR gallery.
/// </summary>
public class SettingsTests : GameTest
{
    static TimelineManager Timeline => TimelineManager.INSTANCE;

    /// <summary>
    /// True only once all four events are active again, which is what a reset must restore after an
    /// event was played.
    /// </summary>
    static bool AllEventsActive => Timeline.checkConsumablesEventActive && Timeline.checkDistractionEventActive
        && Timeline.checkRoadSaftyEventActive && Timeline.checkMoreSaftyEventActive;

    static string SavedChoices => File.ReadAllText(Application.persistentDataPath + "/SavedData/CharacterChoices.binary");

    /// <summary>
    /// On a start menu visited before: picks a character, then taps a button of the settings menu. The pick must be
    /// dropped before the reloaded start menu starts, as its own start-up drops it too.
    /// </summary>
    static void PickThenTapInSettings(string avatar, string button)
    {
        // Three seconds get past the loading screen before Continue, and no intro is expected on
        // this second visit to the start menu.
        Wait(3);
        Tap("Btn_Continue");
        Wait(1);
        Tap(avatar);
        Wait(1);
        Assert.NotEqual(CharacterChoices.Gender.unselected, CharacterManager.INSTANCE.characterChoices.gender);
        Tap("Btn_Settings");
        Tap(button);
        // Checked both in memory and in the file on disk, so the drop has been saved and not only
        // applied.
        Assert.Equal(CharacterChoices.Gender.unselected, CharacterManager.INSTANCE.characterChoices.gender);
        Assert.Contains("<gender>unselected</gender>", SavedChoices);
        Wait(1);
    }

    [Fact]
    public void SettingsOpensWithCreditsAndBackAndCloses()
    {
        ToAvatars();
        Tap("Btn_Settings");
        // On the avatar screen the default settings window opens, not the timeline one.
        Assert.True(Shown("Window_Default_Settings"));
        Assert.False(Shown("Window_Timeline_Settings"));
        Tap("Btn_Credits");
        Assert.True(Shown("Txt_Credits"));
        Tap("Btn_Settings_Back");
        Assert.False(Shown("Txt_Credits"));
        Tap("Btn_Settings_Back");
        Assert.False(Shown("SettingsCanvas"));
        // Tapping Btn_Settings while the menu is open closes it again.
        Tap("Btn_Settings");
        Tap("Btn_Settings");
        Assert.False(Shown("SettingsCanvas"));
    }

    [Fact]
    public void VRGalleryShowsEightIconsLockedFromTheSavedGallery()
    {
        VRGalleryManager.INSTANCE.VRGallery.VR_Video_Pedestrian_Unlocked = true;
        VRGalleryManager.INSTANCE.Save();
        // A fresh VRGalleryUnlocked replaces the in-memory gallery, so the one unlocked icon can
        // only come from the saved file.
        VRGalleryManager.INSTANCE.VRGallery = new VRGalleryUnlocked();
        ToAvatars();
        Tap("Btn_Settings");
        Tap("Btn_VR_Gallery");

        Transform scroller = GameObject.FindGameObjectWithTag("VRGalleryScroller").transform;
        Assert.Equal(8, scroller.childCount);
        VRVideoProperties pedestrian = scroller.GetChild(2).GetComponent<VRVideoProperties>();
        Assert.Equal("Pedestrian", pedestrian.titleText.text);
        Assert.Equal("img_photo005_AB_Male", pedestrian.videoImage.sprite.name);
        Assert.Equal("74 MB", pedestrian.fileSizeText.text);
        bool[] locked = Enumerable.Range(0, 8).Select(i => scroller.GetChild(i).GetComponent<VRVideoProperties>().lockedIcon.activeSelf).ToArray();
        // Only the third icon, Pedestrian at index 2, is unlocked.
        Assert.Equal(new[] { true, true, false, true, true, true, true, true }, locked);
        Tap("Btn_Settings_Back");
        Assert.False(Shown("Window_VR_Gallery"));
    }

    [Fact]
    public void ResetTimelineForgetsThePlayedEventsAndRebuildsIt()
    {
        ToTimeline();
        // The array is cloned because playing the event may rewrite the same array in place, and a
        // plain reference would then compare the array with itself.
        string[] baseNames = (string[])Timeline.timelinePhotoName.Clone();
        PlayEvent("Photo_3");
        Tap("Btn_Settings");
        Assert.True(Shown("Window_Timeline_Settings"));
        Assert.False(Shown("Window_Default_Settings"));
        Tap("Btn_Reset");
        Tap("Btn_Confirm_Yes");
        Wait(2);

        Assert.Equal("Scene_Timeline", Scene);
        Assert.True(AllEventsActive);
        Assert.Equal(baseNames, Timeline.timelinePhotoName);
        // The third photo's text is back to its event title, not the text ending in Ripple Effect
        // that RippleTests expects after a played event.
        Assert.Equal("Drink Driving VR Event", SharedData.INSTANCE.timelinePhoto[2].snapchatText.text);
    }

    [Fact]
    public void TimelineResetButtonOpensTheResetConfirmation()
    {
        ToTimeline();
        PlayEvent("Photo_3");
        Tap("Btn_Reset_Timeline");
        Assert.True(Shown("Reset_Timeline_Confirm_Canvas"));
        Tap("Btn_Confirm_No");
        Assert.False(Shown("Reset_Timeline_Confirm_Canvas"));
    }

    [Fact]
    public void BackToCharacterSelectResetsTheTimeline()
    {
        ToTimeline();
        PlayEvent("Photo_3");
        Tap("Btn_Settings");
        Tap("Btn_Character_Select");
        Tap("Btn_Confirm_Yes");
        // Before the character select starts, as its own start-up resets the events too
        Assert.True(AllEventsActive);
        Wait(1);
        Assert.Equal("Scene_Character_Select", Scene);

        // There the menu's character select drops a new pick
        PickThenTapInSettings("Btn_Mia", "Btn_Character_Select");
        // The second pick is dropped from the menu on the character select itself, and the app
        // stays on that scene.
        Assert.Equal("Scene_Character_Select", Scene);
    }

    [Fact]
    public void QuitOffersTheOtherCharacterThenQuitsAndTheStartMenuResetsTheGame()
    {
        ToTimeline("Btn_Tom");
        PlayEvent("Photo_3");
        Tap("Btn_Settings");
        Tap("Btn_Quit");
        // Quitting as Tom offers Mia, with her name and avatar, on the first confirmation.
        Assert.Equal("Play as Mia", Host.Find("Txt_Play_As").GetComponent<Text>().text);
        Assert.Equal("Avatar_Mia", Host.Find("Img_Character_Avatar").GetComponent<Image>().sprite.name);
        Tap("Btn_Confirm_Yes");
        Assert.False(Shown("Quit_Timeline_Confirm_Canvas_One"));
        // The first Yes only closes the first confirmation; a second Yes is needed to quit.
        Tap("Btn_Confirm_Yes");
        // Before the start menu starts, as its own start-up resets these too
        Assert.True(Timeline.firstTimeOpeningTimeline);
        Assert.True(AllEventsActive);
        Wait(1);
        Assert.Equal("Scene_Start_Menu", Scene);

        // The start menu's own quit drops a new pick
        PickThenTapInSettings("Btn_Tom", "Btn_Quit");
        Assert.Equal("Scene_Start_Menu", Scene);
    }

    [Fact]
    public void SwitchCharacterOpensTheOtherTimeline()
    {
        ToTimeline("Btn_Tom");
        Tap("Btn_Settings");
        Tap("Btn_Switch_Character");
        Assert.Equal("Explore Mia's timeline to view more VR events?", Host.Find("Txt_Why_Not").GetComponent<Text>().text);
        Tap("Btn_Confirm_Yes");
        Wait(2);

        Assert.Equal("Scene_Timeline", Scene);
        Assert.Equal("Mia98", SharedData.INSTANCE.profileUsername.text);
        Assert.Equal("photo003_A_Female", SharedData.INSTANCE.timelinePhoto[2].timelineName);
        // The switch is saved as well: the file now holds female, and the timeline is rebuilt with
        // Mia's username and photos.
        Assert.Contains("<gender>female</gender>", SavedChoices);
    }
}
