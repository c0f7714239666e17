using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the app as the example player does, with its saved data in a folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "timeline-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Application.persistentDataPath = dataPath;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Program.Boot();
    }

    public void Dispose()
    {
        Host.Reset();
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static string ScreenText => Program.Screen();

    protected static void Wait(float seconds) => Host.RunSeconds(seconds);

    protected static GameObject Find(string name) => Host.Find(name);

    protected static bool Shown(string name) => Find(name) != null;

    protected static void Tap(string name, int n = 1) => Assert.True(Host.Tap(name, n), "nothing visible is called " + name);

    /// <summary>Passes the loading and caution screens and the intro.</summary>
    protected static void ToAvatars()
    {
        Wait(3);
        Tap("Btn_Continue");
        Wait(1);
        Tap("Btn_Close_Intro");
        Wait(0.5f);
    }

    /// <summary>Picks a character, answers the five questions ("a" or "b" each) and opens the timeline.</summary>
    protected static void ToTimeline(string avatar = "Btn_Tom", string answers = "aaaaa")
    {
        ToAvatars();
        Tap(avatar);
        Wait(1);
        foreach (char answer in answers)
        {
            Tap(answer == 'a' ? "Btn_Answer_A" : "Btn_Answer_B");
            Wait(0.5f);
        }
        Wait(3);
        Tap("Btn_Explore_Timeline");
        Wait(2);
        Assert.Equal("Scene_Timeline", Scene);
    }

    /// <summary>Answers yes to the event on the photo, streams and watches its video, and lets the ripple run that long.</summary>
    protected static void PlayEvent(string photo, float ripple = 40)
    {
        Tap(photo);
        Wait(2);
        Tap("Btn_Yes");
        Tap("Btn_Stream");
        Tap("Btn_Play");
        Wait(2.5f);
        Tap("Btn_Continue_Timeline");
        Wait(ripple);
    }
}
