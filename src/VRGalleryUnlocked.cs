/// <summary>
/// Which VR videos the player has watched, saved by VRGalleryManager.
/// </summary>
[System.Serializable]
public class VRGalleryUnlocked
{
    public bool VR_Video_DrugDriving_Unlocked;
    public bool VR_Video_DrinkDriving_Unlocked;
    public bool VR_Video_Pedestrian_Unlocked;
    public bool VR_Video_PassengerDistraction_Unlocked;
    public bool VR_Video_RuralRoads_Unlocked;
    public bool VR_Video_Speeding_Unlocked;
    public bool VR_Video_Seatbelt_Unlocked;
    public bool VR_Video_Mobile_Unlocked;
}
