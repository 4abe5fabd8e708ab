// The host: does Unity's part for the game. It builds each scene's objects (Scenes), runs the frame loop and
// feeds the input typed on standard input, one command a line (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every member is static; Main drives the process, and Run can also be called directly once Start
/// has booted the engine.
/// </summary>
public static class Program
{
    /// <summary>
    /// Start treats the first screen as up once any one of these scenes is loaded.
    /// </summary>
    static readonly string[] FirstScreens = { "GDPR", "OnBoarding", "LevelSelector" };

    /// <summary>
    /// Main boots once, then runs one command per input line. A thrown exception is printed through
    /// EngineHost.Print as "error" with its type name and message, and the loop goes on. The
    /// process returns 0 however it ends.
    /// </summary>
    public static int Main(string[] args)
    {
        Start(args);
        string line;
        // QuitRequested is checked before ReadLine, so once the game asks to quit, no further line
        // is consumed.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            if (line == "quit") break;
            // Words are split on single spaces with empty entries dropped, so "click   A/B" gives
            // ["click", "A/B"]; a path therefore cannot contain a space.
            try { Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
            catch (Exception e) { EngineHost.Print("error", e.GetType().Name + ": " + e.Message); }
        }
        return 0;
    }

    // Registers the scenes and boots: MainLoader, run until the first screen is up (then MapEditor over it when
    // asked), and one frame more, so the screen's Start has run.
    public static void Start(string[] args)
    {
        Scenes.RegisterAll();
        EngineHost.Boot("MainLoader");
        // This gives up silently after 600 frames (ten seconds at FramesOf's 60 a second) and boot
        // carries on regardless.
        RunUntil(() => EngineHost.LoadedScenes().Any(s => FirstScreens.Contains(s)), 600);
        if (args.Length > 0 && args[0] == "MapEditor")
        {
            SceneManager.LoadScene("MapEditor", LoadSceneMode.Additive);
            // This frame lets the additively loaded MapEditor come up before the final frame.
            EngineHost.Frame();
        }
        EngineHost.Frame();
    }

    static void RunUntil(Func<bool> done, int maxFrames)
    {
        // done is tested before every frame, so if it already holds, no frame runs at all.
        for (int i = 0; i < maxFrames && !done() && !EngineHost.QuitRequested; i++) EngineHost.Frame();
    }

    static void Frames(int count)
    {
        // A count of zero or less runs no frame.
        for (int i = 0; i < count && !EngineHost.QuitRequested; i++) EngineHost.Frame();
    }

    // The frames that SECONDS of unscaled time take (60 a second).
    static int FramesOf(string seconds)
    {
        // Parsing is culture-invariant, so "." is the decimal mark. For example, "0.5" gives 30
        // frames and "0.01" gives 0.6, rounded up to 1.
        return (int)Math.Ceiling(float.Parse(seconds, CultureInfo.InvariantCulture) * 60);
    }

    // PATH as EngineHost.Find takes it; a part NAME[N] is the Nth (from 0) of the objects called NAME there,
    // for the copies a prefab leaves under one parent.
    static GameObject Find(string path)
    {
        // Only a path containing '[' is walked level by level from the roots.
        var go = path.Contains('[') ? FindIndexed(path.Split('/')) : EngineHost.Find(path);
        // A missing object throws, and Main reports it as an error line.
        if (go == null) throw new ArgumentException("no object at " + path);
        return go;
    }

    /// <summary>
    /// The walk starts from the roots' transforms and, after each match, moves on to the children
    /// of the object just found, in child order.
    /// </summary>
    static GameObject FindIndexed(string[] parts)
    {
        var candidates = EngineHost.Roots().Select(r => r.transform);
        Transform found = null;
        foreach (var part in parts)
        {
            string name = part;
            int index = 0, open = part.LastIndexOf('[');
            // For "Piece[2]", open is 5 and the substring is (6, 1), which is "2", so the name
            // becomes "Piece". A part with no name before '[', or a non-integer inside the
            // brackets, is matched whole with index 0, because a failed TryParse leaves index at
            // 0.
            if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out index))
                name = part.Substring(0, open);
            // Skip(index) picks the (index+1)th sibling with that name. An index past the last
            // match gives null.
            found = candidates.Where(t => t.gameObject.name == name).Skip(index).FirstOrDefault();
            if (found == null) return null;
            candidates = Enumerable.Range(0, found.childCount).Select(found.GetChild);
        }
        return found.gameObject;
    }

    /// <summary>
    /// a[0] picks the command, and a missing argument throws, which Main reports. Commands that
    /// send input end with one frame so the game reacts. text, tree and scene only print and run no
    /// frame.
    /// </summary>
    public static void Run(params string[] a)
    {
        switch (a[0])
        {
            case "frames": Frames(int.Parse(a[1])); break;
            case "wait": Frames(FramesOf(a[1])); break;
            case "click":
            {
                var go = Find(a[1]);
                // The optional third word names the button case-insensitively, for example
                // "right"; the default is Left.
                var button = a.Length > 2 ? (PointerEventData.InputButton)Enum.Parse(typeof(PointerEventData.InputButton), a[2], true) : PointerEventData.InputButton.Left;
                PointerHost.Down(go, button);
                PointerHost.Up(go, button);
                var b = go.GetComponent<Button>();
                // Down and Up are sent first. The Button's onClick is invoked only if
                // PointerHost.Click then returns true and the object has an interactable Button.
                if (PointerHost.Click(go, button) && b != null && b.IsInteractable()) b.onClick.Invoke();
                EngineHost.Frame();
                break;
            }
            case "hold":
            {
                var go = Find(a[1]);
                PointerHost.Down(go, PointerEventData.InputButton.Left);
                // "hold X 0.5" keeps the button down for 30 frames between Down and Up.
                Frames(FramesOf(a[2]));
                PointerHost.Up(go, PointerEventData.InputButton.Left);
                EngineHost.Frame();
                break;
            }
            case "mouse":
                // "mouse X down" sends "OnMouseDown": only the first letter is uppercased and the
                // rest is kept as typed.
                EngineHost.SendMessage(Find(a[1]), "OnMouse" + char.ToUpper(a[2][0]) + a[2].Substring(1));
                EngineHost.Frame();
                break;
            case "drag":
            {
                var go = Find(a[1]);
                // At least one point is needed, because points[0] is read. The drag begins at the
                // first point, runs one Drag and one frame per point, and ends at the last.
                var points = a.Skip(2).Select(ToScreen).ToList();
                PointerHost.Down(go, PointerEventData.InputButton.Left);
                PointerHost.BeginDrag(go, points[0]);
                foreach (var p in points) { PointerHost.Drag(go, p); EngineHost.Frame(); }
                PointerHost.EndDrag(go, points[points.Count - 1]);
                PointerHost.Up(go, PointerEventData.InputButton.Left);
                EngineHost.Frame();
                break;
            }
            // The key name is parsed case-insensitively as a KeyCode name.
            case "key": EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); EngineHost.Frame(); break;
            case "focus": EngineHost.SendApplicationFocus(bool.Parse(a[1])); EngineHost.Frame(); break;
            case "text": Console.WriteLine(TextOf(Find(a[1])) ?? "(no text)"); break;
            case "tree":
                if (a.Length > 1) Tree(Find(a[1]).transform, 0);
                else foreach (var root in EngineHost.Roots()) Tree(root.transform, 0);
                break;
            case "scene": Console.WriteLine(string.Join(", ", EngineHost.LoadedScenes())); break;
            default: throw new ArgumentException("unknown command " + a[0]);
        }
    }

    // A world point "X,Y" as the screen position the camera shows it at.
    static Vector2 ToScreen(string point)
    {
        var xy = point.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        var cam = Camera.main;
        float halfHeight = cam.orthographicSize, halfWidth = halfHeight * cam.aspect;
        // The camera's orthographic view is mapped onto a 1080×1920 screen, and the camera's
        // position is not used. With size 5 and aspect 0.5625, halfWidth is 2.8125, so "0,-4.5"
        // gives (540, 96).
        return new Vector2((xy[0] / halfWidth + 1) / 2 * 1080, (xy[1] / halfHeight + 1) / 2 * 1920);
    }

    static string TextOf(GameObject go)
    {
        // Text wins over TextMesh; with neither, the result is null.
        var text = go.GetComponent<Text>();
        if (text != null) return text.text;
        var mesh = go.GetComponent<TextMesh>();
        return mesh != null ? mesh.text : null;
    }

    /// <summary>
    /// Prints one line per object, indented two spaces per depth. It recurses through every child,
    /// inactive ones included.
    /// </summary>
    static void Tree(Transform t, int depth)
    {
        var go = t.gameObject;
        var line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
        if (!go.activeSelf) line.Append(" [inactive]");
        // [disabled] appears if even one Graphic on the object is disabled.
        if (go.GetComponents<Graphic>().Any(g => !g.enabled)) line.Append(" [disabled]");
        var text = TextOf(go);
        if (text != null) line.Append(" \"").Append(text).Append('"');
        var button = go.GetComponent<Button>();
        if (button != null) line.Append(button.interactable ? " (button)" : " (button, not interactable)");
        var image = go.GetComponent<Image>();
        if (image != null && image.sprite != null) line.Append(" <").Append(image.sprite.name).Append('>');
        var sprite = go.GetComponent<SpriteRenderer>();
        // An object with both an Image and a SpriteRenderer shows both sprite names.
        if (sprite != null && sprite.sprite != null) line.Append(" <").Append(sprite.sprite.name).Append('>');
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), depth + 1);
    }
}
