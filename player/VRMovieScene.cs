using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Scene_VR_Movie_Display: plays the event's video, and counts down back to the timeline.
/// </summary>
public static class VRMovieScene
{
    public static void Register()
    {
        Host.RegisterScene("Scene_VR_Movie_Display", Build);
    }

    static void Build()
    {
        Transform canvas = Ui.Canvas("Canvas_VR_Movie").transform;

        GameObject movie = Ui.Obj("VR_Movie_Display", canvas);
        movie.AddComponent<VRMovieDisplay>().videoPlayer = movie.AddComponent<VideoPlayer>();

        GameObject loading = Ui.Obj("Loading", canvas);
        Loading script = loading.AddComponent<Loading>();
        script.levelManager = loading.AddComponent<LevelManager>();
        Button continueButton = Ui.Button("Btn_Continue_Timeline", canvas, script.LoadReadyScene, 0, -400);
        Ui.Set(script, "continueButton", continueButton.gameObject);
        loading.AddComponent<LoadingClip>().continueButton = continueButton.gameObject;
    }
}

/// <summary>
/// Stands in for the loading screen's animation clip, whose end shows the continue button that Loading hid.
/// </summary>
public class LoadingClip : MonoBehaviour
{
    public GameObject continueButton;
    public float clipLength = 2f;

    float playedFor;

    void Update()
    {
        playedFor += Time.deltaTime;
        if (playedFor >= clipLength)
        {
            continueButton.SetActive(true);
            enabled = false;
        }
    }
}
