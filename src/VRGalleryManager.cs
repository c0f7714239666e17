/*
 * Keeps which VR videos are unlocked and builds gallery icons from that state. Awake stores the
 * instance and runs Init, which loads the saved unlock flags from an XML file in the persistent
 * data folder. It then copies those flags into a fixed eight-slot array and fills the matching x
 * positions. GenerateVRGallery reloads the flags and fills an empty tagged scroller with one
 * placeholder prefab per VR photo. Each icon takes its position and unlocked state from the slot
 * matching its order among VR photos. Save writes the flags back as XML.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class VRGalleryManager : MonoBehaviour
{
    public static VRGalleryManager INSTANCE;

    public string xmlDataPath;

    /// <summary>
    /// Replaced as a whole by Load only when a readable save file exists; otherwise it keeps its
    /// default-constructed values.
    /// </summary>
    public VRGalleryUnlocked VRGallery = new VRGalleryUnlocked();

    /// <summary>
    /// Paired by index with vrVideoUnlocked: slot i gives the x position and unlocked state of the
    /// i-th VR photo.
    /// </summary>
    public float[] xPos = new float[8];
    public bool[] vrVideoUnlocked = new bool[8];

    private void Awake()
    {
        // Assigned here, so INSTANCE stays null until an instance wakes and afterwards points to
        // the last one that woke.
        INSTANCE = this;
        Init();
    }

    private void Init()
    {
        Load();
        SetupGallery();
        SetupVariables();
    }

    private void SetupVariables()
    {
        // Slots sit 800 units apart from 495, so the third VR photo (index 2) goes at 495 + 2 ×
        // 800 = 2095.
        xPos[0] = 495f;
        xPos[1] = 1295f;
        xPos[2] = 2095f;
        xPos[3] = 2895f;
        xPos[4] = 3695f;
        xPos[5] = 4495f;
        xPos[6] = 5295f;
        xPos[7] = 6095f;
    }

    public void Save()
    {
        // Creating the folder first lets File.Create succeed on the first save.
        if(!Directory.Exists(Application.persistentDataPath + "/SavedData"))
        {
            Directory.CreateDirectory(Application.persistentDataPath + "/SavedData");
        }

        XmlSerializer serializer = new XmlSerializer(typeof(VRGalleryUnlocked));
        // File.Create truncates any earlier file, so each save writes the full current state.
        FileStream file = File.Create(Application.persistentDataPath + "/SavedData/VRGallery.binary");
        serializer.Serialize(file, VRGallery);
        file.Close();
    }

    public void Load()
    {
        XmlSerializer serializer = new XmlSerializer(typeof(VRGalleryUnlocked));
        // Without a save file, VRGallery keeps whatever it already holds.
        if(File.Exists(Application.persistentDataPath + "/SavedData/VRGallery.binary"))
        {
            FileStream file = File.Open(Application.persistentDataPath + "/SavedData/VRGallery.binary", FileMode.Open);
            try
            {
                VRGallery = (VRGalleryUnlocked)serializer.Deserialize(file);
            }
            catch (System.InvalidOperationException)
            {
                //Unreadable saved data keeps the current gallery state
            }
            file.Close();
        }
    }

    public void SetupGallery()
    {
        // Must run after Load, because it copies the loaded flags; the order here fixes which
        // video each slot index stands for.
        vrVideoUnlocked[0] = VRGallery.VR_Video_DrugDriving_Unlocked;
        vrVideoUnlocked[1] = VRGallery.VR_Video_DrinkDriving_Unlocked;
        vrVideoUnlocked[2] = VRGallery.VR_Video_Pedestrian_Unlocked;
        vrVideoUnlocked[3] = VRGallery.VR_Video_PassengerDistraction_Unlocked;
        vrVideoUnlocked[4] = VRGallery.VR_Video_RuralRoads_Unlocked;
        vrVideoUnlocked[5] = VRGallery.VR_Video_Speeding_Unlocked;
        vrVideoUnlocked[6] = VRGallery.VR_Video_Seatbelt_Unlocked;
        vrVideoUnlocked[7] = VRGallery.VR_Video_Mobile_Unlocked;
    }

    public void GenerateVRGallery()
    {
        GameObject scroller;
        int x = 0;
        // Reloading here picks up unlocks saved since Awake.
        Load();
        SetupGallery();

        if(GameObject.FindGameObjectWithTag("VRGalleryScroller"))
        {
            scroller = GameObject.FindGameObjectWithTag("VRGalleryScroller");
            LoadPhotoXMLData myPhotoData = LoadPhotoXMLData.Load();

            // The gallery is built only when the scroller is empty, so repeated calls add no
            // duplicate icons.
            if(scroller.transform.childCount == 0)
            {
                foreach(Photo photo in myPhotoData.photoProperties)
                {
                    // x counts only photos whose vrEvent is exactly "true", so it follows VR photo
                    // order rather than the overall photo index.
                    if(photo.vrEvent == "true")
                    {
                        GameObject vrGalleryClone = Instantiate(Resources.Load("Prefabs/UI/Settings/Img_VR_Galler_Placeholder"), Vector3.zero, Quaternion.identity) as GameObject;
                        VRVideoProperties vrScript = vrGalleryClone.GetComponent<VRVideoProperties>();
                        
                        vrGalleryClone.transform.SetParent(scroller.transform);
                        vrGalleryClone.transform.localScale = new Vector3(1, 1, 1);
                        vrGalleryClone.transform.localPosition = new Vector3(xPos[x], 0, 0);

                        vrScript.SetupVRIcon(photo.title, int.Parse(photo.vrGalleryImage), photo.videoURL, photo.vrFileSize);
                        vrScript.IsActive(vrVideoUnlocked[x]);

                        x++;
                    }
                }
            }
        }
    }
}
