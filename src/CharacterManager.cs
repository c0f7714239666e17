/*
 * Keeps one shared CharacterChoices object, reached through a static INSTANCE set when the
 * component wakes. Save writes it to an XML file under the persistent data path, and Load reads it
 * back from there.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Holds the character choices and keeps them in the saved data folder.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    /// <summary>
    /// Null until Awake runs; if several managers wake, the last one wins.
    /// </summary>
    public static CharacterManager INSTANCE;

    public CharacterChoices characterChoices = new CharacterChoices();

    void Awake()
    {
        INSTANCE = this;
    }

    public void Save()
    {
        if (!Directory.Exists(Application.persistentDataPath + "/SavedData"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/SavedData");
        }

        XmlSerializer serializer = new XmlSerializer(typeof(CharacterChoices));
        // File.Create overwrites any earlier save. The .binary file holds XML text written by
        // XmlSerializer.
        FileStream file = File.Create(Application.persistentDataPath + "/SavedData/CharacterChoices.binary");
        serializer.Serialize(file, characterChoices);
        file.Close();
    }

    public void Load()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(CharacterChoices));
        if (File.Exists(Application.persistentDataPath + "/SavedData/CharacterChoices.binary"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/SavedData/CharacterChoices.binary", FileMode.Open);
            try
            {
                // XmlSerializer wraps malformed XML in InvalidOperationException, and catching it
                // leaves characterChoices as it was. A missing file also changes nothing.
                characterChoices = (CharacterChoices)serializer.Deserialize(file);
            }
            catch (System.InvalidOperationException)
            {
                //Unreadable saved data keeps the current choices
            }
            file.Close();
        }
    }
}
