/*
 * Runs the start menu from its loading screen through the intro, the avatar pick and the five
 * questions. It checks the screen through ScreenText and the choices through the file they are
 * saved to. Answer turns a string into taps, with a for Btn_Answer_A and any other letter for
 * Btn_Answer_B, so "bbbbb" answers all five questions with B. Time passes only through Wait, so
 * the assertions pin down when each step appears.
 */
using System.IO;
using System.Xml.Serialization;
using Xunit;

public class StartMenuTests : GameTest
{
    // The choices as saved under persistentDataPath/SavedData.
    CharacterChoices Saved()
    {
        using FileStream file = File.OpenRead(Path.Combine(dataPath, "SavedData", "CharacterChoices.binary"));
        // The file is read with XmlSerializer, so it holds XML despite its .binary name, and a
        // missing file makes OpenRead throw.
        return (CharacterChoices)new XmlSerializer(typeof(CharacterChoices)).Deserialize(file);
    }

    static void Answer(string answers)
    {
        foreach (char answer in answers)
        {
            Tap(answer == 'a' ? "Btn_Answer_A" : "Btn_Answer_B");
            Wait(0.2f);
        }
    }

    [Fact]
    public void LoadingThenCautionThenIntro()
    {
        // At 1 s the loading text is up and Continue is not yet offered; by 2 s the loading text
        // is gone.
        Wait(1);
        Assert.Contains("Txt_Loading", ScreenText);
        Assert.DoesNotContain("Btn_Continue", ScreenText);
        Wait(1);
        Assert.DoesNotContain("Txt_Loading", ScreenText);
        Tap("Btn_Continue");
        Wait(0.2f);
        Assert.DoesNotContain("Btn_Continue", ScreenText);
        Assert.Contains("Btn_Close_Intro", ScreenText);
        Assert.DoesNotContain("Btn_Tom", ScreenText);
    }

    [Fact]
    public void IntroClosesAfterItsCountdownAndIsSkippedNextTime()
    {
        Wait(2);
        Tap("Btn_Continue");
        Wait(9);
        // The intro countdown ends between 9 and 10.5 seconds after Continue, and the avatars then
        // take its place.
        Assert.Contains("Btn_Close_Intro", ScreenText);
        Wait(1.5f);
        Assert.DoesNotContain("Btn_Close_Intro", ScreenText);
        Assert.Contains("Btn_Tom", ScreenText);

        // Back returns to the start menu, and on the next Continue the intro is skipped, going
        // straight to the avatars.
        Tap("Btn_Back");
        Wait(2);
        Tap("Btn_Continue");
        Wait(0.2f);
        Assert.DoesNotContain("Btn_Close_Intro", ScreenText);
        Assert.Contains("Btn_Tom", ScreenText);
    }

    [Fact]
    public void PickingMiaShowsHerWithTheFirstQuestion()
    {
        ToAvatars();
        Tap("Btn_Mia");
        // The avatar moves for 0.45 s, then fades into the chosen image for 0.2 s, with taps blocked
        Wait(0.55f);
        // 0.55 s falls inside the 0.65 s sequence, and 1.0 s falls after it.
        Assert.True(Shown("Img_Disable_Screen"));
        Wait(0.45f);
        Assert.False(Shown("Img_Disable_Screen"));
        Assert.Contains("Img_Chosen_Mia", ScreenText);
        Assert.DoesNotContain("Btn_Tom", ScreenText);
        Assert.Contains("Txt_Question \"After school", ScreenText);
        // The gender is saved as soon as the avatar is picked, before any question is answered.
        Assert.Equal(CharacterChoices.Gender.female, Saved().gender);
    }

    [Fact]
    public void FiveAnswersAreSaved()
    {
        ToAvatars();
        Tap("Btn_Tom");
        Wait(1);
        Answer("bbbbb");
        CharacterChoices saved = Saved();
        Assert.Equal(CharacterChoices.Gender.male, saved.gender);
        Assert.Equal(CharacterChoices.Travel.holiday, saved.travel);
        Assert.Equal(CharacterChoices.Personality.ambitious, saved.personality);
        Assert.Equal(CharacterChoices.Occupation.work, saved.occupation);
        // Gender comes from the avatar, and the five answers fill travel, personality, occupation,
        // chances and social. After the last answer the answer buttons are gone.
        Assert.Equal(CharacterChoices.Chances.cautious, saved.chances);
        Assert.Equal(CharacterChoices.Social.friends, saved.social);
        Assert.DoesNotContain("Btn_Answer_A", ScreenText);
    }

    [Fact]
    public void BackStepsThroughTheQuestionsToTheAvatarsAndTheStartMenu()
    {
        ToAvatars();
        Tap("Btn_Tom");
        Wait(1);
        Answer("ab");
        Tap("Btn_Back");
        // After two answers the third question is open, so one Back shows the second question, two
        // more reach the avatars and a fourth leaves for the start menu.
        Assert.Contains("Txt_Question \"Are you adventurous", ScreenText);
        Tap("Btn_Back");
        Tap("Btn_Back");
        Assert.Contains("Btn_Mia", ScreenText);
        Assert.DoesNotContain("Btn_Answer_A", ScreenText);
        Tap("Btn_Back");
        // Before the start menu starts, as its own start-up drops the gender too
        Assert.Equal(CharacterChoices.Gender.unselected, CharacterManager.INSTANCE.characterChoices.gender);
        Wait(0.2f);
        Assert.Equal("Scene_Start_Menu", Scene);
        Assert.Contains("Txt_Loading", ScreenText);
    }

    [Fact]
    public void ExploreButtonFadesInThenOpensTheTimeline()
    {
        ToAvatars();
        Tap("Btn_Mia");
        Wait(1);
        Answer("aaaaa");
        // The button exists but is still fully transparent, and a tap then leaves the app on the
        // start menu. After 1.5 s it is listed without an alpha note, and a tap loads the
        // timeline.
        Assert.Contains("Btn_Explore_Timeline <button> (alpha 0.00)", ScreenText);
        Tap("Btn_Explore_Timeline");
        Wait(0.2f);
        Assert.Equal("Scene_Start_Menu", Scene);
        Wait(1.5f);
        Assert.Contains("Btn_Explore_Timeline <button>\n", ScreenText);
        Tap("Btn_Explore_Timeline");
        Wait(0.2f);
        Assert.Equal("Scene_Timeline", Scene);
    }

    [Fact]
    public void AnswerAGivesEachTopicItsFirstChoice()
    {
        ToAvatars();
        CharacterChoices choices = CharacterManager.INSTANCE.characterChoices;
        // Every topic is preset to its second choice, so the asserts below pass only if answer A
        // overwrites each one.
        choices.travel = CharacterChoices.Travel.holiday;
        choices.personality = CharacterChoices.Personality.ambitious;
        choices.occupation = CharacterChoices.Occupation.work;
        choices.chances = CharacterChoices.Chances.cautious;
        choices.social = CharacterChoices.Social.friends;
        Tap("Btn_Tom");
        Wait(1);
        Answer("aaaaa");
        CharacterChoices saved = Saved();
        Assert.Equal(CharacterChoices.Travel.travelling, saved.travel);
        Assert.Equal(CharacterChoices.Personality.adventurous, saved.personality);
        Assert.Equal(CharacterChoices.Occupation.university, saved.occupation);
        Assert.Equal(CharacterChoices.Chances.risky, saved.chances);
        Assert.Equal(CharacterChoices.Social.party, saved.social);
    }
}
