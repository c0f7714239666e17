/*
 * Drives the timeline scene through the shared GameTest helpers. The tests check the photos built
 * for a chosen character, how a tapped photo scales and moves, and the question window of a VR
 * event. Each test reaches the timeline through ToTimeline, taps objects by name, and advances
 * game time with Wait so fades and animations finish before any assertion. Photo_3 on the Btn_Tom
 * path is the drink driving event that most tests open, and the answers are read back from fields
 * on TimelineManager.INSTANCE.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The timeline scene: the photos built for the character, enlarging photos, and a VR event's question window.
/// </summary>
public class TimelineTests : GameTest
{
    /// <summary>
    /// Throws if the named object is missing or has no Text component, so every text check also
    /// proves the object exists.
    /// </summary>
    static string TextOf(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>Opens Tom's drink driving event (Photo_3) and lets its question fade in.</summary>
    static void OpenDrinkDriving()
    {
        ToTimeline("Btn_Tom", "aaaaa");
        Tap("Photo_3");
        // Two seconds of game time lets the question window fade in before its text or buttons are
        // read.
        Wait(2);
    }

    [Fact]
    public void TimelineIsBuiltForTheCharacter()
    {
        ToTimeline("Btn_Mia", "bbbaa");

        // Photo_15 present and Photo_16 absent pins this character's timeline at exactly fifteen
        // photos.
        Assert.NotNull(Find("Photo_15"));
        Assert.Null(Find("Photo_16"));
        Assert.Equal("Mia98", TextOf("Txt_Profile_Username"));
        Assert.Equal("Avatar_Mia", Find("Img_Profile_Avatar").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // The array is zero-based, so index 3 holds photo004 and index 14 holds the fifteenth
        // photo.
        PhotoProperties[] photos = SharedData.INSTANCE.timelinePhoto;
        Assert.Equal("photo004_A_Female_HolidayAmbitious", photos[3].timelineName);
        Assert.Equal("photo008_AB_Female_Work", photos[7].timelineName);
        Assert.Equal("Passenger Distraction VR Event", photos[4].snapchatText.text);
        Assert.Equal("Mia98", photos[14].profileUsername.text);
    }

    [Fact]
    public void PhotoEnlargesShrinksAndRecentresFromTheEdge()
    {
        ToTimeline();
        Transform photo = Find("Photo_2").transform;
        Vector3 start = photo.position;

        Tap("Photo_2");
        Wait(0.5f);
        // The third argument is a count of decimal places, so the scale must round to 1 at two
        // places.
        Assert.Equal(1f, photo.localScale.x, 2);
        // Screen.width / 15 is integer division: on a 1920 pixel screen the enlarged photo sits
        // 128 pixels left of where it started.
        Assert.Equal(start.x - Screen.width / 15, photo.position.x, 1);
        Tap("Photo_2");
        Wait(0.5f);
        // A second tap shrinks the photo back to 0.7 and returns it to its original x.
        Assert.Equal(0.7f, photo.localScale.x, 2);
        Assert.Equal(start.x, photo.position.x, 1);

        // Photo_1 dragged past the left edge comes back in on the left
        TimelineScene.Drag(-300);
        Wait(0.1f);
        Tap("Photo_1");
        Wait(0.5f);
        Assert.Equal(1f, Find("Photo_1").transform.localScale.x, 2);
        // On a 1920 pixel screen this expects x = 960 - 480 = 480.
        Assert.Equal(Screen.width / 2 - 480, Find("Photo_1").transform.position.x, 1);
    }

    [Fact]
    public void VREventPhotoOpensItsQuestion()
    {
        OpenDrinkDriving();

        Assert.Equal("Drink Driving", TextOf("Txt_Event_Title"));
        Assert.Equal("You had two pints and your car is outside. Do you drive home?", TextOf("Txt_Question"));
        Assert.Equal("78 MB", TextOf("Txt_File_Size"));
        Assert.NotNull(Find("Btn_Yes"));
        Assert.NotNull(Find("Btn_No"));
    }

    [Fact]
    public void AnsweringNoShowsTheCorrectAnswerWhoseActionStoresAYes()
    {
        OpenDrinkDriving();
        Tap("Btn_No");

        Assert.Equal("Good call. You left the car and took a taxi home.", TextOf("Txt_Correct_Answer"));
        Assert.Equal("Watch Drink Driving", Find("Btn_Correct_Action").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // No is the answer treated as correct here, so storedSelectedYes stays false until the
        // action button is pressed.
        Assert.False(TimelineManager.INSTANCE.storedSelectedYes);

        Tap("Btn_Correct_Action");
        Assert.Null(Find("Window_Correct_Answer"));
        // The action switches the flow onto the Yes path: it records the event and shows the video
        // question.
        Assert.Equal("Drink Driving", TimelineManager.INSTANCE.storedChoiceEvent);
        Assert.True(TimelineManager.INSTANCE.storedSelectedYes);
        Assert.Equal("You drove home after drinking. Watch what happened.", TextOf("Txt_Question"));
        Assert.NotNull(Find("Btn_Download"));
    }

    [Fact]
    public void AnsweringYesOffersTheVideo()
    {
        OpenDrinkDriving();
        Tap("Btn_Yes");

        Assert.True(TimelineManager.INSTANCE.storedSelectedYes);
        Assert.Equal("You drove home after drinking. Watch what happened.", TextOf("Txt_Question"));
        Assert.Null(Find("Btn_Yes"));
        Assert.NotNull(Find("Btn_Download"));
        Assert.NotNull(Find("Btn_Stream"));
        Assert.Equal("drink_driving", TimelineManager.INSTANCE.vrVideoTitle);
    }

    [Fact]
    public void TappingTheEnlargedPhotoShowsTheEventDetails()
    {
        OpenDrinkDriving();
        Tap("Img_Enlarged_Photo");

        Assert.Null(Find("Img_Enlarged_Photo"));
        Assert.Equal("You had two pints and your car is outside. Do you drive home?", TextOf("Txt_Question"));
        Assert.Equal("78 MB", TextOf("Txt_File_Size"));
        Assert.NotNull(Find("Btn_Yes"));

        // The next event's window shows its photo again
        Tap("Btn_Back_Question");
        Tap("Photo_5");
        Wait(2);
        Assert.NotNull(Find("Img_Enlarged_Photo"));
        Assert.Equal("Pedestrian", TextOf("Txt_Event_Title"));
    }

    [Fact]
    public void OverlayClosesItself()
    {
        ToTimeline();
        Assert.NotNull(Find("Img_Overlay"));

        // Three seconds of game time is enough for the overlay to remove itself.
        Wait(3);
        Assert.Null(Find("Img_Overlay"));
    }
}
