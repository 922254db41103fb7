// The start: does the engine's part on the stand-in in stubs/. It loads a scene, runs typed input lines
// and prints what a player would see after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static Program() => Scenes.Register();

    public static void Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Open(args.Length > 0 ? args[0] : "Main");
        Console.Write(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line) ? Screen() : $"not understood: {line}\n");
        }
    }

    /// <summary>
    /// Loads the named scene and runs its first frame, where the scripts start.
    /// </summary>
    public static void Open(string scene)
    {
        Engine.Load(scene);
        Engine.Frame();
    }

    /// <summary>
    /// "SECONDS [KEY ...] [AXIS=VALUE ...]" runs the game that long with those held; "click NAME" clicks
    /// the Button on the active object NAME and runs one frame. False when the line is not understood.
    /// </summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            Button button = GameObject.Find(words[1])?.GetComponent<Button>();
            if (button == null)
            {
                return false;
            }
            button.onClick.Invoke();
            Engine.Frame();
            return true;
        }
        var keys = new List<KeyCode>();
        var axes = new Dictionary<string, float>();
        if (words.Length == 0 || !Number(words[0], out float seconds))
        {
            return false;
        }
        foreach (string word in words.Skip(1))
        {
            string[] pair = word.Split('=');
            if (pair.Length == 2 && Number(pair[1], out float value))
            {
                axes[pair[0]] = value;
            }
            else if (Enum.TryParse(word, out KeyCode key) && !char.IsDigit(word[0]))
            {
                keys.Add(key);
            }
            else
            {
                return false;
            }
        }
        Input.Hold(keys, axes);
        for (int i = 0; i < MathF.Round(seconds / Time.deltaTime); i++)
        {
            Engine.Frame();
        }
        Input.Hold(new KeyCode[0], new Dictionary<string, float>());
        return true;
    }

    static bool Number(string s, out float value) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>
    /// The scene and game time, then each active object in hierarchy order with what it shows.
    /// </summary>
    public static string Screen()
    {
        var s = new StringBuilder($"{Engine.sceneName} {Time.time:F2}s\n");
        foreach (GameObject go in Engine.Active())
        {
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                s.Append("  ");
            }
            s.Append($"{go.name} {go.transform.position}");
            if (go.GetComponent<Graphic>() is Graphic g)
            {
                s.Append($" {g.GetType().Name} alpha {g.color.a:F2}");
            }
            if (go.GetComponent<SpriteRenderer>() is { enabled: false })
            {
                s.Append(" sprite hidden");
            }
            if (go.GetComponent<AudioSource>() is { isPlaying: true } audio)
            {
                s.Append($" plays {audio.clip.name}");
            }
            void Floats(Dictionary<string, float> floats) => floats.ToList().ForEach(f => s.Append($" {f.Key} {f.Value:F2}"));
            if (go.GetComponent<Animator>() is Animator animator)
            {
                Floats(animator.floats);
            }
            if (go.GetComponent<MeshRenderer>() is MeshRenderer r)
            {
                s.Append($" material alpha {r.material.color.a:F2}");
                Floats(r.material.floats);
            }
            Gizmos.lines.Clear();
            go.GetComponents<MonoBehaviour>().ToList().ForEach(m => m.Send("OnDrawGizmos"));
            Gizmos.lines.ForEach(l => s.Append($" gizmo {l}"));
            s.Append('\n');
        }
        return s.ToString();
    }
}
