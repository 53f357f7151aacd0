// host/ plays the engine player's part: this file runs typed commands against the live scene (input,
// simulated time, inspection). Every printed line also goes to Host.Output, so tests read what a user sees.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static partial class Host
{
    /// <summary>Every line printed so far (log lines, exceptions, command output, errors).</summary>
    public static readonly List<string> Output = new List<string>();
    /// <summary>Print to the console as well (the start does; tests may turn it off).</summary>
    public static bool Echo = true;
    /// <summary>Set by the quit command.</summary>
    public static bool Quit;

    static bool hooked;

    static void HookOutput()
    {
        if (hooked) return;
        hooked = true;
        EngineLoop.Output += Print;
    }

    public static void Print(string line)
    {
        Output.Add(line);
        if (Echo) Console.WriteLine(line);
    }

    /// <summary>
    /// A fresh start, as of the program: every object gone (kept ones too), clock at 0, prefs re-read,
    /// the catalogue asset as saved; then scene 0 (the menu) and its first frame. Returns the lines printed.
    /// Static settings of the game's own code (Constants) are left as they are.
    /// </summary>
    public static List<string> Start()
    {
        if (!setUp) Setup();
        int from = Output.Count;
        Quit = false;
        EngineLoop.Reset();
        PlayerPrefs.Reload();
        RegisterCatalogue();
        EngineLoop.LoadScene(0);
        EngineLoop.Frame();
        return Output.GetRange(from, Output.Count - from);
    }

    /// <summary>Runs one command line; returns the lines it printed (logs included).</summary>
    public static List<string> Execute(string commandLine)
    {
        int from = Output.Count;
        try { Run((commandLine ?? "").Trim()); }
        catch (Exception e) { Print("error: " + e.Message); }
        return Output.GetRange(from, Output.Count - from);
    }

    static void Run(string line)
    {
        if (line.Length == 0 || line.StartsWith("#")) return;
        int sp = line.IndexOf(' ');
        string cmd = sp < 0 ? line : line.Substring(0, sp);
        string rest = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (cmd)
        {
            case "click": Click(rest); break;
            case "type": TypeText(rest); break;
            case "slide": { Split(rest, out string path, out float v); Target<Slider>(path, "a Slider", s => s.value = v); break; }
            case "drag": { Split(rest, out string path, out float dx); Drag(path, dx); break; }
            case "tap": Tap(rest); break;
            case "key": Key(rest); break;
            case "wait": EngineLoop.Run(Number(rest)); break;
            case "show": Show(); break;
            case "quit": Quit = true; break;
            default: Print("error: unknown command '" + cmd + "' (click, type, slide, drag, tap, key, wait, show, quit)"); break;
        }
    }

    // ---------------- arguments and paths ----------------

    static float Number(string s)
    {
        if (!float.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out float v)) throw new FormatException("'" + s + "' is not a number");
        return v;
    }

    /// <summary>"PATH NUMBER": the path may hold spaces, the number is the last word.</summary>
    static void Split(string rest, out string path, out float number)
    {
        int sp = rest.LastIndexOf(' ');
        if (sp < 0) throw new FormatException("expected PATH NUMBER");
        path = rest.Substring(0, sp).Trim().Trim('"');
        number = Number(rest.Substring(sp + 1));
    }

    /// <summary>Hierarchy path of an object ("Canvas/LudoStandardView/pnlMain/btnSinglePlayer").</summary>
    public static string PathOf(GameObject go)
    {
        string p = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
        return p;
    }

    /// <summary>
    /// The active object at a hierarchy path, or else the one active object whose path ends with it
    /// ("pnlMain/btnSinglePlayer", "btnSinglePlayer"); a clone's "(Clone)" may be left out
    /// ("Canvas/LudoStandardView/pnlMain"). Null (with an error printed) when none or several match.
    /// </summary>
    public static GameObject Find(string path)
    {
        path = (path ?? "").Trim().Trim('"').Trim('/');
        if (path.Length == 0) { Print("error: missing PATH"); return null; }
        string[] want = path.Split('/');
        GameObject[] matches = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Distinct()
            .Where(g => EndsWith(PathOf(g).Split('/'), want)).ToArray();
        GameObject whole = matches.FirstOrDefault(g => PathOf(g).Split('/').Length == want.Length);
        if (whole != null) return whole;
        if (matches.Length == 1) return matches[0];
        if (matches.Length == 0) Print("error: no active object at '" + path + "'");
        else Print("error: '" + path + "' matches " + matches.Length + " objects: " + string.Join(", ", matches.Select(PathOf)));
        return null;
    }

    /// <summary>Path parts match names, a clone's "(Clone)" suffix aside; want aligns with the end of have.</summary>
    static bool EndsWith(string[] have, string[] want)
    {
        if (want.Length > have.Length) return false;
        for (int i = 1; i <= want.Length; i++)
        {
            string h = have[have.Length - i], w = want[want.Length - i];
            if (h != w && h != w + "(Clone)") return false;
        }
        return true;
    }

    /// <summary>Runs action on the T at path; errors when the path or the component is missing.</summary>
    static void Target<T>(string path, string what, Action<T> action) where T : Component
    {
        GameObject go = Find(path);
        if (go == null) return;
        T c = go.GetComponent<T>();
        if (c == null) { Print("error: '" + PathOf(go) + "' is not " + what); return; }
        Safe(() => action(c));
    }

    /// <summary>Input handlers that throw are logged and play goes on, as in the engine.</summary>
    static void Safe(Action action)
    {
        try { action(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    // ---------------- input ----------------

    static void Click(string path)
    {
        Target<Button>(path, "a Button", b =>
        {
            if (!b.interactable) { Print("error: '" + PathOf(b.gameObject) + "' is not interactable"); return; }
            b.onClick.Invoke();
        });
    }

    /// <summary>type PATH TEXT: the path is the first word (quote it when it holds spaces), the text the rest.</summary>
    static void TypeText(string rest)
    {
        string path, text;
        if (rest.StartsWith("\""))
        {
            int end = rest.IndexOf('"', 1);
            if (end < 0) { Print("error: unclosed quote"); return; }
            path = rest.Substring(1, end - 1);
            text = rest.Substring(end + 1).Trim();
        }
        else
        {
            int sp = rest.IndexOf(' ');
            path = sp < 0 ? rest : rest.Substring(0, sp);
            text = sp < 0 ? "" : rest.Substring(sp + 1).Trim();
        }
        Target<InputField>(path, "an InputField", f => f.text = text);
    }

    /// <summary>A drag on a carousel: its begin-drag, drag (pointer moved by dx) and end-drag handlers.</summary>
    static void Drag(string path, float dx)
    {
        Target<ScrollRect>(path, "a ScrollRect", scroll =>
        {
            var start = new Vector2(960, 540);
            var data = new PointerEventData(EventSystem.current) { position = start, pressPosition = start };
            foreach (IBeginDragHandler h in scroll.GetComponents<IBeginDragHandler>()) Safe(() => h.OnBeginDrag(data));
            data.position = start + new Vector2(dx, 0);
            data.delta = new Vector2(dx, 0);
            foreach (IDragHandler h in scroll.GetComponents<IDragHandler>()) Safe(() => h.OnDrag(data));
            foreach (IEndDragHandler h in scroll.GetComponents<IEndDragHandler>()) Safe(() => h.OnEndDrag(data));
        });
    }

    /// <summary>A touch on a world object: its screen point goes through the TouchOnScreen panel (down, then up).</summary>
    static void Tap(string path)
    {
        GameObject go = Find(path);
        if (go == null) return;
        Camera cam = Camera.main;
        if (cam == null) { Print("error: no active main camera (a panel covers the board?)"); return; }
        TouchOnScreen panel = Object.FindObjectOfType<TouchOnScreen>();
        if (panel == null) { Print("error: no TouchOnScreen panel in this scene"); return; }
        Vector3 s = cam.WorldToScreenPoint(go.transform.position);
        var pos = new Vector2(s.x, s.y);
        var touch = new Touch { fingerId = 0, position = pos, phase = TouchPhase.Began, tapCount = 1 };
        var data = new PointerEventData(EventSystem.current) { pointerId = 0, position = pos, pressPosition = pos };
        Input.SetTouches(touch);
        Safe(() => panel.OnPointerDown(data));
        touch.phase = TouchPhase.Ended;
        Input.SetTouches(touch);
        Safe(() => panel.OnPointerUp(data));
        Input.ClearTouches();
    }

    /// <summary>key KEY SECONDS: holds the key while frames run.</summary>
    static void Key(string rest)
    {
        string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 2 || !Enum.TryParse(parts[0], true, out KeyCode key)) { Print("error: expected KEY SECONDS (a KeyCode name, e.g. UpArrow)"); return; }
        float seconds = Number(parts[1]);
        Input.SetKey(key, true);
        try { EngineLoop.Run(seconds); }
        finally { Input.SetKey(key, false); }
    }

    // ---------------- show ----------------

    /// <summary>
    /// Prints the scene and open panel, every visible text (active, enabled, non-empty), input,
    /// slider and carousel selection, the turn, and every soldier's colour and field.
    /// </summary>
    static void Show()
    {
        Scene scene = SceneManager.GetActiveScene();
        LudoStandardView view = Object.FindObjectOfType<LudoStandardView>();
        string panels = view == null ? "" : string.Join(", ", Enumerable.Range(0, view.transform.childCount).Select(i => view.transform.GetChild(i))
            .Where(c => c.gameObject.activeSelf && c.GetComponent<OnePanel>() != null).Select(c => c.name));
        Print("scene " + scene.buildIndex + " " + scene.name + (panels.Length > 0 ? ", panel " + panels : ""));

        foreach (Text t in Object.FindObjectsOfType<Text>())
            if (t.enabled && !string.IsNullOrEmpty(t.text) && t.GetComponentInParent<InputField>() == null)
                Print("  " + PathOf(t.gameObject) + ": " + t.text.Replace("\n", " ").Trim());
        foreach (InputField f in Object.FindObjectsOfType<InputField>())
            Print("  " + PathOf(f.gameObject) + " [input]: " + f.text);
        foreach (Slider s in Object.FindObjectsOfType<Slider>())
            Print("  " + PathOf(s.gameObject) + " [slider]: " + s.value.ToString("0.##", CultureInfo.InvariantCulture));
        foreach (ScrollRectSnap c in Object.FindObjectsOfType<ScrollRectSnap>())
            if (c.objectsInScroller != null && c.currentSelectedIndex < c.objectsInScroller.Count && c.objectsInScroller[c.currentSelectedIndex] != null)
                Print("  " + PathOf(c.gameObject) + " [carousel]: " + c.currentSelectedIndex + " " + c.objectsInScroller[c.currentSelectedIndex].name);

        GameController gc = GameController.instance;
        if (gc != null && gc.allPlayers != null && gc.allPlayers.Count > gc.currentPlayerID && scene.buildIndex > 0)
        {
            Player p = gc.allPlayers[gc.currentPlayerID];
            Print("  turn: " + p.turnColor + (p.IsAI ? " (AI)" : " (human)") + " " + p.myState + ", die " + gc.diceSteps);
        }
        foreach (Soldier s in Object.FindObjectsOfType<Soldier>())
        {
            Troops troops = s.GetComponentInParent<Troops>();
            string color = troops != null ? troops.color.ToString() : "?";
            string field = s.unitField != null ? s.unitField.name + " (" + s.posOnField + ")" : "none";
            Print("  soldier " + color + " " + PathOf(s.gameObject) + " on " + field);
        }
    }
}
