/// <summary>
/// The character the player built: the gender pick and the answers to the five questions.
/// </summary>
[System.Serializable]
public class CharacterChoices
{
    public enum Gender { unselected, male, female }
    public enum Travel { travelling, holiday }
    public enum Occupation { university, work }
    public enum Personality { adventurous, ambitious }
    public enum Chances { risky, cautious }
    public enum Social { party, friends }

    public Gender gender;
    public Travel travel;
    public Occupation occupation;
    public Personality personality;
    public Chances chances;
    public Social social;

    public void ResetAllCharacterData()
    {
        gender = Gender.unselected;
        travel = Travel.travelling;
        occupation = Occupation.university;
        personality = Personality.adventurous;
        chances = Chances.risky;
        social = Social.party;
    }
}
