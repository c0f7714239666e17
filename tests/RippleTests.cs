/*
 * Plays VR events from the timeline and checks what the ripple leaves behind: how many photos the
 * timeline has, which slot was renamed, and that the change survives a second event.
 * AssertTimeline holds SharedData.INSTANCE.timelinePhoto and
 * TimelineManager.INSTANCE.timelinePhotoName to the same name, so the two lists must stay in step.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Back on the timeline after a VR event's video: the ripple effect, the layouts it leaves, and the ripple photos.
/// </summary>
public class RippleTests : GameTest
{
    /// <summary>
    /// Counts the objects named Photo_1 to Photo_15 that exist, so a timeline longer than 15 photos
    /// would still read as 15.
    /// </summary>
    static int PhotoCount => Enumerable.Range(1, 15).Count(k => Find("Photo_" + k) != null);

    /// <summary>
    /// changed is one-based like the Photo_ names, hence the changed - 1 index; no
    /// Img_Disable_Layer object may remain afterwards.
    /// </summary>
    static void AssertTimeline(int photos, int changed, string name)
    {
        Assert.Equal(photos, PhotoCount);
        Assert.Equal(name, SharedData.INSTANCE.timelinePhoto[changed - 1].timelineName);
        Assert.Equal(name, TimelineManager.INSTANCE.timelinePhotoName[changed - 1]);
        Assert.Null(Find("Img_Disable_Layer"));
    }

    [Theory]
    [InlineData("Btn_Tom", 3, 15, 4, "photo004_B_Male_GapYear", 5, 15, 6, "photo006_C_Male")]
    [InlineData("Btn_Mia", 3, 15, 6, "photo006_BC_Female_Tomless", 10, 14, 11, "photo011_D_Female")]
    [InlineData("Btn_Mia", 7, 8, 8, "photo008_D_Female", 3, 8, 4, "photo004_B_Female_GapYear")]
    [InlineData("Btn_Tom", 10, 14, 14, "photo014_D_Male", 3, 14, 4, "photo004_B_Male_GapYear")]
    public void RippleChangesTheTimelineAndKeepsIt(string avatar, int slot, int photos, int changed, string name, int next, int nextPhotos,
        int nextChanged, string nextName)
    {
        ToTimeline(avatar);
        PlayEvent("Photo_" + slot);
        AssertTimeline(photos, changed, name);

        // The next visit, after another event, is built as the ripple left it
        PlayEvent("Photo_" + next);
        // For the first row, Tom plays Photo_3 and slot 4 becomes photo004_B_Male_GapYear on 15
        // photos. After Photo_5, slot 4 must still hold that name while slot 6 becomes
        // photo006_C_Male.
        AssertTimeline(nextPhotos, changed, name);
        AssertTimeline(nextPhotos, nextChanged, nextName);
        PhotoProperties played = SharedData.INSTANCE.timelinePhoto[slot - 1];
        Assert.True(played.isButterflyEffectEvent);
        Assert.EndsWith(" Ripple Effect", played.snapchatText.text);
    }

    [Fact]
    public void PlayedDistractionKeepsTheWiderTimelineNextVisit()
    {
        ToTimeline();
        PlayEvent("Photo_5");
        PlayEvent("Photo_7", 0.1f);
        Assert.Equal(10967, SharedData.INSTANCE.scrollerLength.sizeDelta.x);
    }

    [Fact]
    public void RoadSafetyDeclinedOnTheShorterTimeline()
    {
        ToTimeline();
        PlayEvent("Photo_10");
        PlayEvent("Photo_3");
        TimelineManager.INSTANCE.ProcessChoice("Speeding", false);
        Assert.Equal("photo007_ABC_Male_Continue", SharedData.INSTANCE.timelinePhoto[6].timelineName);
    }

    [Fact]
    public void RipplePhotoShowsItsChatThenChanges()
    {
        ToTimeline();
        PlayEvent("Photo_3");

        Tap("Photo_3");
        Wait(0.5f);
        PhotoProperties enlarged = Find("Img_Enlarged_Photo").GetComponent<PhotoProperties>();
        Assert.NotNull(Find("Img_Chat_Log_0"));
        Assert.NotNull(Find("Img_Butterfly_Icon"));
        // The enlarged photo first shows the played event's chat and butterfly icon, with the
        // updated image still hidden.
        Assert.False(Host.IsVisible(enlarged.updatedPhotoImage.gameObject));

        // The back button waits for the photo change to end
        Tap("Btn_Chat_Back");
        Assert.NotNull(Find("Window_Question"));
        // By 5 seconds after the first tap the updated sprite is shown, and only then does
        // Btn_Chat_Back close Window_Question.
        Wait(4.5f);
        Assert.Equal("img_photo003_B_Male_GapYear", enlarged.updatedPhotoImage.sprite.name);
        Assert.True(Host.IsVisible(enlarged.updatedPhotoImage.gameObject));

        Tap("Btn_Chat_Back");
        Assert.Null(Find("Window_Question"));
    }
}
