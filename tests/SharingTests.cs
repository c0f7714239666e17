/*
 * Captures console output while a test runs, taps share and link buttons in the settings menu, and
 * matches the lines printed for them.
 */
using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

/// <summary>
/// Facebook start-up and sharing, the tweet and the company website, as the stand-ins print them.
/// </summary>
public class SharingTests : GameTest, IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    public SharingTests()
    {
        // xUnit makes a new instance for each test, so each test starts with an empty capture.
        Console.SetOut(output);
    }

    /// <summary>
    /// SharingTests lists IDisposable itself, so xUnit's Dispose call reaches this method, which
    /// restores the console before the base clean-up.
    /// </summary>
    public new void Dispose()
    {
        Console.SetOut(console);
        base.Dispose();
    }

    /// <summary>Passes the start screens and taps a button of the settings menu.</summary>
    static void TapInSettings(string button)
    {
        ToAvatars();
        Tap("Btn_Settings");
        Tap(button);
    }

    [Fact]
    public void FacebookIsInitialisedOnceThenOnlyActivated()
    {
        FB.Reset();
        Program.Boot();
        TapInSettings("Btn_Quit");
        Wait(1);

        // Boot and the return to the start menu after Quit give exactly two lines, because the
        // second start only activates the app. Line endings are normalised to \n before comparing.
        Assert.Equal("Facebook SDK initialised\nFacebook app activated\n", output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void FacebookSharePostsTheLink()
    {
        TapInSettings("Btn_Share_Facebook");
        Assert.Contains("Facebook share: title \"Test Facebook Sharing\", description \"The example app shared this link\", "
            + "link https://www.sharing.example/, picture https://media.example/share_card.png", output.ToString());
    }

    [Fact]
    public void TweetAddressCarriesTheEscapedDescriptionAndLink()
    {
        TapInSettings("Btn_Share_Twitter");
        Assert.Contains("Open URL: http://twitter.com/intent/tweet?text="
            + WWW.EscapeURL("I explored my timeline & its VR events in the app.\nVisit \nhttps://www.sharing.example") + "\n",
            output.ToString().Replace("\r", ""));
    }

    [Fact]
    public void WebsiteOpens()
    {
        TapInSettings("Btn_Website");
        Assert.Contains("Open URL: https://www.company.example", output.ToString());
    }
}
