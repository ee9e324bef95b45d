/*
 * Drives the game from text: Boot has Scene.Build make scene 0 and loads it, and each Do call
 * turns one command into a press, key, tilt, slider, field, toggle or option point, then steps a
 * frame and prints. Scene.Build fills Buttons and Panels. A press checks them through Shown and
 * Covered and refuses buttons a player couldn't touch. Print shows the visible UI as an indented
 * tree, then the player's state and the obstacles just ahead.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The stand-in host: loads scene 0 and plays the engine's, the touch screen's and the tilt sensor's
/// part, one command at a time, printing what is on the screen after each.
/// </summary>
public static class Host
{
    /// <summary>The scene's buttons by the names that `press` takes, with what each calls.</summary>
    public static readonly Dictionary<string, (GameObject button, Action onClick)> Buttons = new Dictionary<string, (GameObject, Action)>();
    /// <summary>The scene's screens and dialogs, which cover what was made before them while shown.</summary>
    public static readonly List<GameObject> Panels = new List<GameObject>();

    public static void Boot()
    {
        SceneManager.scenes[0] = Scene.Build;
        Engine.Load(0);
    }

    /// <summary>Acts on one command; every command but wait then runs one frame.</summary>
    public static void Do(string command)
    {
        // Splitting into at most three parts lets the last keep its inner spaces: "type Name blue
        // sky" gives arg "Name" and rest "blue sky". Repeated spaces are dropped as empty entries.
        var words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : "";
        // This is looked up before the switch, so every command, even an unknown one, needs the
        // built scene's GameSystem.
        var options = Engine.Find("GameSystem").GetComponent<OptionSetting>();
        switch (words[0])
        {
            case "press":
                // A press is refused while the event system is disabled, while the button or an
                // ancestor is hidden, or while a later-made shown panel lies over it.
                if (!Buttons.TryGetValue(arg, out var b)) Console.WriteLine("no button " + arg);
                else if (!Engine.Find("EventSystem").GetComponent<EventSystem>().enabled || !Shown(b.button) || Covered(b.button)) Console.WriteLine("(" + arg + " can't be pressed now)");
                else
                {
                    // Touch down and touch up reach the button's ButtonInteractive before its
                    // click action runs, in that order.
                    b.button.GetComponent<ButtonInteractive>().OnTouchDown();
                    b.button.GetComponent<ButtonInteractive>().OnTouchUp();
                    b.onClick();
                }
                break;
            case "key":
                Input.Press(Enum.Parse<KeyCode>(arg));
                break;
            case "tilt":
                Input.acceleration = new Vector3(Number(arg), 0, 0);
                break;
            case "slide":
                var slider = Engine.Find(arg).GetComponent<Slider>();
                // Raised is compared before the assignment. With SE at 0.5, "slide SE 0.8" calls
                // SEVolumeUped, while "slide SE 0.3" or an equal value doesn't.
                bool raised = Number(rest) > slider.value;
                slider.value = Number(rest);
                if (arg == "SE" && raised) options.SEVolumeUped();
                break;
            case "type":
                Engine.Find(arg).GetComponent<InputField>().text = rest;
                break;
            case "toggle":
                Engine.Find(arg).GetComponent<Toggle>().isOn = rest == "on";
                break;
            case "point":
                options.ExplainText(int.Parse(arg));
                break;
            case "wait":
                // Run gets the parsed number, and Do returns before the frame step below, so wait
                // adds no extra frame.
                Engine.Run(Number(arg));
                Print();
                return;
            default:
                Console.WriteLine("unknown command: " + command);
                return;
        }
        Engine.Frame();
        Print();
    }

    /// <summary>
    /// Parsing uses the invariant culture, so "0.5" reads as a half whatever the machine's locale.
    /// Text that isn't a number makes float.Parse throw.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Active in the hierarchy, no ancestor scaled to 0, not fully transparent.</summary>
    public static bool Shown(GameObject g)
    {
        // Without a Graphic the ?. yields null, which never equals 0, so only a Graphic with alpha
        // 0 hides an object here.
        if (!g.activeInHierarchy || g.GetComponent<Graphic>()?.color.a == 0) return false;
        // The walk starts at g itself, so a zero x or y scale on g or any ancestor hides it. This
        // is how an unopened Dialog, at scale 0, hides all it holds.
        for (var t = g.transform; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0) return false;
        return true;
    }

    /// <summary>Under a shown panel made after it that doesn't hold it.</summary>
    static bool Covered(GameObject button)
    {
        var order = Engine.Objects.ToList();
        foreach (var panel in Panels)
        {
            bool holds = false;
            for (var t = button.transform; t != null; t = t.parent) holds |= t == panel.transform;
            // A panel made later lies over earlier objects. Start is made before UI_Quit, so while
            // that dialog is scaled in, Start is covered, yet QuitOK inside it is not.
            if (Shown(panel) && !holds && order.IndexOf(panel) > order.IndexOf(button)) return true;
        }
        return false;
    }

    /// <summary>The angle about the tube's axis, in whole degrees from 0 to 359.</summary>
    static double Angle(Quaternion q) => (Math.Round(Math.Atan2(q.z, q.w) * 360 / Math.PI) + 360) % 360;

    public static void Print()
    {
        foreach (var g in Engine.Objects)
        {
            // Only RectTransform objects are listed, in Engine.Objects order. A button's line
            // shows its press name in brackets instead of its object name.
            if (!(g.transform is RectTransform) || !Shown(g)) continue;
            string line = g.name;
            foreach (var b in Buttons)
                if (b.Value.button == g) line = "[" + b.Key + "]";
            if (g.GetComponent<Text>() is Text text) line += ": " + text.text;
            if (g.GetComponent<Slider>() is Slider slider) line += " slider: " + slider.value.ToString(CultureInfo.InvariantCulture);
            if (g.GetComponent<InputField>() is InputField field) line += " field: " + field.text;
            if (g.GetComponent<Toggle>() is Toggle toggle) line += " toggle: " + (toggle.isOn ? "on" : "off");
            int depth = 0;
            for (var t = g.transform.parent; t != null; t = t.parent) depth++;
            Console.WriteLine(new string(' ', 2 * depth) + line);
        }
        var player = Engine.Find("Player_center").transform;
        var sounds = Engine.Find("GameSystem").GetComponent<SoundsManager>();
        sounds.mixer.GetFloat("_BGM", out float bgm);
        sounds.mixer.GetFloat("_SE", out float se);
        Console.WriteLine(FormattableString.Invariant(
            $"== z {player.position.z:0.0}, speed {player.GetComponent<Rigidbody>().velocity.z:0.0}, angle {Angle(player.rotation):0}, BGM pitch {Engine.Find("Audio_BGM").GetComponent<AudioSource>().pitch:0.0}, mixer _BGM {bgm} _SE {se}, bloom {Engine.Find("GameSystem").GetComponent<OptionSetting>().post.bloom.settings.bloom.intensity}, quality {QualitySettings.GetQualityLevel()}, fps {Application.targetFrameRate}"));
        // This selects active Enemy-tagged objects whose z is above the player's and at most 15
        // ahead, nearest first.
        var ahead = Engine.Objects.Where(g => g.activeInHierarchy && g.tag == "Enemy" && g.transform.position.z > player.position.z && g.transform.position.z <= player.position.z + 15)
            .OrderBy(g => g.transform.position.z).Select(g => FormattableString.Invariant($"z {g.transform.position.z:0.0} angle {Angle(g.transform.rotation):0}")).ToList();
        Console.WriteLine("== obstacles ahead: " + (ahead.Count == 0 ? "none" : string.Join(", ", ahead)));
    }
}
