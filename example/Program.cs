// The start: plays the Unity player's part for the game's scripts, on the stand-in in
// stubs/UnityEngine. It registers the three scenes, loads Home and runs typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// The data folder comes from the first argument, or is "data" under the working directory.
    /// Input ends on a quit request or at end of input. If input ends without one, "quit" is run so
    /// OnApplicationQuit still reaches the scripts and the scene ends.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "data"));
        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            Console.Write(Do(line));
        if (!Host.QuitRequested)
            Do("quit");
    }

    /// <summary>
    /// Register must come first, because Host.Start loads "Home" by looking up its registered
    /// builder. The single Frame runs every scene script's Start, so the first command meets a
    /// started scene.
    /// </summary>
    public static void Start(string dataDir)
    {
        Scenes.Register();
        Host.Start(dataDir, "Home");
        Host.Frame();
    }

    /// <summary>Runs one command: click, key, drag, release, wait, show or quit.</summary>
    public static string Do(string line)
    {
        // Because empty entries are dropped, repeated spaces are harmless. A blank line yields no
        // words, so FirstOrDefault gives null and the command does nothing.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var output = string.Empty;
        switch (words.FirstOrDefault())
        {
            case "click":
                output = Click(words[1]);
                break;
            case "key":
                if (!Enum.TryParse<KeyCode>(words[1], out var key))
                    return "no key " + words[1] + "\n";
                // A pressed key is down in the next frame and up in the frame after. Running two
                // frames lets scripts see both GetKeyDown and GetKeyUp before the command returns.
                Host.Press(key);
                Host.Frame();
                Host.Frame();
                break;
            case "drag":
            case "release":
                // Without coordinates the pointer sits at (0,0). For a stick centred at (150,150)
                // with radius 100, that gives (-1.5,-1.5), which is clamped to length 1, about
                // (-0.71,-0.71). "drag 250 150" gives (1,0). The event goes to every shown
                // Joystick.
                var pointer = new PointerEventData { position = words.Length > 2 ? new Vector2(Number(words[1]), Number(words[2])) : Vector2.zero };
                foreach (var stick in Shown<Joystick>())
                    if (words[0] == "drag")
                        stick.OnDrag(pointer);
                    else
                        stick.OnPointerUp(pointer);
                break;
            case "wait":
                // Seconds become frames at 60 per second. "wait 0.5" runs 30 frames, while "wait
                // 0.005" rounds to 0 and runs none. The loop stops early once a script asks to
                // quit.
                for (var frames = (int)Math.Round(Number(words[1]) * 60); frames > 0 && !Host.QuitRequested; frames--)
                    Host.Frame();
                break;
            case "show":
                output = Show();
                break;
            case "quit":
                Application.Quit();
                break;
            case null:
                break;
            default:
                output = "unknown command: " + line + "\n";
                break;
        }
        // Any quit request is acted on here, whether from the quit command or from a script during
        // the frames above. The command's output is still returned.
        if (Host.QuitRequested)
            Host.Quit();
        return output;
    }

    /// <summary>
    /// Invariant culture makes "1.5" parse the same whatever the machine's locale is.
    /// </summary>
    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Only objects active in the hierarchy count. Objects without a T give null from GetComponent
    /// and are filtered out.
    /// </summary>
    private static T[] Shown<T>()
    {
        return Host.SceneObjects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
    }

    private static string Click(string name)
    {
        // A button that is not interactable is passed over. A toggle of the same name, or the "no
        // control" reply, is used instead. When names repeat, such as Home or Restart, the first
        // shown match in creation order wins.
        var button = Shown<Button>().FirstOrDefault(b => b.gameObject.name == name && b.interactable);
        var toggle = Shown<Toggle>().FirstOrDefault(t => t.gameObject.name == name);
        if (button != null)
            button.onClick.Invoke();
        else if (toggle != null)
            toggle.isOn = true;
        else
            return "no control " + name + " is shown\n";
        return string.Empty;
    }

    private static string Show()
    {
        // The scene name heads the text only while objects exist. After quit the objects are gone,
        // so show returns an empty string.
        var text = new StringBuilder(Host.SceneObjects.Any() ? UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + "\n" : "");
        foreach (var o in Host.SceneObjects.Where(o => o.activeInHierarchy))
        {
            var position = o.transform.position;
            Text label = o.GetComponent<Text>();
            Button button = o.GetComponent<Button>();
            Toggle toggle = o.GetComponent<Toggle>();
            if (label != null)
                text.Append(o.name + ": " + label.text.Replace("\n", "\\n") + "\n");
            if (button != null)
                text.Append("button " + o.name + (button.interactable ? "" : " (off)") + "\n");
            if (toggle != null)
                text.Append("toggle " + o.name + (toggle.isOn ? " on" : " off") + "\n");
            // Only sprites within |x| ≤ 8 and |y| ≤ 7 are listed. A sprite at y = -7.5 is left
            // out. Positions are printed with two decimals in invariant format.
            if (o.GetComponent<SpriteRenderer>() != null && Math.Abs(position.x) <= 8 && Math.Abs(position.y) <= 7)
                text.Append(FormattableString.Invariant($"sprite {o.name} at {position.x:0.00} {position.y:0.00}\n"));
        }
        return text.ToString();
    }
}
