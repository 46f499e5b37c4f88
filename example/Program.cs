using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start. It loads Menu and plays the game from commands on standard input, one a line; a name
/// with spaces goes in double quotes:
///   click OBJECT METHOD [ARG]   a tap on the button wired to that public method of a script on OBJECT
///   slide OBJECT VALUE          moves the Scrollbar OBJECT to VALUE
///   enter A B | exit A B        A's collider enters or leaves B's trigger
///   hit A B                     A's collider hits B's
///   frames N                    runs N frames of 1/60 s
///   show [OBJECT]               the scene and its active objects, or those under OBJECT
///   prefs                       every PlayerPrefs value
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
            Do(line);
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.Load("Menu");
    }

    public static void Do(string line)
    {
        string[] w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
        GameObject a, b;
        switch (w.FirstOrDefault())
        {
            case null:
                break;
            case "click" when w.Length >= 3:
                if ((a = Find(w[1])) != null) Click(a, w[2], w.Length > 3 ? w[3] : null);
                break;
            case "slide" when w.Length == 3:
                if ((a = Find(w[1])) != null) a.GetComponent<Scrollbar>().value = float.Parse(w[2]);
                break;
            case "enter" when w.Length == 3:
            case "exit" when w.Length == 3:
            case "hit" when w.Length == 3:
                if ((a = Find(w[1])) == null | (b = Find(w[2])) == null) break;
                bool met = w[0] == "hit" ? Engine.Hit(a, b) : Engine.Contact(a, b, w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit");
                if (!met) Console.WriteLine("no contact: a collider is missing or disabled");
                break;
            case "frames" when w.Length == 2:
                for (int n = int.Parse(w[1]); n > 0; n--)
                    Engine.Frame();
                break;
            case "show" when w.Length <= 2:
                Show(w.Length == 2 ? w[1] : null);
                break;
            case "prefs" when w.Length == 1:
                foreach (var pref in PlayerPrefs.All)
                    Console.WriteLine($"{pref.Key} = {pref.Value}");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) Console.WriteLine($"no active object named {name}");
        return g;
    }

    static void Click(GameObject g, string method, string arg)
    {
        string handler = $"{g.name} {method}" + (arg == null ? "" : " " + arg);
        if (Scenes.Buttons.TryGetValue(handler, out GameObject button) && !(button.activeInHierarchy && button.GetComponent<Button>().interactable))
        {
            Console.WriteLine($"{handler}: the button is disabled");
            return;
        }
        foreach (MonoBehaviour script in g.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = script.GetType().GetMethod(method);
            if (m == null) continue;
            object[] args = m.GetParameters().Select(p => p.ParameterType == typeof(GameObject) ? Find(arg) : (object)arg).ToArray();
            try { m.Invoke(script, args); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
            return;
        }
        Console.WriteLine($"no script on {g.name} has a public method {method}");
    }

    static void Show(string name)
    {
        GameObject under = name == null ? null : Find(name);
        if (name != null && under == null) return;
        Console.WriteLine($"scene {Engine.SceneName}, timeScale {Time.timeScale}, volume {AudioListener.volume}");
        foreach (GameObject g in under != null ? under.GetComponentsInChildren<Transform>().Select(t => t.gameObject) : Engine.Objects)
        {
            string path = g.name;
            for (Transform t = g.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            string line = $"{path} {g.transform.position}";
            if (g.GetComponent<Text>() is Text text) line += $" text \"{text.text}\"";
            if (g.GetComponent<Button>() is Button button) line += button.interactable ? " enabled" : " disabled";
            if (g.GetComponent<Animation>()?.playing is string clip) line += " plays " + clip;
            if (g.GetComponent<AudioSource>() is AudioSource audio) line += $" audio pitch {audio.pitch}" + (audio.isPlaying ? " playing" : "");
            if (g.GetComponent<Light>() is Light light) line += $" light {light.intensity:F2}";
            Console.WriteLine(line);
        }
    }
}
