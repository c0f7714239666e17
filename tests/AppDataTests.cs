/*
 * Checks the app's data against itself. Every timeline photo name that the character choices can
 * produce must exist in the photo XML, saved choices must come back through Save and Load, and
 * accepting an event must queue a photo change with its target. The tests work on the shared
 * singletons CharacterManager.INSTANCE, TimelineManager.INSTANCE and SharedData.INSTANCE directly,
 * next to the GameTest helpers.
 */
using System.Linq;
using Xunit;

public class AppDataTests : GameTest
{
    [Fact]
    public void EveryBaseTimelineNameHasPhotoData()
    {
        var names = LoadPhotoXMLData.Load().photoProperties.Select(p => p.timelineName).ToHashSet();
        CharacterChoices choices = CharacterManager.INSTANCE.characterChoices;
        // Walks every male and female combination of travel, personality and occupation,
        // rebuilding the names for each one; chances and social are not varied.
        foreach (CharacterChoices.Gender gender in new[] { CharacterChoices.Gender.male, CharacterChoices.Gender.female })
        foreach (CharacterChoices.Travel travel in System.Enum.GetValues(typeof(CharacterChoices.Travel)))
        foreach (CharacterChoices.Personality personality in System.Enum.GetValues(typeof(CharacterChoices.Personality)))
        foreach (CharacterChoices.Occupation occupation in System.Enum.GetValues(typeof(CharacterChoices.Occupation)))
        {
            choices.gender = gender;
            choices.travel = travel;
            choices.personality = personality;
            choices.occupation = occupation;
            TimelineManager.INSTANCE.SetTimelineNames();

            Assert.All(TimelineManager.INSTANCE.timelinePhotoName, name => Assert.Contains(name, names));
        }
    }

    [Fact]
    public void SavedChoicesLoadAgain()
    {
        CharacterManager manager = CharacterManager.INSTANCE;
        manager.characterChoices.gender = CharacterChoices.Gender.female;
        manager.characterChoices.travel = CharacterChoices.Travel.holiday;
        manager.characterChoices.social = CharacterChoices.Social.friends;
        manager.Save();

        manager.characterChoices.ResetAllCharacterData();
        manager.Load();

        Assert.Equal(CharacterChoices.Gender.female, manager.characterChoices.gender);
        Assert.Equal(CharacterChoices.Travel.holiday, manager.characterChoices.travel);
        Assert.Equal(CharacterChoices.Social.friends, manager.characterChoices.social);
    }

    [Theory]
    [InlineData("Btn_Mia", "Passenger Distraction", 5, "photo006_C_Female")]
    [InlineData("Btn_Tom", "Speeding", 7, "photo008_D_Male")]
    public void EachEventQueuesThePhotoSharedDataChanges(string avatar, string title, int index, string changeTo)
    {
        ToTimeline(avatar);
        TimelineManager.INSTANCE.ProcessChoice(title, true);

        // The index is zero-based, so 5 is the sixth slot. Mia's accepted Passenger Distraction
        // must set that photo's photoPropertiesToChangeTo to photo006_C_Female and add the same
        // object to photosRequiredToChange.
        PhotoProperties photo = SharedData.INSTANCE.timelinePhoto[index];
        Assert.Equal(changeTo, photo.photoPropertiesToChangeTo);
        Assert.Contains(photo, TimelineManager.INSTANCE.photosRequiredToChange);
    }
}
