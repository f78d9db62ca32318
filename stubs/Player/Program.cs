// The host stand-in: does the Unity player's part for the Game assembly (see README).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // Command line: [COMPONENT] [--replies FILE] (the server stand-in's reply file, for the device SDK's answers).
        int r = Array.IndexOf(args, "--replies");
        string replies = r >= 0 && r + 1 < args.Length ? args[r + 1] : "stubs/GameServer/replies.json";
        args = args.Where((a, i) => r < 0 || (i != r && i != r + 1)).ToArray();
        string name = args.Length > 0 ? args[0] : "GameLaunch";
        Type t = Assembly.Load("Game").GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
        if (t == null)
        {
            Console.Error.WriteLine("Player: component " + name + " is not in the Game assembly");
            return 1;
        }
        StandIn.DeviceSdk.Install(replies);
        // The first scene: its object (named GameStart, as AvatarManager finds it), then sceneLoaded once Awake and OnEnable have run.
        new GameObject("GameStart").AddComponent(t);
        SceneManager.FirstSceneLoaded();

        var input = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) input.Add(l); input.CompleteAdding(); }) { IsBackground = true }.Start();

        var clock = Stopwatch.StartNew();
        double last = -1 / 60.0, waitUntil = 0;
        while (!Host.QuitRequested)
        {
            double now = clock.Elapsed.TotalSeconds;
            Host.Frame((float)(now - last));
            last = now;
            while (now >= waitUntil && input.TryTake(out var line))
            {
                double wait = Command(line.Trim());
                if (wait < 0) return Quit();
                waitUntil = now + wait;
            }
            if (input.IsCompleted && now >= waitUntil) return Quit();
            int ms = (int)(1000 / 60.0 - (clock.Elapsed.TotalSeconds - now) * 1000);
            if (ms > 0) Thread.Sleep(ms);
        }
        return Quit();
    }

    // Unity saves the PlayerPrefs when the player quits.
    static int Quit()
    {
        PlayerPrefs.Save();
        return 0;
    }

    // Runs one typed command; returns the seconds to keep running frames before the next one, or -1 to quit.
    static double Command(string line)
    {
        string[] w = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string rest = w.Length > 1 ? w[1].Trim() : "";
        switch (w.Length > 0 ? w[0] : "")
        {
            case "": return 0;
            case "quit": return -1;
            case "wait": return double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var s) ? s : 0;
            case "tree":
                if (rest.Length == 0) foreach (var r in Host.Roots()) Tree(r.transform, 0);
                else if (Find(rest) is GameObject g) Tree(g.transform, 0);
                else Console.WriteLine("Player: no object at " + rest);
                return 0;
            case "click":
                if (Find(rest) is GameObject go) Click(go);
                else Console.WriteLine("Player: no object at " + rest);
                return 0;
            case "text":
                // The path is the shortest prefix of the words that names an object; the rest is the value.
                for (int i = rest.IndexOf(' '); i > 0; i = rest.IndexOf(' ', i + 1))
                    if (Find(rest.Substring(0, i)) is GameObject f)
                    {
                        var field = f.GetComponent<InputField>();
                        if (field == null) { Console.WriteLine("Player: no InputField at " + rest.Substring(0, i)); return 0; }
                        field.text = rest.Substring(i + 1);
                        field.onEndEdit.Invoke(field.text);
                        return 0;
                    }
                Console.WriteLine("Player: no object for " + line);
                return 0;
            default:
                Console.WriteLine("Player: unknown command " + line);
                return 0;
        }
    }

    // The live object at a hierarchy path such as Canvas/LoginUI/loginBtn (the first part names a root); a part NAME#N
    // names the Nth object of that name there (1 = the first), a plain NAME the first under which the rest is found.
    static GameObject Find(string path) => Find(Host.Roots().Select(r => r.transform).ToList(), path.Trim('/').Split('/'), 0)?.gameObject;

    static Transform Find(System.Collections.Generic.List<Transform> here, string[] parts, int i)
    {
        string[] p = parts[i].Split('#', 2);
        int n = p.Length > 1 && int.TryParse(p[1], out var k) ? k : 0;
        var named = here.Where(t => t.name == p[0]).ToList();
        if (n > 0) named = named.Skip(n - 1).Take(1).ToList();
        foreach (var t in named)
        {
            if (i == parts.Length - 1) return t;
            var below = Find(Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList(), parts, i + 1);
            if (below != null) return below;
        }
        return null;
    }

    // A pointer down, up and click on go, sent as Unity's input module sends them; a tap for the gesture detectors on a 3D object.
    static void Click(GameObject go)
    {
        var rt = go.transform as RectTransform;
        Vector3 world = rt != null ? rt.TransformPoint(rt.rect.center) : go.transform.position;
        Camera cam = go.GetComponentInParent<Canvas>()?.rootCanvas.worldCamera;
        var e = new PointerEventData(EventSystem.current)
        {
            position = cam != null ? (Vector2)cam.WorldToScreenPoint(world) : (Vector2)world,
            button = PointerEventData.InputButton.Left, clickCount = 1,
        };
        // A 3D object (one with a collider) is hit by the gesture raycast, not by the UI.
        if (go.GetComponent<Collider>() != null) { FingerTouch.Tap(go, e.position); return; }
        GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(go);
        e.pointerPress = ExecuteEvents.ExecuteHierarchy(go, e, ExecuteEvents.pointerDownHandler) ?? clickHandler;
        if (e.pointerPress == null) { Console.WriteLine("Player: nothing at " + go.name + " handles a click"); return; }
        ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
        if (e.pointerPress == clickHandler) ExecuteEvents.Execute(clickHandler, e, ExecuteEvents.pointerClickHandler);
    }

    // Prints the hierarchy under t: indented names, inactive ones marked, and each Text's text.
    static void Tree(Transform t, int depth)
    {
        var text = t.GetComponent<Text>();
        Console.WriteLine(new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + (text != null ? " \"" + text.text.Replace("\n", "\\n") + "\"" : ""));
        for (int i = 0; i < t.childCount; i++) Tree(t.GetChild(i), depth + 1);
    }
}
