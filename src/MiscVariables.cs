using UnityEngine;

/// <summary>
/// State shared across scenes: whether the intro was seen, and the photo enlarged on the timeline.
/// </summary>
public class MiscVariables : MonoBehaviour
{
    public static MiscVariables INSTANCE;

    public bool secondTimeOnStartMenu;
    public PhotoProperties currentlySelectedPhoto;

    void Awake()
    {
        INSTANCE = this;
    }
}
