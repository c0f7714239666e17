using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One icon of the VR gallery: the event's title, image and file size, and a lock until its video is watched.
/// </summary>
public class VRVideoProperties : MonoBehaviour
{
    public Text titleText;
    public Image videoImage;
    public Text fileSizeText;
    public GameObject lockedIcon;
    public string videoURL;

    public void SetupVRIcon(string title, int image, string videoURL, string fileSize)
    {
        titleText.text = title;
        videoImage.sprite = TimelineManager.INSTANCE.timelinePhotoImages[image];
        fileSizeText.text = fileSize;
        this.videoURL = videoURL;
    }

    public void IsActive(bool unlocked)
    {
        lockedIcon.SetActive(!unlocked);
    }
}
