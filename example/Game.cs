/*
 * Turns text commands into engine state and frames. Boot resets PlayerLoop, loads preferences,
 * registers the scenes and runs one frame so that the request for scene 0 takes effect. Run splits
 * a line into words, then sets input or network state, sends a message or prints state, and
 * usually runs one frame after that. wait and touch run their own frames, while offline, online,
 * show and prefs run none.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host, doing Unity's part: it boots scene 0 and feeds a player's taps, touches, keys and
/// collisions to the scripts, one command a line. Paths with spaces go in double quotes.
/// </summary>
public static class Game
{
    /// <summary>
    /// Position of the previous touch command, which the next touch's delta is measured from; Boot
    /// puts it back at zero.
    /// </summary>
    static Vector2 lastTouch;

    /// <summary>Starts at scene 0, with the preferences of prefsFile when one is named, else none.</summary>
    public static void Boot(string prefsFile = null)
    {
        PlayerLoop.Reset();
        if (prefsFile != null)
            PlayerPrefs.Load(prefsFile);
        lastTouch = Vector2.zero;
        PlayerLoop.SceneLoaded = (index, name) => Console.WriteLine("Scene " + index + ": " + name);
        Scenes.Register();
        Application.LoadLevel(0);
        PlayerLoop.Frame();
    }

    public static void Run(string line)
    {
        // A word is either a double-quoted run or a run of non-spaces, with the quotes stripped,
        // so tap "UI Root (2D)/Play" OnClick gives three words.
        var words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(match => match.Value.Trim('"')).ToArray();
        if (words.Length == 0)
            return;
        switch (words[0])
        {
            case "wait":
                // Seconds become frames at 30 a second, rounded: wait 1.5 runs 45 frames and wait
                // 0.01 runs none.
                for (int frames = (int)Math.Round(float.Parse(words[1]) * 30); frames > 0; frames--)
                    PlayerLoop.Frame();
                return;
            case "tap":
                Find(words[1]).SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
                break;
            case "hit":
                Find(words[1]).SendMessage("OnCollisionEnter", new Collision(Find(words[2])));
                break;
            case "key":
                Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "tilt":
                Input.acceleration = new Vector3(float.Parse(words[1]), 0, 0);
                break;
            case "touch":
                var position = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
                var phase = Enum.Parse<TouchPhase>(words[3]);
                // A Began touch starts at zero delta; later phases measure from the previous
                // touch, so Began at 100,100 and then Moved at 130,100 gives a delta of 30,0.
                var delta = phase == TouchPhase.Began ? Vector2.zero : position - lastTouch;
                Input.touches = new[] { new Touch { position = position, deltaPosition = delta, phase = phase } };
                UICamera.lastTouchPosition = lastTouch = position;
                PlayerLoop.Frame();
                // The finger lasts for one frame only, and the next frame sees no touches.
                Input.touches = new Touch[0];
                return;
            case "offline":
                Application.internetReachability = NetworkReachability.NotReachable;
                return;
            case "online":
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
                return;
            case "show":
                Show(words[1]);
                return;
            case "prefs":
                foreach (var pref in PlayerPrefs.All)
                    Console.WriteLine(pref.Key + " = " + pref.Value);
                return;
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
        // tap, hit, key and tilt end here, with one frame in which the scripts see the input.
        PlayerLoop.Frame();
    }

    static GameObject Find(string path)
    {
        return GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);
    }

    /// <summary>true or false, x,y for a Vector2, else the path of an object.</summary>
    static object Argument(string word)
    {
        // The forms are tried in order: a bool, then exactly two comma-separated floats (3,4 but
        // not 1,2,3), and otherwise the path of an active object.
        if (bool.TryParse(word, out bool flag))
            return flag;
        var xy = word.Split(',');
        if (xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y))
            return new Vector2(x, y);
        return Find(word);
    }

    static void Show(string path)
    {
        var go = PlayerLoop.FindAny(path) ?? throw new ArgumentException("no object " + path);
        Console.WriteLine(path + ": " + (go.activeInHierarchy ? "active" : "inactive"));
        foreach (var component in go.GetComponents<Component>())
        {
            // GetFields lists public fields only, and each value is printed through Format.
            var fields = component.GetType().GetFields().Select(field => field.Name + " = " + Format(field.GetValue(component)));
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", fields));
        }
    }

    static string Format(object value)
    {
        // Unity objects print by name, or as none when they test false; arrays print element by
        // element in brackets.
        if (value is UnityEngine.Object named)
            return named ? named.name : "none";
        if (value is Array array)
            return "[" + string.Join(", ", array.Cast<object>().Select(Format)) + "]";
        return value?.ToString() ?? "none";
    }
}
