/*
 * Turns one typed line into an action on the running game and returns the text to print, or null
 * when there is nothing to say. Input commands set simulated mouse, touch or key state, advance
 * the game through Engine, then clear that state again. Output commands list the active scene's
 * visible objects and sound sources, or every stored preference. Objects are located through Find,
 * which walks the hierarchies of the active roots. A command that reads a word past the end of the
 * line reports a missing argument instead of failing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The typed commands: wait, click, tap, touches, key, send, screen, prefs, quit. Each returns what it prints.
/// </summary>
public static class Commands
{
    public static string Execute(string line)
    {
        // Only spaces separate words, and repeated spaces collapse, so "click  Skip 2" gives three
        // words.
        string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are treated as comments and print nothing.
        if (words.Length == 0 || words[0].StartsWith("#")) return null;
        try
        {
            switch (words[0])
            {
                case "wait": Engine.Run(Number(words[1])); return null;
                // The optional third word is a hold time; without it the hold is 0, which means a
                // single frame.
                case "click": return Click(words[1], words.Length > 2 ? Number(words[2]) : 0);
                case "tap": Tap(new Vector2(Number(words[1]), Number(words[2]))); return null;
                case "touches": Touches((int)Number(words[1]), words.Length > 2 ? Number(words[2]) : 0); return null;
                case "key": return Key(words[1], words.Length > 2 ? Number(words[2]) : 0);
                // The optional fourth word is parsed by Value; without it the method is sent a
                // null argument.
                case "send": return Send(words[1], words[2], words.Length > 3 ? Value(words[3]) : null);
                case "screen": return Screen();
                case "prefs": return Prefs();
                case "quit": Application.Quit(); return null;
                default: return "unknown command: " + words[0];
            }
        }
        catch (IndexOutOfRangeException)
        {
            // Reached when a command reads a word that is not there, for example "tap 10" with no
            // y.
            return "missing argument: " + line.Trim();
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same way whatever the device's locale.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static object Value(string s)
    {
        int i;
        float f;
        // An integer is tried first, so "3" is sent as an int, "3.5" as a float and "abc" as a
        // string.
        if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        return s;
    }

    #region Objects

    /// <summary>The active root objects of every loaded scene, kept ones included.</summary>
    static List<GameObject> Roots()
    {
        List<GameObject> roots = new List<GameObject>();
        // FindObjectsOfType returns only active objects, so an inactive root and everything under
        // it are never found.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            if (t.parent == null) roots.Add(t.gameObject);
        return roots;
    }

    public static string PathOf(Transform t)
    {
        // Recursive, with names joined by "/" from the root, for example "Skip/SkipButton".
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>An active object by its path from a root, or by its name when only one active object has it.</summary>
    public static GameObject Find(string path)
    {
        List<GameObject> named = new List<GameObject>();
        foreach (GameObject root in Roots())
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                // An exact path match returns at once, while plain name matches are collected so
                // that a name shared by two objects yields null.
                if (PathOf(t) == path) return t.gameObject;
                if (t.name == path) named.Add(t.gameObject);
            }
        return named.Count == 1 ? named[0] : null;
    }

    #endregion

    #region Input

    /// <summary>
    /// A tap on the object, or a press held for the given seconds: on a UI object its pointer handlers and button,
    /// else a mouse press and release over its collider.
    /// </summary>
    static string Click(string path, float seconds)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object " + path;
        Collider2D collider = go.GetComponent<Collider2D>();
        // The UI route is used for RectTransforms, for objects without a 2D collider, and whenever
        // there is no main camera to project through.
        if (go.transform is RectTransform || collider == null || Camera.main == null)
        {
            bool handled = UIPointer.Press(go);
            Hold(seconds);
            // The release is sent even if the press found no handler, and either step having a
            // handler counts as a click.
            handled |= UIPointer.Release(go);
            // One more frame after the release lets scripts react to it before the command
            // returns.
            Engine.Frame();
            return handled ? null : "nothing to click on " + path;
        }
        // The press lands at the collider's bounds centre, projected to screen pixels.
        Input.mousePosition = Camera.main.WorldToScreenPoint(collider.bounds.center);
        Input.SetMouseButton(0, true);
        Hold(seconds);
        Input.SetMouseButton(0, false);
        Engine.Frame();
        return null;
    }

    static void Hold(float seconds)
    {
        // A hold of 0 still advances one frame, so the pressed state is seen at least once.
        if (seconds > 0) Engine.Run(seconds);
        else Engine.Frame();
    }

    /// <summary>A touch and a mouse press at a screen point for one frame, then the release.</summary>
    static void Tap(Vector2 point)
    {
        Input.mousePosition = point;
        Input.SetMouseButton(0, true);
        // Mouse and touch are both set, so code reading either one sees the tap: a Began frame, an
        // Ended frame, then no touches at all.
        Input.SetTouches(new Touch { position = point, phase = TouchPhase.Began });
        Engine.Frame();
        Input.SetMouseButton(0, false);
        Input.SetTouches(new Touch { position = point, phase = TouchPhase.Ended });
        Engine.Frame();
        Input.SetTouches();
    }

    /// <summary>Several fingers on the screen at once, for one frame or held for the given seconds, then lifted.</summary>
    static void Touches(int count, float seconds)
    {
        // The touches are default structs, so only their count matters to the code that reads
        // them.
        Input.SetTouches(new Touch[count]);
        Hold(seconds);
        Input.SetTouches();
        Engine.Frame();
    }

    static string Key(string name, float seconds)
    {
        KeyCode key;
        // Matching ignores case, so "escape" gives KeyCode.Escape.
        if (!Enum.TryParse(name, true, out key)) return "unknown key " + name;
        Input.SetKey(key, true);
        if (seconds > 0) Engine.Run(seconds);
        else Engine.Frame();
        Input.SetKey(key, false);
        Engine.Frame();
        return null;
    }

    static string Send(string path, string method, object argument)
    {
        GameObject go = Find(path);
        if (go == null) return "no active object " + path;
        go.SendMessage(method, argument);
        return null;
    }

    #endregion

    #region Output

    /// <summary>The active scene, then each active object that shows something, and each of its sound sources that has a clip.</summary>
    static string Screen()
    {
        StringBuilder sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name);
        foreach (GameObject root in Roots())
            foreach (Transform t in root.GetComponentsInChildren<Transform>())
            {
                string shown = Shown(t.gameObject);
                // Shown starts with a space, giving lines such as "Sun: [sun]".
                if (shown.Length > 0) sb.Append('\n').Append(PathOf(t)).Append(':').Append(shown);
                foreach (AudioSource source in t.GetComponents<AudioSource>())
                    if (source.clip != null)
                        sb.Append('\n').Append(PathOf(t)).Append(": ").Append(source.clip.name)
                            .Append(source.isPlaying ? " (playing" : " (stopped").Append(source.mute ? ", muted)" : ")");
            }
        return sb.ToString();
    }

    static string Shown(GameObject go)
    {
        StringBuilder sb = new StringBuilder();
        Text text = go.GetComponent<Text>();
        if (text != null && text.enabled) sb.Append(" \"").Append(text.text).Append('"');
        TextMesh mesh = go.GetComponent<TextMesh>();
        if (mesh != null) sb.Append(" \"").Append(mesh.text).Append('"');
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled && image.sprite != null) sb.Append(" [").Append(image.sprite.name).Append(']');
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null) sb.Append(" [").Append(sprite.sprite.name).Append(']');
        Button button = go.GetComponent<Button>();
        // A button is listed even when it is not interactable, and the text says so.
        if (button != null) sb.Append(button.IsInteractable() ? " (button)" : " (button, not interactable)");
        sb.Append(GUILayout.LaidOut(go));
        return sb.ToString();
    }

    static string Prefs()
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, object> pair in PlayerPrefs.All)
        {
            if (sb.Length > 0) sb.Append('\n');
            // Invariant culture makes floats print with a dot, one "key = value" per line.
            sb.Append(pair.Key).Append(" = ").Append(Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
        }
        return sb.ToString();
    }

    #endregion
}
