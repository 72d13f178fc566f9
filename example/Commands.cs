/*
 * Turns each text command into calls on Engine: a click sends a component message or toggles an
 * object, a key or tap is queued, an enter delivers a trigger, and a wait runs frames. Except for
 * quit, Run advances one frame after every command, even a blank one or one it rejects. Show
 * therefore prints the state that frame left behind: active objects, what OnGUI drew and the
 * volume. Rejected commands print usage instead of throwing.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's commands, one a line: what a player's clicks, keys, taps and triggers, and the
/// passing of time, do in Unity.
/// </summary>
public static class Commands
{
    /// <summary>Runs one command, then a frame; false once the game ends. show prints the screen
    /// that its frame left.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A blank or all-space line yields null here and still gets its frame below.
            switch (words.FirstOrDefault())
            {
                case null:
                    break;
                // This case is checked before the general click. A line with under three words
                // throws IndexOutOfRangeException, which the catch reports.
                case "click" when words[2] == "SetActive":
                    Find(words[1]).SetActive(bool.Parse(words[3]));
                    break;
                case "click":
                    // The optional fourth word goes as a string argument, otherwise null.
                    Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
                    break;
                case "key":
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "tap":
                    // A tap always lands at the centre of the screen.
                    Engine.Tap(Screen.width / 2f, Screen.height / 2f);
                    break;
                case "enter":
                    Engine.Trigger(Find(words[1]), Find(words[2]));
                    break;
                case "wait":
                    // Invariant culture reads "0.5" the same in any locale. For example, "wait 1"
                    // runs 1/0.05 = 20 frames here, plus the one after the switch.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    break;
                case "quit":
                    return false;
                default:
                    // Unknown command words fall through to the usage message.
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("Can't run \"" + line + "\": " + e.Message);
            Console.WriteLine("Commands: click OBJECT METHOD [ARG] | click OBJECT SetActive true|false | key KEY | tap | enter TRIGGER OTHER | wait SECONDS | show | quit");
        }
        Engine.Frame();
        // Printing waits until after the frame, so the output shows its result.
        if (words.FirstOrDefault() == "show")
        {
            Console.Write(Show());
        }
        // This also ends the loop when a game script quit during the frame.
        return !Engine.QuitRequested;
    }

    /// <summary>Each active object with its text, slider, button and animator state, position,
    /// what plays, a kinematic body and the components that are off; what OnGUI drew in the last
    /// frame, and the sound volume.</summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder();
        foreach (GameObject obj in Engine.Objects.Where(o => o.activeSelf))
        {
            // Null entries are dropped, a position at the origin is omitted, and each disabled
            // Behaviour is listed as its type name followed by "off".
            string state = string.Join(" ", new[]
            {
                obj.GetComponent<Text>() is Text text ? "text=\"" + text.text + "\"" : null,
                obj.GetComponent<Slider>() is Slider slider ? "slider=" + slider.value + "/" + slider.maxValue : null,
                obj.GetComponent<Button>() is Button button ? "interactable=" + button.interactable : null,
                obj.GetComponent<Animator>() is Animator animator ? "animator(" + string.Join(", ", animator.Bools.Select(b => b.Key + "=" + b.Value)) + ")" : null,
                obj.transform.position is Vector3 p && !p.Equals(new Vector3()) ? FormattableString.Invariant($"position=({p.x}, {p.y}, {p.z})") : null,
                obj.GetComponent<AudioSource>()?.isPlaying == true || obj.GetComponent<ParticleSystem>()?.isPlaying == true ? "playing" : null,
                obj.GetComponent<Rigidbody>()?.isKinematic == true ? "kinematic" : null
            }.Concat(obj.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => b.GetType().Name + " off")).Where(s => s != null));
            screen.AppendLine("  " + obj.name + (state.Length > 0 ? ": " + state : ""));
        }
        foreach ((Rect rect, Texture texture) in Engine.Drawn)
        {
            screen.AppendLine("  drawn " + texture + " at " + rect);
        }
        screen.AppendLine("  volume " + AudioListener.volume);
        return screen.ToString();
    }

    static GameObject Find(string name)
    {
        // A missing name becomes an ArgumentException, so Run reports it instead of failing on
        // null.
        return Engine.Find(name) ?? throw new ArgumentException("no object named " + name);
    }
}
