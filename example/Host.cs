/*
 * Drives the game from typed commands. Start registers the scenes and a log hook, centres the
 * pointer, loads the main menu and runs one frame. Run then passes each line to Do, which
 * dispatches on the first word to helpers that set pointer, button or wheel state, run Engine
 * frames and clear what should last only one frame. Input state such as mouse position, held
 * buttons and pointerOverUI carries over between commands, so each helper sets what it needs
 * before its first frame. Show and Describe print the shown object tree; Find uses the same
 * visibility rules to pick objects by name.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The engine's part: loads the first scene, runs frames, turns typed commands into input and prints the screen
/// </summary>
public static class Host
{
    /// <summary>
    /// Returned by help, and appended to every error reply from Do.
    /// </summary>
    public const string Help =
        "show                 the scene's objects and what is seen of them\n" +
        "click NAME [N]       the Nth (default 1st) object of that name: a button, a toggle or a thing in the world\n" +
        "slide NAME VALUE     moves a slider\n" +
        "tap X Y              a click on the screen at X Y\n" +
        "wait SECONDS         lets the game run\n" +
        "drag DX DY           drags the camera\n" +
        "pinch AMOUNT         pinches (zoom)\n" +
        "scroll AMOUNT        turns the mouse wheel\n" +
        "mouse X Y            moves the pointer\n" +
        "help, quit\n";

    /// <summary>
    /// Read at each write, including inside the log hook, so replacing it also redirects later log
    /// output.
    /// </summary>
    public static TextWriter Output = Console.Out;
    /// <summary>
    /// Lets Start be called again to restart, without registering the scenes twice or adding a
    /// second hook that would print each message twice.
    /// </summary>
    private static bool _registered;

    public static void Start()
    {
        if (!_registered)
        {
            Scenes.Register();
            Application.logMessageReceived += (condition, stackTrace, type) =>
            {
                // Warnings, errors, asserts and exceptions reach Output; plain LogType.Log
                // messages are dropped.
                if (type != LogType.Log) Output.WriteLine(type + ": " + condition);
            };
            _registered = true;
        }
        // Centre of the screen, for example (400, 300) on an 800 by 600 screen.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Application.LoadLevel(Consts.Maps.MAIN_MENU);
        Engine.Frame();
    }

    public static void Run(TextReader input)
    {
        Output.WriteLine("Type help for the commands.");
        string line;
        // Stops at end of input or at a line that is exactly "quit" once trimmed; "quit now" is an
        // unknown command.
        while ((line = input.ReadLine()) != null && line.Trim() != "quit")
        {
            Output.Write(Do(line));
        }
    }

    public static string Do(string line)
    {
        // Runs of spaces count as one gap, but tabs are not separators, so "click\tPlay" is a
        // single unknown word.
        var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return string.Empty;
        // A missing word raises IndexOutOfRangeException, and a bad number FormatException or
        // OverflowException; the filter below turns these into the help reply, while any other
        // exception goes to the caller.
        try
        {
            switch (words[0])
            {
                case "show":
                    // Runs one frame before printing, so the listing includes the effects of the
                    // last command.
                    Engine.Frame();
                    return Show();
                case "click":
                    // N is parsed in the current culture. N of 0 or less makes Find skip nothing,
                    // so it returns the first match.
                    return Click(words[1], words.Length > 2 ? int.Parse(words[2]) : 1);
                case "slide":
                    return Slide(words[1], Number(words[2]));
                case "tap":
                    Press(new Vector3(Number(words[1]), Number(words[2]), 0));
                    return string.Empty;
                case "wait":
                    Wait(Number(words[1]));
                    return string.Empty;
                case "drag":
                    Drag(Number(words[1]), Number(words[2]));
                    return string.Empty;
                case "pinch":
                    IT_Gesture.Pinch(new PinchInfo { magnitude = Number(words[1]) });
                    // The gesture is raised once; the half second of frames lets the zoom play
                    // out.
                    Wait(0.5f);
                    return string.Empty;
                case "scroll":
                    // The wheel value is held for exactly one frame, then zeroed so later frames
                    // don't read it again.
                    Input.scrollWheel = Number(words[1]);
                    Engine.Frame();
                    Input.scrollWheel = 0;
                    Wait(0.5f);
                    return string.Empty;
                case "mouse":
                    Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                    // Marks the pointer as over the world, not over UI.
                    EventSystem.pointerOverUI = false;
                    Engine.Frame();
                    return string.Empty;
                case "help":
                    return Help;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is OverflowException)
        {
            return "Missing or wrong value. " + Help;
        }
        return "Unknown command. " + Help;
    }

    private static float Number(string word)
    {
        // Invariant culture, so "0.5" parses with a dot whatever the machine's culture.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    public static void Wait(float seconds)
    {
        // Frame count is round(seconds / Step), at least 1. If Step were 0.02, wait 0.5 gives 25
        // frames and wait 0 gives 1. Math.Round rounds halves to even, so a ratio of 2.5 gives 2.
        for (var i = 0; i < Math.Max(1, (int)Math.Round(seconds / Engine.Step)); i++) Engine.Frame();
    }

    /// <summary>A drag with the left button over half a second</summary>
    public static void Drag(float dx, float dy)
    {
        // The total delta is split evenly: drag 160 0 sends 10 per frame for 16 frames.
        const int frames = 16;
        EventSystem.pointerOverUI = false;
        // The button is held throughout, but its "down" flag is true only in the first frame; the
        // loop clears it after that frame.
        Input.mouseButtons[0] = Input.mouseButtonsDown[0] = true;
        for (var i = 0; i < frames; i++)
        {
            IT_Gesture.Dragging(new DragInfo { isMouse = true, index = 0, delta = new Vector2(dx / frames, dy / frames) });
            Engine.Frame();
            Input.mouseButtonsDown[0] = false;
        }
        // Releases the button and runs one more frame so the release is seen.
        Input.mouseButtons[0] = false;
        Engine.Frame();
    }

    /// <summary>The Nth shown object of that name</summary>
    public static GameObject Find(string name, int n = 1)
    {
        // Depth-first, parents before children, roots in SceneRoots order; n past the number of
        // matches gives null.
        return Engine.SceneRoots().SelectMany(Shown).Where(x => x.name == name).Skip(n - 1).FirstOrDefault();
    }

    private static System.Collections.Generic.IEnumerable<GameObject> Shown(GameObject go)
    {
        // An inactive object hides its whole subtree. A closed UIWindow is itself listed, but its
        // children are not.
        if (!go.activeInHierarchy) return Enumerable.Empty<GameObject>();
        var window = go.GetComponent<UIWindow>();
        var children = window != null && !window.IsOpen ? Enumerable.Empty<GameObject>()
            : go.transform.Cast<Transform>().SelectMany(x => Shown(x.gameObject));
        return new[] { go }.Concat(children);
    }

    public static string Click(string name, int n = 1)
    {
        var go = Find(name, n);
        if (go == null) return "No " + name + " " + n + " here.\n";
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        if (button != null || toggle != null)
        {
            // A button or toggle that is not interactable is not clicked; the reply says it is
            // off.
            if (!(button != null ? button.interactable : toggle.interactable)) return name + " is off.\n";
            // Stays true after the click until tap, drag or mouse sets it back to false.
            EventSystem.pointerOverUI = true;
            if (button != null) Engine.Frame(button.onClick.Invoke);
            else Engine.Frame(() => toggle.OnPointerClick(new PointerEventData(EventSystem.current)));
            return string.Empty;
        }
        // Anything that is neither a button nor a toggle is pressed at its screen position as seen
        // by the main camera.
        if (Camera.main == null) return "No camera to click through.\n";
        Press(Camera.main.WorldToScreenPoint(go.transform.position));
        return string.Empty;
    }

    /// <summary>Fire1 held for one frame with the pointer at a screen point</summary>
    public static void Press(Vector3 screenPoint)
    {
        Input.mousePosition = screenPoint;
        EventSystem.pointerOverUI = false;
        // Held and down together for one frame, then both cleared: a whole click within one frame.
        Input.mouseButtons[0] = Input.mouseButtonsDown[0] = true;
        Engine.Frame();
        Input.mouseButtons[0] = Input.mouseButtonsDown[0] = false;
    }

    public static string Slide(string name, float value)
    {
        // Uses the first shown object of that name; an object without a Slider gets the same reply
        // as no object.
        var slider = Find(name) == null ? null : Find(name).GetComponent<Slider>();
        if (slider == null) return "No slider " + name + " here.\n";
        // The new value is applied through Engine.Frame rather than before it.
        Engine.Frame(() => slider.value = value);
        return string.Empty;
    }

    public static string Show()
    {
        var text = new StringBuilder("Scene " + Engine.SceneName + "\n");
        Engine.SceneRoots().ForEach(x => Describe(x, 0, text));
        return text.ToString();
    }

    private static void Describe(GameObject go, int depth, StringBuilder text)
    {
        // Stops at inactive objects, so their children are skipped, like in Shown.
        if (!go.activeSelf) return;
        text.Append(new string(' ', depth * 2)).Append(go.name).Append(' ').Append(go.transform.position);
        // Uses the local rotation, though the position printed is the world one. A forward of (1,
        // 0, 0) fails the 0.999 test and prints "facing 90deg".
        var forward = go.transform.localRotation * Vector3.forward;
        if (forward.z < 0.999f) text.AppendFormat(" facing {0:0}deg", Math.Atan2(forward.x, forward.z) * 180 / Math.PI);
        var label = go.GetComponent<Text>();
        if (label != null) text.Append(" \"").Append(label.text).Append('"');
        var image = go.GetComponent<Image>();
        // A known colour prints by name. The width is sizeDelta.x rounded: a 100 by 10 bar prints
        // "width 100".
        if (image != null) text.Append(" image ").Append(ColorName(image.color)).AppendFormat(" width {0:0}", image.rectTransform.sizeDelta.x);
        var button = go.GetComponent<Button>();
        if (button != null) text.Append(button.interactable ? " button on" : " button off");
        var toggle = go.GetComponent<Toggle>();
        if (toggle != null) text.Append(toggle.isOn ? " toggle on" : " toggle off");
        var slider = go.GetComponent<Slider>();
        // Up to two decimals in invariant culture, so 0.5 prints "0.5" and 1 prints "1".
        if (slider != null) text.AppendFormat(CultureInfo.InvariantCulture, " slider {0:0.##}", slider.value);
        var bar = go.GetComponent<UILoadingBar>();
        if (bar != null) text.AppendFormat(CultureInfo.InvariantCulture, " fill {0:0.##}", bar.FillAmount);
        var hp = go.GetComponent<UIUnitFrame_Bar>();
        if (hp != null) text.Append(" hp bar ").Append(hp.value);
        var renderer = go.GetComponent<Renderer>();
        if (renderer != null && !renderer.enabled) text.Append(" hidden");
        var window = go.GetComponent<UIWindow>();
        if (window != null) text.Append(window.IsOpen ? " window open" : " window closed");
        text.Append('\n');
        // A closed window's own line is printed, but not its children.
        if (window != null && !window.IsOpen) return;
        foreach (Transform child in go.transform) Describe(child.gameObject, depth + 1, text);
    }

    private static string ColorName(Color c)
    {
        // Parallel arrays: names[i] is the name of colors[i].
        var names = new[] { "white", "gray", "red", "green", "blue" };
        var colors = new[] { Color.white, Color.gray, Color.red, Color.green, Color.blue };
        // Matches when the absolute differences of r, g, b and a sum to under 0.01. Anything else,
        // such as yellow, prints as Color.ToString().
        var index = Array.FindIndex(colors, x => Math.Abs(x.r - c.r) + Math.Abs(x.g - c.g) + Math.Abs(x.b - c.b) + Math.Abs(x.a - c.a) < 0.01f);
        return index < 0 ? c.ToString() : names[index];
    }
}
