/*
 * Reads commands from standard input and plays them into the engine as a player's input and
 * frames. Main starts a player on the platform named by the first argument, or the Linux player
 * when there is none, then passes each line to Run until input ends or the game quits. Run splits
 * a line into words and turns the first word into a change of input, prefs or objects, and many
 * commands then call Wait, which steps Engine.Frame in 1/60 s frames. Show prints each live object
 * with the components it knows, then the prefs and global settings.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part (Unity is not on these machines): starts the player on a platform with the level
/// builder, and turns each command line into the taps, keys, device input and frames a player gives.
/// </summary>
public static class Host
{
    /// <summary>
    /// Wait rounds seconds to whole frames of this length, so "wait 0.5" runs 30 frames and "wait
    /// 0.001" runs none.
    /// </summary>
    const float FrameLength = 1f / 60f;

    /// <summary>
    /// Printed for an unknown command, and by Main for a command that is missing a word.
    /// </summary>
    const string Commands = "commands: load N | tap NAME MESSAGE | hold NAME MESSAGE S | key KEY S | tilt X | orient NAME"
        + " | stick X | slide NAME V | pref KEY N | wait S | show";

    public static void Main(string[] args)
    {
        // The argument must name a RuntimePlatform member exactly; otherwise Enum.Parse throws
        // here, before the loop and outside its catch.
        Start(args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.LinuxPlayer);
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A command short of words indexes past the word array and gets the usage text;
                // any other failure, such as a bad number or an unknown object, prints its message
                // and the loop reads on.
                Console.WriteLine(e is IndexOutOfRangeException ? Commands : "error: " + e.Message);
            }
        }
    }

    /// <summary>A fresh player on the platform, at level 0 as the game starts.</summary>
    public static void Start(RuntimePlatform platform)
    {
        // Numbers in commands and in Show's output use the invariant culture, so "0.5" parses the
        // same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset(platform, Levels.Build);
        // Going through Run gives level 0 the same one frame that any "load" command gets.
        Run("load 0");
    }

    public static void Run(string line)
    {
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank or all-space line splits to no words, so FirstOrDefault gives null and nothing
        // happens.
        switch (word.FirstOrDefault())
        {
            case null:
                break;
            case "load":
                Application.LoadLevel(int.Parse(word[1]));
                // Engine.Frame loads any pending level at the end of this one frame.
                Wait(FrameLength);
                break;
            case "tap":
                Find(word[1]).SendMessage(word[2]);
                break;
            case "hold":
                var held = Find(word[1]);
                // The message is sent before each frame of the hold, so "hold B M 0.5" sends M to
                // B once in each of 30 frames.
                Wait(float.Parse(word[3]), () => held.SendMessage(word[2]));
                break;
            case "key":
                var key = Enum.Parse<KeyCode>(word[1]);
                // Held lasts the whole wait; pressed lasts only until the first frame clears it at
                // its end.
                Input.held.Add(key);
                Input.pressed.Add(key);
                Wait(float.Parse(word[2]));
                Input.held.Remove(key);
                break;
            case "tilt":
                // Only x is set; y and z become zero, and the tilt stays until the next tilt
                // command.
                Input.acceleration = new Vector3(float.Parse(word[1]), 0f, 0f);
                break;
            case "orient":
                Input.deviceOrientation = Enum.Parse<DeviceOrientation>(word[1]);
                break;
            case "stick":
                // The getter still reads zero while the joystick is not activated, whatever is set
                // here.
                Find("RotationJoystick").GetComponent<EasyJoystick>().JoystickAxis = new Vector2(float.Parse(word[1]), 0f);
                break;
            case "slide":
                Find(word[1]).GetComponent<UISlider>().sliderValue = float.Parse(word[2]);
                break;
            case "pref":
                PlayerPrefs.SetInt(word[1], int.Parse(word[2]));
                break;
            case "wait":
                Wait(float.Parse(word[1]));
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(Commands);
                break;
        }
    }

    /// <summary>
    /// A missing object becomes an exception, which Main prints as an error.
    /// </summary>
    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>Frames of 1/60 s for the given seconds, each after the input given it; none once the game has quit.</summary>
    public static void Wait(float seconds, Action input = null)
    {
        // The bound is checked on every pass, so a quit stops the wait part way; Math.Round rounds
        // an exact half to the even neighbour.
        for (int frame = 0; frame < Math.Round(seconds / FrameLength) && !Application.hasQuit; frame++)
        {
            // The input comes before each frame, so that frame's Update sees it.
            input?.Invoke();
            Engine.Frame(FrameLength);
        }
    }

    static void Show()
    {
        foreach (var gameObject in Engine.objects)
        {
            // The heading is the y Euler angle, printed in whole degrees.
            var line = $"{gameObject.name} at {gameObject.transform.position} heading {gameObject.transform.eulerAngles.y:0}";
            foreach (var component in gameObject.components)
            {
                // Only the component kinds listed add text; any other component adds nothing.
                line += component switch
                {
                    UILabel label => $", label \"{label.text}\" {(label.enabled ? "shown" : "hidden")}",
                    UICheckbox checkbox => checkbox.isChecked ? ", checked" : ", unchecked",
                    UISlider slider => $", slider {slider.sliderValue:0.00}",
                    Camera camera => $", camera rect {camera.rect} {(camera.enabled ? "on" : "off")}",
                    SkaterControllerComplete skater => $", speed {skater.speed:0.00}",
                    iTween.Fade fade => $", fade alpha {fade.alpha:0.00}",
                    ModeChange mode => string.Concat(mode.CityMaterials.Select(m => $", {m.name} {m.mainTexture.name}")),
                    _ => "",
                };
            }
            Console.WriteLine(line);
        }
        foreach (var pref in PlayerPrefs.values)
        {
            Console.WriteLine($"pref {pref.Key} = {pref.Value}");
        }
        Console.WriteLine($"level {Application.loadedLevel}, timeScale {Time.timeScale}, volume {AudioListener.volume}, pause {AudioListener.pause}, orientation {Screen.orientation}");
    }
}
