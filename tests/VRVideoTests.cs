using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// A VR event's video: download, stream, delete, the network checks, and the VR movie scene.
/// </summary>
public class VRVideoTests : GameTest
{
    const string Server = "https://videos.example/app/vr/";

    /// <summary>
    /// The saved name ends in _1440, so the expected local copy differs from the drink_driving.mp4
    /// name streamed from the server.
    /// </summary>
    string Saved => Path.Combine(dataPath, "SavedData", "drink_driving_1440.mp4");

    /// <summary>
    /// xUnit builds a new instance for each test, so this setup runs before every one.
    /// </summary>
    public VRVideoTests()
    {
        // The video server's folder, through file://
        string root = AppContext.BaseDirectory;
        // Walks up from the build output folder until the solution file is found, then locates the
        // stubs folder relative to that root.
        while (!File.Exists(Path.Combine(root, "Game.sln")))
        {
            root = Path.GetDirectoryName(root);
        }
        // The trailing slash makes the URI a folder, so file names appended after the server
        // prefix resolve inside video-server.
        WWW.urlMap[Server] = new Uri(Path.Combine(root, "stubs", "video-server") + "/").AbsoluteUri;

        // Tom's drink driving event, answered yes
        ToTimeline();
        Tap("Photo_3");
        Wait(2);
        Tap("Btn_Yes");
    }

    static void Network(NetworkReachability reachability) => Application.internetReachability = reachability;

    /// <summary>Runs frames until the download in flight has ended.</summary>
    static void FinishDownload()
    {
        // The loop runs at most 500 rounds of a 10 ms sleep plus 0.02 s of game time, about 5 s
        // real and 10 s game, so a stalled download cannot hang the test.
        for (int i = 0; i < 500 && Shown("Img_Progress_Bar"); i++)
        {
            // The real sleep gives the transfer, which runs on wall-clock time, a chance to
            // progress between frames.
            Thread.Sleep(10);
            Wait(0.02f);
        }
    }

    [Fact]
    public void DownloadOnWifiShowsProgressThenPlay()
    {
        Tap("Btn_Download");
        Assert.True(Shown("Img_Progress_Bar"));
        Assert.False(Shown("Btn_Download"));

        FinishDownload();
        Assert.True(Shown("Btn_Play"));
        Assert.True(Shown("Btn_Delete"));
        Assert.True(File.Exists(Saved));
    }

    [Fact]
    public void VideoMissingOnTheServerIsNotSaved()
    {
        // Points the server at dataPath, where the test expects no drink driving video, so the
        // request ends in an error.
        WWW.urlMap[Server] = new Uri(dataPath + "/").AbsoluteUri;
        Tap("Btn_Download");
        FinishDownload();

        Assert.True(Shown("Window_Download_Error"));
        Assert.False(Shown("Btn_Play"));
        Assert.False(File.Exists(Saved));
    }

    [Fact]
    public void MobileDataAsksFirst()
    {
        Network(NetworkReachability.ReachableViaCarrierDataNetwork);
        Tap("Btn_Download");
        Assert.True(Shown("Window_Mobile_Data"));
        Tap("Btn_Mobile_Close");
        Assert.False(Shown("Window_Mobile_Data"));

        // The closed download is forgotten: yes now streams
        Tap("Btn_Stream");
        Tap("Btn_Mobile_Yes");
        Assert.True(Shown("Btn_Play"));
        Assert.False(Shown("Img_Progress_Bar"));

        Tap("Btn_Back_Question");
        Tap("Btn_Download");
        Tap("Btn_Mobile_Yes");
        Assert.True(Shown("Img_Progress_Bar"));
        FinishDownload();
        Assert.True(File.Exists(Saved));
    }

    [Fact]
    public void NoConnectionShowsItsWindow()
    {
        Network(NetworkReachability.NotReachable);
        Tap("Btn_Download");
        Assert.True(Shown("Window_No_Connection"));
        Assert.False(Shown("Img_Progress_Bar"));

        Tap("Btn_Close_Warning");
        Assert.False(Shown("Window_No_Connection"));
        Assert.True(Shown("Btn_Download"));
    }

    [Fact]
    public void CancellingStopsTheDownload()
    {
        Tap("Btn_Download");
        Tap("Btn_Back_Question");
        Assert.False(Shown("Img_Progress_Bar"));
        Assert.True(Shown("Btn_Download"));

        // Real and game time both pass after cancelling, so a transfer that kept running would
        // have had time to save the file.
        Thread.Sleep(200);
        Wait(1);
        Assert.False(Shown("Btn_Play"));
        Assert.False(File.Exists(Saved));
    }

    [Fact]
    public void DeletingRemovesTheVideo()
    {
        Tap("Btn_Download");
        FinishDownload();
        Tap("Btn_Delete");

        Assert.False(File.Exists(Saved));
        Assert.False(Shown("Btn_Play"));
        Assert.True(Shown("Btn_Download"));
        Assert.True(Shown("Btn_Stream"));
    }

    [Fact]
    public void StreamingOffersPlayWithTheServerAddress()
    {
        Tap("Btn_Stream");

        Assert.True(Shown("Btn_Play"));
        Assert.False(Shown("Btn_Delete"));
        // Streaming stores the full server address as the title, unlike the short name set by
        // answering yes.
        Assert.Equal(Server + "drink_driving.mp4", TimelineManager.INSTANCE.vrVideoTitle);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void PlayingTheVideoAndComingBack(bool byButton)
    {
        Tap("Btn_Stream");
        Tap("Btn_Play");
        Wait(0.1f);

        Assert.Equal("Scene_VR_Movie_Display", Scene);
        VideoPlayer player = Host.Find("VR_Movie_Display").GetComponent<VideoPlayer>();
        Assert.Equal(Server + "drink_driving.mp4", player.url);
        Assert.False(Shown("Btn_Continue_Timeline"));

        // One case taps the continue button 2.6 s into playback. The other checks that the movie
        // scene is still showing at that point and that the timeline returns after five more
        // seconds.
        Wait(2.5f);
        if (byButton)
        {
            Tap("Btn_Continue_Timeline");
        }
        else
        {
            Assert.Equal("Scene_VR_Movie_Display", Scene);
            Wait(5);
        }
        Wait(0.1f);
        Assert.Equal("Scene_Timeline", Scene);
    }

    [Fact]
    public void WatchedVideoIsUnlockedAfterARestart()
    {
        Tap("Btn_Stream");
        Tap("Btn_Play");
        Wait(0.1f);

        // Boot restarts the program, so the unlock flags must come from stored state rather than
        // from the running session.
        Program.Boot();
        VRGalleryUnlocked gallery = VRGalleryManager.INSTANCE.VRGallery;
        Assert.True(gallery.VR_Video_DrinkDriving_Unlocked);
        Assert.False(gallery.VR_Video_DrugDriving_Unlocked);
    }
}
