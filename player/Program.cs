/*
 * Drives the app from the console. Main sets the frame sleep, boots the start menu, then reads one
 * command per line until input ends or quit is typed. Run splits a line into words and hands it to
 * Host, TimelineScene or the reachability setting. Screen lists the active scene and every visible
 * object that has a text, image, button or animator. An exception from one command is printed and
 * the loop goes on with the next line.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example player: does the host's part of the app. It builds the scenes and prefabs, runs frames and takes typed
/// commands: tap NAME [N], wait SECONDS, drag DX, network none|wifi|mobile, screen, quit.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Host.FrameSleepMilliseconds = 16;
        Boot();
        string line;
        // ReadLine gives null at end of input, which ends the loop as quit does.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Run(line))
                {
                    break;
                }
            }
            catch (Exception e)
            {
                // Bad input such as a missing argument or an unparsable number lands here, so one
                // bad line never stops the player.
                Console.WriteLine("Error: " + e);
            }
        }
        return 0;
    }

    /// <summary>Starts the app at the start menu with the persistent AppManager.</summary>
    public static void Boot()
    {
        // The registrations and the AppManager build come before LoadScene, so the builder for
        // Scene_Start_Menu is already registered when it is loaded.
        Host.Reset();
        StartMenuScene.Register();
        TimelineScene.Register();
        SettingsPrefabs.Register();
        VRMovieScene.Register();
        Host.Build(AppManager.Build);
        Host.LoadScene("Scene_Start_Menu");
    }

    /// <summary>Runs one command; false once the player quits.</summary>
    public static bool Run(string line)
    {
        // RemoveEmptyEntries makes repeated spaces harmless: "tap  Btn_Quit   2" still gives three
        // words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        switch (words[0])
        {
            case "tap":
                // The count defaults to 1. It is parsed before the name check, so "tap Btn_Quit x"
                // throws a FormatException that Main prints, not the not-found message.
                int n = words.Length > 2 ? int.Parse(words[2]) : 1;
                // When there is no name, Tap is never called and the message ends in "that".
                if (words.Length < 2 || !Host.Tap(words[1], n))
                {
                    Console.WriteLine("Nothing visible is called " + (words.Length > 1 ? words[1] : "that"));
                }
                break;
            case "wait":
                // InvariantCulture makes "0.5" parse the same under any machine locale.
                Host.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "drag":
                TimelineScene.Drag(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "network":
                // Any word other than none or mobile, including wifi or a typo, selects local-area
                // reachability.
                Application.internetReachability = words[1] == "none" ? NetworkReachability.NotReachable
                    : words[1] == "mobile" ? NetworkReachability.ReachableViaCarrierDataNetwork
                    : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "screen":
                Console.Write(Screen());
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("Commands: tap NAME [N], wait SECONDS, drag DX, network none|wifi|mobile, screen, quit");
                break;
        }
        return true;
    }

    /// <summary>The active scene, then each visible text, image and button.</summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder("Scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n");
        foreach (GameObject go in Host.Objects)
        {
            if (!Host.IsVisible(go))
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            Button button = go.GetComponent<Button>();
            Animator animator = go.GetComponent<Animator>();
            // Objects with none of the four components, such as empty containers and position
            // markers, are left out.
            if (text == null && image == null && button == null && animator == null)
            {
                continue;
            }
            screen.Append("  " + go.name);
            // Text is preferred over Image when both exist, and only this graphic is used for the
            // alpha check below.
            Graphic graphic = text != null ? (Graphic)text : image;
            if (text != null)
            {
                screen.Append(" \"" + text.text + "\"");
            }
            if (image != null && image.sprite != null)
            {
                screen.Append(" [" + image.sprite.name + "]");
            }
            if (button != null)
            {
                screen.Append(button.interactable ? " <button>" : " <button, not interactable>");
            }
            if (animator != null)
            {
                screen.Append(" {" + animator.currentStateName + "}");
            }
            // The effective alpha is the colour alpha times the canvas renderer alpha, printed
            // only below 0.995. For example, 1 × 0.5 prints " (alpha 0.50)", while 0.999 counts as
            // opaque.
            if (graphic != null && graphic.color.a * graphic.canvasRenderer.GetAlpha() < 0.995f)
            {
                screen.Append(" (alpha " + (graphic.color.a * graphic.canvasRenderer.GetAlpha()).ToString("0.00", CultureInfo.InvariantCulture) + ")");
            }
            // Only the x scale is checked. An avatar button at 0.12 prints " (scale 0.12)", and a
            // scale within 0.005 of 1 prints nothing.
            if (Math.Abs(go.transform.localScale.x - 1) > 0.005f)
            {
                screen.Append(" (scale " + go.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture) + ")");
            }
            screen.Append("\n");
        }
        return screen.ToString();
    }
}
