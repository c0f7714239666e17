using System.Linq;
using Xunit;

public class AppDataTests : GameTest
{
    [Fact]
    public void EveryBaseTimelineNameHasPhotoData()
    {
        var names = LoadPhotoXMLData.Load().photoProperties.Select(p => p.timelineName).ToHashSet();
        CharacterChoices choices = CharacterManager.INSTANCE.characterChoices;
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

            Assert.Equal(15, TimelineManager.INSTANCE.timelinePhotoName.Length);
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
    [InlineData("Btn_Mia", "Drug Driving", 3, "photo004_B_Female_GapYear")]
    [InlineData("Btn_Tom", "Drink Driving", 3, "photo004_B_Male_GapYear")]
    [InlineData("Btn_Tom", "Pedestrian", 5, "photo006_C_Male")]
    [InlineData("Btn_Mia", "Passenger Distraction", 5, "photo006_C_Female")]
    [InlineData("Btn_Mia", "Rural Road", 7, "photo008_D_Female")]
    [InlineData("Btn_Tom", "Speeding", 7, "photo008_D_Male")]
    [InlineData("Btn_Tom", "Seat Belt", 10, "photo011_D_Male")]
    [InlineData("Btn_Mia", "Mobile", 10, "photo011_D_Female")]
    public void EachEventQueuesThePhotoSharedDataChanges(string avatar, string title, int index, string changeTo)
    {
        ToTimeline(avatar);
        TimelineManager.INSTANCE.ProcessChoice(title, true);

        PhotoProperties photo = SharedData.INSTANCE.timelinePhoto[index];
        Assert.Equal(changeTo, photo.photoPropertiesToChangeTo);
        Assert.Contains(photo, TimelineManager.INSTANCE.photosRequiredToChange);
    }
}
