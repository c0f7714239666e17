/*
 * Holds one photo record as plain public fields, each read by XmlSerializer from an XML attribute
 * of the same name.
 */
using System.Xml.Serialization;

/// <summary>
/// One photo of the photo data; vrEvent is "true" or "false".
/// </summary>
[System.Serializable]
public class Photo
{
    [XmlAttribute] public string timelineName;
    [XmlAttribute] public string title;
    [XmlAttribute] public string photoText;
    [XmlAttribute] public string likesNumber;
    [XmlAttribute] public string username;
    /// <summary>
    /// XmlSerializer throws InvalidOperationException if an int or float attribute holds text it
    /// cannot parse; an absent attribute leaves the field at zero.
    /// </summary>
    [XmlAttribute] public int avatarIndex;
    [XmlAttribute] public int imageIndexNumber;
    [XmlAttribute] public float xPos;
    [XmlAttribute] public string vrEvent;
    [XmlAttribute] public string vrEventQuestion;
    [XmlAttribute] public string vrEventRightAnswer;
    [XmlAttribute] public string vrEventWrongAnswer;
    [XmlAttribute] public int vrEventActionButton;
    [XmlAttribute] public string videoURL;
    [XmlAttribute] public string vrFileSize;
    [XmlAttribute] public string vrGalleryImage;
    [XmlAttribute] public int butterflyChatIndex;
}
