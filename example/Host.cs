using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part for a player: builds and starts the scene, then turns each command into
/// frames, clicks, drags and key presses, and prints what the screen shows.
/// </summary>
public class Host
{
    /// <summary>
    /// Builds the scene and starts it; a seed makes the game's random rolls repeatable.
    /// </summary>
    public static Host Start(int? seed = null)
    {
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        SceneBuilder.Build();
        Engine.StartScene();
        return new Host();
    }

    public bool Quit { get { return Application._quitRequested; } }

    /// <summary>
    /// Runs one command line; "#" starts a comment.
    /// </summary>
    public void Run(string line)
    {
        int hash = line.IndexOf(" #", StringComparison.Ordinal);
        line = (line.StartsWith("#") ? "" : hash >= 0 ? line.Substring(0, hash) : line).Trim();
        if (line.Length == 0)
        {
            return;
        }
        try
        {
            Execute(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e)
        {
            // As in the engine, a script's exception is logged and the game goes on.
            Console.WriteLine("exception: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message);
        }
        Engine.FlushDestroyed();
    }

    void Execute(string[] words)
    {
        switch (words[0])
        {
            case "click" when words.Length == 2:
                Click(words[1]);
                break;
            case "drag" when words.Length == 3:
                Drag(words[1], words[2]);
                break;
            case "key" when words.Length == 2 && words[1] == "escape":
                Input.PressKey(KeyCode.Escape);
                Engine.Frame();
                break;
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Wait(seconds);
                break;
            case "show":
                Console.Write(Show(words.Length > 1 ? words[1] : null));
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(" ", words) + " (click PATH, drag FROM TO, key escape, wait SECONDS, show [PATH])");
                break;
        }
    }

    public void Wait(float seconds)
    {
        int frames = (int)Math.Round(seconds / Engine.FrameSeconds);
        for (int i = 0; i < frames && !Quit; i++)
        {
            Engine.Frame();
        }
    }

    /// <summary>
    /// Finds an object by path from a root; a segment "#N" is the N-th child.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Trim('/').Split('/');
        GameObject current = Engine.Roots().FirstOrDefault(g => g.name == parts[0]);
        for (int i = 1; i < parts.Length && current; i++)
        {
            Transform t = current.transform;
            if (parts[i].StartsWith("#") && int.TryParse(parts[i].Substring(1), out int index))
            {
                current = index < t.childCount ? t.GetChild(index).gameObject : null;
            }
            else
            {
                current = t.Find(parts[i]) ? t.Find(parts[i]).gameObject : null;
            }
        }
        return current;
    }

    /// <summary>
    /// Refuses a click on an object that is not active, or whose button or a CanvasGroup above it
    /// is not interactable.
    /// </summary>
    public bool Click(string path)
    {
        GameObject target = Find(path);
        Button button = target ? target.GetComponent<Button>() : null;
        string refusal = !target ? "no object" : !target.activeInHierarchy ? "not active" : button == null ? "not a button"
            : !button.interactable || !GroupsInteractable(target.transform) ? "not interactable" : null;
        if (refusal != null)
        {
            Console.WriteLine("click " + path + ": " + refusal);
            return false;
        }
        button.onClick.Invoke();
        return true;
    }

    static bool GroupsInteractable(Transform t)
    {
        for (; t; t = t.parent)
        {
            CanvasGroup group = t.GetComponent<CanvasGroup>();
            if (group != null && !group.interactable)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Begin-drag on FROM, the pointer moved onto TO, drop on the nearest drop handler up from TO,
    /// end-drag on FROM.
    /// </summary>
    public bool Drag(string fromPath, string toPath)
    {
        GameObject from = Find(fromPath);
        GameObject to = Find(toPath);
        if (!from || !to || !from.activeInHierarchy || !to.activeInHierarchy)
        {
            Console.WriteLine("drag " + fromPath + " " + toPath + ": " + (!from || !from.activeInHierarchy ? fromPath : toPath) + " is not there");
            return false;
        }
        PointerEventData data = new PointerEventData();
        ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(from, data, (h, d) => h.OnBeginDrag((PointerEventData)d));
        Input.mousePosition = to.transform.position;
        ExecuteEvents.ExecuteHierarchy<IDragHandler>(from, data, (h, d) => h.OnDrag((PointerEventData)d));
        ExecuteEvents.ExecuteHierarchy<IDropHandler>(to, data, (h, d) => h.OnDrop((PointerEventData)d));
        ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(from, data, (h, d) => h.OnEndDrag((PointerEventData)d));
        return true;
    }

    /// <summary>
    /// Lists every active object under the path (all when none is given) with what it shows.
    /// </summary>
    public string Show(string path = null)
    {
        StringBuilder text = new StringBuilder();
        if (path == null)
        {
            foreach (GameObject root in Engine.Roots())
            {
                ShowTree(root, root.name, text);
            }
        }
        else
        {
            GameObject target = Find(path);
            if (target && target.activeInHierarchy)
            {
                ShowTree(target, path.Trim('/'), text);
            }
            else
            {
                text.AppendLine(path + ": not shown");
            }
        }
        return text.ToString();
    }

    static void ShowTree(GameObject go, string path, StringBuilder text)
    {
        if (!go.activeSelf)
        {
            return;
        }
        List<string> parts = new List<string> { path };
        foreach (Component c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t:
                    parts.Add("text=\"" + t.text.Replace("\n", "\\n") + "\"");
                    break;
                case TextMeshProUGUI t:
                    parts.Add("text=\"" + t.text.Replace("\n", "\\n") + "\"");
                    break;
                case Image i:
                    parts.Add("image=" + (i.sprite ? i.sprite.name : "-") + (i.fillAmount < 1 ? " fill=" + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "") + (i.enabled ? "" : " (off)"));
                    break;
                case Button b:
                    parts.Add(b.interactable && GroupsInteractable(go.transform) ? "button" : "button (not interactable)");
                    break;
                case Animator a when a._lastTrigger != null:
                    parts.Add("anim=" + a._lastTrigger);
                    break;
            }
        }
        parts.Add("at " + go.transform.position);
        text.AppendLine(string.Join("  ", parts));
        for (int i = 0; i < go.transform.childCount; i++)
        {
            Transform child = go.transform.GetChild(i);
            bool shared = Enumerable.Range(0, go.transform.childCount).Count(k => go.transform.GetChild(k).name == child.name) > 1;
            ShowTree(child.gameObject, path + "/" + (shared ? "#" + i : child.name), text);
        }
    }
}
