/*
 * Runs a text script against a live scene: Execute splits each line on spaces and maps the first
 * word to pointer input, key presses, pause and resume, opening a Resources prefab, or printing a
 * snapshot of the scene. Start must run before any command, because it resets EngineHost,
 * registers the scenes, loads game data and sets the current level before the first scene loads.
 * Pointer commands turn a named active object's world position into screen space through the main
 * camera. They raise the press, drag and release callbacks in the same order a real touch would,
 * with EngineHost.Frame calls in between. Send delivers each callback to the nearest transform,
 * starting at the target and walking up, that has an enabled handler.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Runner
{
    /// <summary>
    /// Length of the move phase of a drag in seconds; Drag turns it into a fixed count of steps.
    /// </summary>
    const float DragTime = 0.5f;

    readonly TextWriter m_output;

    public Runner(TextWriter output)
    {
        m_output = output;
    }

    public static void Start(string firstScene)
    {
        EngineHost.Reset();
        Scenes.Register();
        GameData.Instance.loadDatas();
        // Level ids are one-based: a scene at index 0 of LevelScenes gives id 1, and a scene not
        // in the list gives -1 + 1 = 0.
        GameData.Instance.CurrentLevelId = Array.IndexOf(MySceneManager.LevelScenes, firstScene) + 1;
        EngineHost.LoadScene(firstScene);
    }

    public void Execute(string line)
    {
        // RemoveEmptyEntries lets words be separated by several spaces; a blank or all-space line
        // does nothing.
        var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            // Arguments are read by position, so a command missing a word throws
            // IndexOutOfRangeException rather than running with a default.
            case "wait":
                EngineHost.Run(Number(words[1]));
                break;
            case "click":
                Click(Find(words[1]));
                break;
            case "drag":
                // The drop point is the current world position of a second named object; an
                // optional fourth word sets the seconds to hold before release, for example "drag
                // Plaster Leg 1".
                Drag(Find(words[1]), Find(words[2]).transform.position, words.Length > 3 ? Number(words[3]) : 0);
                break;
            case "hold":
                Hold(Find(words[1]), Number(words[2]));
                break;
            case "key":
                // Enum.Parse is case-sensitive here and throws ArgumentException for a name that
                // KeyCode does not define.
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                EngineHost.Frame();
                break;
            case "pause":
                EngineHost.ApplicationPause(true);
                break;
            case "resume":
                EngineHost.ApplicationPause(false);
                break;
            case "open":
                Open(words[1]);
                break;
            case "show":
                m_output.Write(Show());
                break;
            default:
                m_output.WriteLine("unknown command: " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same on every system locale.
    /// </summary>
    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// GameObject.Find only sees active objects; throwing here makes a script stop at the missing
    /// name instead of failing later on null.
    /// </summary>
    public static GameObject Find(string name)
    {
        var found = GameObject.Find(name);
        if (found == null)
        {
            throw new ArgumentException("no active object " + name);
        }
        return found;
    }

    static Vector3 ScreenOf(Vector3 world)
    {
        return Camera.main.WorldToScreenPoint(world);
    }

    /// <summary>
    /// Walks from the target up through its parents and stops at the first transform that has at
    /// least one enabled MonoBehaviour implementing T. All of those handlers are called, and
    /// handlers further up are skipped. If no transform on the path has one, nothing is called.
    /// </summary>
    static void Send<T>(GameObject target, Action<T> call) where T : class
    {
        for (var t = target.transform; t != null; t = t.parent)
        {
            var handlers = t.GetComponents<MonoBehaviour>().Where(c => c is T && c.enabled).Cast<T>().ToList();
            if (handlers.Count > 0)
            {
                handlers.ForEach(call);
                return;
            }
        }
    }

    static PointerEventData Pointer(Vector3 position, Vector3 press, Vector3 delta)
    {
        return new PointerEventData { position = position, pressPosition = press, delta = delta };
    }

    /// <summary>
    /// A tap at the object's screen point: the press and OnMouseDown, one frame, then the release
    /// followed by click, and one more frame so reactions to the click can run.
    /// </summary>
    public static void Click(GameObject target)
    {
        var position = ScreenOf(target.transform.position);
        EngineHost.SetMouse(position, true);
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(Pointer(position, position, Vector3.zero)));
        EngineHost.SendMessage(target, "OnMouseDown");
        EngineHost.Frame();
        EngineHost.SetMouse(position, false);
        Send<IPointerUpHandler>(target, h => h.OnPointerUp(Pointer(position, position, Vector3.zero)));
        Send<IPointerClickHandler>(target, h => h.OnPointerClick(Pointer(position, position, Vector3.zero)));
        EngineHost.Frame();
    }

    public static void Drag(GameObject target, Vector3 worldEnd, float holdSeconds = 0)
    {
        var start = ScreenOf(target.transform.position);
        var end = ScreenOf(worldEnd);
        EngineHost.SetMouse(start, true);
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(Pointer(start, start, Vector3.zero)));
        EngineHost.SendMessage(target, "OnMouseDown");
        Send<IBeginDragHandler>(target, h => h.OnBeginDrag(Pointer(start, start, Vector3.zero)));
        EngineHost.Frame();
        // 0.5 s × 30 = 15 steps; step i sits at i/15 of the way, so step 15 lands exactly on the
        // end point, and each delta is the move since the previous step.
        var steps = (int)(DragTime * 30);
        var last = start;
        for (int i = 1; i <= steps; i++)
        {
            var position = start + (end - start) * ((float)i / steps);
            EngineHost.SetMouse(position, true);
            Send<IDragHandler>(target, h => h.OnDrag(Pointer(position, start, position - last)));
            last = position;
            EngineHost.Frame();
        }
        EngineHost.Run(holdSeconds);
        EngineHost.SetMouse(end, false);
        // End-drag is sent before pointer-up, and both report the original press position.
        Send<IEndDragHandler>(target, h => h.OnEndDrag(Pointer(end, start, Vector3.zero)));
        Send<IPointerUpHandler>(target, h => h.OnPointerUp(Pointer(end, start, Vector3.zero)));
        EngineHost.Frame();
    }

    public static void Hold(GameObject target, float seconds)
    {
        var position = ScreenOf(target.transform.position);
        EngineHost.SetMouse(position, true);
        Send<IPointerDownHandler>(target, h => h.OnPointerDown(Pointer(position, position, Vector3.zero)));
        EngineHost.SendMessage(target, "OnMouseDown");
        EngineHost.Run(seconds);
        EngineHost.SetMouse(position, false);
        Send<IPointerUpHandler>(target, h => h.OnPointerUp(Pointer(position, position, Vector3.zero)));
        EngineHost.Frame();
    }

    /// <summary>
    /// Resources.Load returns null for an unknown path, which makes Instantiate throw. Passing
    /// false to SetParent keeps the prefab's local layout under TopCanvas. A view with a PopView is
    /// deactivated first and then handed to show at its current position.
    /// </summary>
    public static GameObject Open(string path)
    {
        var view = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(path));
        view.transform.SetParent(Find("TopCanvas").transform, false);
        var popView = view.GetComponent<PopView>();
        if (popView != null)
        {
            view.SetActive(false);
            popView.show(view.transform.position);
        }
        EngineHost.Frame();
        return view;
    }

    public static string Show()
    {
        var text = new StringBuilder();
        text.AppendLine("Active scene: " + SceneManager.GetActiveScene().name);
        text.AppendLine(string.Format("Progress: levels available {0}, level to complete {1}, completions {2}, best height {3}",
            GameData.Instance.MaxAvailableId, GameData.Instance.ToCompleteId, GameData.Instance.LevelCompleteTimes, GameData.Instance.MaxScore));
        foreach (var root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            Tree(root.transform, 0, text);
        }
        // Lists the clip name of every AudioSource on the AudioManager object that is playing at
        // this moment.
        var sounds = AudioManager.Instance.GetComponents<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name);
        text.AppendLine("Sounds: " + string.Join(", ", sounds));
        return text.ToString();
    }

    /// <summary>
    /// Writes one line per node, indented two spaces per depth, and adds any Text in quotes and any
    /// sprite name in brackets. For example, a child of a root prints as "  Bed [Bed]". A node
    /// whose own activeSelf is false is skipped together with its whole subtree.
    /// </summary>
    static void Tree(Transform node, int depth, StringBuilder text)
    {
        if (!node.gameObject.activeSelf)
        {
            return;
        }
        var details = new List<string>();
        var label = node.GetComponent<Text>();
        if (label != null)
        {
            details.Add("\"" + label.text + "\"");
        }
        var image = node.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            details.Add("[" + image.sprite.name + "]");
        }
        var sprite = node.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.sprite != null)
        {
            details.Add("[" + sprite.sprite.name + "]");
        }
        text.Append(' ', depth * 2).Append(node.name);
        if (details.Count > 0)
        {
            text.Append(' ').Append(string.Join(" ", details));
        }
        text.AppendLine();
        for (int i = 0; i < node.childCount; i++)
        {
            Tree(node.GetChild(i), depth + 1, text);
        }
    }
}
