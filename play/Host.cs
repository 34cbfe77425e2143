using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Unity's part as the player's device: loads the scenes, runs frames of a fixed length, and turns
/// typed commands into taps and button presses. After each command it prints the labels in view
/// whose text changed or that came into view.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 30;
    // The middle of the screen, on the tap area.
    const float TapX = Camera.ScreenWidth / 2, TapY = Camera.ScreenHeight / 2;
    readonly Dictionary<UILabel, string> shown = new Dictionary<UILabel, string>();

    public void Start(string notification = null)
    {
        Engine.Reset();
        Scenes.Boot();
        Engine.Frame(FrameTime);
        if (notification != null) Notify(notification, false);
        Scenes.Game();
        Engine.Frame(FrameTime);
        PrintChanges();
    }

    /// <summary>Runs one command; false on quit.</summary>
    public bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        if (w[0] == "quit") return false;
        Engine.Guard(() => Do(w));
        PrintChanges();
        return true;
    }

    void Do(string[] w)
    {
        switch (w[0])
        {
            case "tap":
                for (int i = 0, n = w.Length > 1 ? int.Parse(w[1]) : 1; i < n; i++) Touch(TapX, TapY);
                break;
            case "touch": Touch(Number(w[1]), Number(w[2])); break;
            case "click": Click(w[1], w[2], w.Length > 3 ? w[3] : null); break;
            case "wait": Wait(Number(w[1])); break;
            case "notify": Notify(w[1], true); break;
            case "add":
                var type = typeof(csGameController).Assembly.GetType(w[1]);
                new GameObject(w[1]).AddComponent(type);
                break;
            case "labels":
                foreach (var l in Seen().Where(l => l.text != "")) Console.WriteLine(l.name + ": " + l.text);
                break;
            default:
                Console.WriteLine("commands: tap [N] | touch X Y | click OBJECT METHOD [ARG] | wait SECONDS | labels | notify KEY=VALUE | add COMPONENT | quit");
                break;
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public void Touch(float x, float y)
    {
        Input.Press(x, y);
        Wait(0.2f);
    }

    public void Wait(float seconds)
    {
        for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Engine.Frame(FrameTime);
    }

    /// <summary>A button press: METHOD on the component of that class, or on every component of the
    /// object of that name, as NGUI sends it; arg goes as the object of that name where a
    /// GameObject is taken, null where none has that name, as Unity hands a destroyed one.</summary>
    public void Click(string target, string method, string arg = null)
    {
        Type type = typeof(csGameController).Assembly.GetType(target);
        var components = type != null ? new[] { (Component)UnityEngine.Object.FindObjectOfType(type) }
                       : GameObject.Find(target)?.GetComponents();
        if (components == null || components[0] == null) { Console.WriteLine("no object " + target); return; }
        foreach (var c in components)
        {
            var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) continue;
            var ps = m.GetParameters();
            object value = ps.Length == 0 ? null : ps[0].ParameterType == typeof(GameObject) ? GameObject.Find(arg) : arg;
            if (ps.Length == 1 && arg == null) { Console.WriteLine("missing argument"); return; }
            Engine.Guard(() => m.Invoke(c, ps.Length == 0 ? null : new[] { value }));
        }
    }

    public void Notify(string keyValue, bool gameOpen)
    {
        string[] kv = keyValue.Split('=');
        GoogleCloudMessageService.Deliver("reward " + keyValue, new Dictionary<string, object> { { kv[0], kv[1] } }, gameOpen);
    }

    /// <summary>Active labels within the UI camera's height; panels put away sit above it.</summary>
    public static IEnumerable<UILabel> Seen() =>
        Engine.All<UILabel>().Where(l => Math.Abs(l.transform.position.y - UICamera.mainCamera.transform.position.y) <= UICamera.mainCamera.orthographicSize);

    void PrintChanges()
    {
        var seen = Seen().ToList();
        foreach (var l in seen)
        {
            if (shown.TryGetValue(l, out var old) ? old == l.text : l.text == "") continue;
            shown[l] = l.text;
            Console.WriteLine(l.name + ": " + l.text);
        }
        foreach (var l in shown.Keys.Except(seen).ToList()) shown.Remove(l);
    }
}
