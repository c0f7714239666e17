/*
 * Creates the tagged AppManager object, loads the photo data once, and fills the TimelineManager's
 * three sprite arrays from it before adding the other managers.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// The persistent AppManager object (tag AppManager) that the first scene holds in the app.
/// </summary>
public static class AppManager
{
    public static void Build()
    {
        GameObject appManager = new GameObject("AppManager");
        appManager.tag = "AppManager";

        LoadPhotoXMLData photoData = LoadPhotoXMLData.Load();
        TimelineManager timelineManager = appManager.AddComponent<TimelineManager>();
        // Sprites follow imageIndexNumber order, not the order of photoProperties.
        timelineManager.timelinePhotoImages = photoData.photoProperties.OrderBy(p => p.imageIndexNumber)
            .Select(p => Ui.Sprite("img_" + p.timelineName)).ToArray();
        timelineManager.userAvatars = new[] { Ui.Sprite("Avatar_Mia"), Ui.Sprite("Avatar_Tom"), Ui.Sprite("Avatar_Friend") };
        // Only entries whose vrEvent is exactly "true" get a button sprite, ordered by
        // vrEventActionButton.
        timelineManager.eventActionButtons = photoData.photoProperties.Where(p => p.vrEvent == "true")
            .OrderBy(p => p.vrEventActionButton).Select(p => Ui.Sprite("Watch " + p.title)).ToArray();

        appManager.AddComponent<CharacterManager>();
        appManager.AddComponent<MiscVariables>();
        appManager.AddComponent<VRGalleryManager>();
    }
}
