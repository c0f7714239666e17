/*
 * Parses the PhotoData text asset from Resources into a list of Photo records with XmlSerializer.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads the photo data from Resources/PhotoData.xml.
/// </summary>
[XmlRoot("PhotoCollection")]
public class LoadPhotoXMLData
{
    /// <summary>
    /// Matches XML in which PhotoCollection holds Photos, and Photos holds one Photo element per
    /// record.
    /// </summary>
    [XmlArray("Photos")]
    [XmlArrayItem("Photo")]
    public List<Photo> photoProperties = new List<Photo>();

    public static LoadPhotoXMLData Load()
    {
        TextAsset photoData = Resources.Load("PhotoData") as TextAsset;
        XmlSerializer serializer = new XmlSerializer(typeof(LoadPhotoXMLData));
        // If the asset is missing or is not a TextAsset, photoData is null and this line throws
        // NullReferenceException.
        StringReader reader = new StringReader(photoData.text);
        LoadPhotoXMLData data = serializer.Deserialize(reader) as LoadPhotoXMLData;
        reader.Close();
        return data;
    }
}
