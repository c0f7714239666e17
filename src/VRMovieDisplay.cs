using UnityEngine;
using UnityEngine.Video;

/// <summary>
/// The VR movie scene: marks the event's video as watched, unlocks it in the gallery and plays it.
/// </summary>
public class VRMovieDisplay : MonoBehaviour
{
    public VideoPlayer videoPlayer;

    void Start()
    {
        TimelineManager timelineManager = TimelineManager.INSTANCE;

        // Read by SharedData when the timeline opens again, which then runs the event's ripple effect.
        timelineManager.VRVideoComplete = true;
        UnlockVideo(timelineManager.storedChoiceEvent);

        videoPlayer.url = timelineManager.vrVideoTitle;
        videoPlayer.Play();
    }

    void UnlockVideo(string eventTitle)
    {
        VRGalleryUnlocked gallery = VRGalleryManager.INSTANCE.VRGallery;

        switch (eventTitle)
        {
            case "Drug Driving":
                gallery.VR_Video_DrugDriving_Unlocked = true;
                break;
            case "Drink Driving":
                gallery.VR_Video_DrinkDriving_Unlocked = true;
                break;
            case "Pedestrian":
                gallery.VR_Video_Pedestrian_Unlocked = true;
                break;
            case "Passenger Distraction":
                gallery.VR_Video_PassengerDistraction_Unlocked = true;
                break;
            case "Rural Road":
                gallery.VR_Video_RuralRoads_Unlocked = true;
                break;
            case "Speeding":
                gallery.VR_Video_Speeding_Unlocked = true;
                break;
            case "Seat Belt":
                gallery.VR_Video_Seatbelt_Unlocked = true;
                break;
            case "Mobile":
                gallery.VR_Video_Mobile_Unlocked = true;
                break;
            default:
                break;
        }
        VRGalleryManager.INSTANCE.Save();
    }
}
