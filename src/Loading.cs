using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Loads the timeline in the background while a countdown runs.
/// </summary>
public class Loading : MonoBehaviour {

    [SerializeField]
    private GameObject continueButton;
    public LevelManager levelManager;
    public float timeToCountDown = 7.0F;

    private AsyncOperation async;

    void Start()
    {
        StartLoadingScene();
        continueButton.SetActive(false);
    }

    void Update()
    {
        CountDownTime();
    }

    void CountDownTime()
    {
        timeToCountDown -= Time.deltaTime;
        Debug.Log(timeToCountDown);
        if (timeToCountDown <= 0.0F)
        {
            // When the countdown ends it loads the scene through levelManager, whatever the
            // background load is doing.
            levelManager.StartLoadingScene("Scene_Timeline");


            // Set very high so the countdown does not fire again on later frames.
            timeToCountDown = 1000;
        }
    }

    // The coroutine runs on its own at the same time as Update() and loads the timeline scene.
    void StartLoadingScene()
    {
        StartCoroutine(LoadNewScene());
    }

    IEnumerator LoadNewScene()
    {
        // Start an asynchronous operation to load the timeline scene.
        async = SceneManager.LoadSceneAsync("Scene_Timeline");

        // While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            yield return null;
        }

    }

    public void LoadReadyScene()
    {
        async.allowSceneActivation = true;
    }
}
