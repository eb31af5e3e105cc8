// Stand-in for the Unity player: starts the game as Unity would, builds each scene's objects
// (Scenes*.cs) and runs frames, driven by typed or piped commands (see the README).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected && line.Trim().Length > 0) Console.WriteLine("> " + line.Trim());
            if (!Run(line)) return;
        }
        Engine.Quit();
    }

    /// <summary>Registers the scenes and prefabs, then boots the game (scene 0) and runs its first frame.</summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.Boot(typeof(MainManager).Assembly);
        Engine.RunFrame();
    }

    /// <summary>Runs one command; false when the player should stop.</summary>
    public static bool Run(string line)
    {
        var args = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0 || args[0].StartsWith("#")) return true;
        string arg1 = args.Length > 1 ? args[1] : null;
        switch (args[0])
        {
            case "show": Show(); return true;
            case "click": Click(arg1); break;
            case "tap": Engine.Touch(TouchPhase.Began, new Vector2(Screen.width / 2f, Screen.height / 2f)); break;
            case "touch":
                Engine.Touch((TouchPhase)Enum.Parse(typeof(TouchPhase), arg1, true),
                    new Vector2(float.Parse(args[2], CultureInfo.InvariantCulture), float.Parse(args[3], CultureInfo.InvariantCulture)));
                break;
            case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg1, true)); break;
            case "enter": case "exit": Trigger(arg1, args[0] == "enter"); break;
            case "send": Send(arg1, args[2], args.Length > 3 ? string.Join(" ", args.Skip(3)) : ""); break;
            case "frames": Engine.RunFrames(int.Parse(arg1)); return true;
            case "wait": Engine.RunFrames((int)Math.Round(float.Parse(arg1, CultureInfo.InvariantCulture) * 60)); return true;
            case "pause": Engine.ApplicationPause(true); break;
            case "resume": Engine.ApplicationPause(false); break;
            case "quit": Engine.Quit(); return false;
            default:
                Console.WriteLine("[player] commands: show, click NAME, tap, touch PHASE X Y, key NAME, enter NAME, exit NAME, "
                    + "send OBJECT METHOD [ARG], frames N, wait SECONDS, pause, resume, quit");
                return true;
        }
        Engine.RunFrame();
        return true;
    }

    /// <summary>
    /// Presses NAME as a finger would: its uGUI Button, NGUI UIButton or pointer-down handler.
    /// uGUI needs an active EventSystem in the object's own scene (a scene added over another brings its own).
    /// </summary>
    static void Click(string name)
    {
        var go = GameObject.Find(name);
        if (go == null || go.GetComponentsInParent<Canvas>().Any(c => !c.enabled)) { Console.WriteLine("[player] no visible object " + name); return; }
        var button = go.GetComponent<Button>();
        var nguiButton = go.GetComponent<UIButton>();
        var handlers = go.GetComponents<IPointerDownHandler>();
        var eventSystem = Engine.Objects.Where(o => o.scene == go.scene && o.activeInHierarchy)
            .Select(o => o.GetComponent<EventSystem>()).FirstOrDefault(e => e != null && e.enabled);
        if ((button != null || handlers.Length > 0) && eventSystem == null)
            Console.WriteLine("[player] no active event system for " + name);
        else if (button != null && button.isActiveAndEnabled && button.interactable) button.onClick.Invoke();
        else if (button == null && nguiButton != null && nguiButton.isEnabled) EventDelegate.Execute(nguiButton.onClick);
        else if (button == null && nguiButton == null && handlers.Length > 0)
            foreach (var h in handlers) h.OnPointerDown(new PointerEventData(eventSystem));
        else Console.WriteLine("[player] " + name + " does not respond");
    }

    /// <summary>The physics part: the ball (tagged MainBall) enters or leaves the trigger NAME.</summary>
    static void Trigger(string name, bool enter)
    {
        var target = GameObject.Find(name);
        var ball = GameObject.FindWithTag("MainBall");
        if (target == null || ball == null) { Console.WriteLine("[player] no active " + (ball == null ? "ball" : name)); return; }
        target.SendMessage(enter ? "OnTriggerEnter2D" : "OnTriggerExit2D", ball.GetComponent<Collider2D>());
    }

    /// <summary>A message from the native plugin (UnitySendMessage); a hidden object is reached too.</summary>
    static void Send(string name, string method, string arg)
    {
        var go = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null) Console.WriteLine("[player] no object " + name);
        else go.SendMessage(method, arg);
    }

    /// <summary>Prints the loaded scenes, the BGM playing and each active object that shows something.</summary>
    static void Show()
    {
        var scenes = Enumerable.Range(0, UnityEngine.SceneManagement.SceneManager.sceneCount)
            .Select(i => UnityEngine.SceneManagement.SceneManager.GetSceneAt(i).name);
        Console.WriteLine("scenes: " + string.Join(", ", scenes));
        var bgm = Engine.Objects.SelectMany(o => o.GetComponents<AudioSource>()).FirstOrDefault(a => a.loop && a.isPlaying);
        Console.WriteLine("bgm: " + (bgm == null ? "none" : bgm.clip.name));
        foreach (var go in Engine.Objects)
        {
            if (!go.activeInHierarchy || go.transform.lossyScale.x == 0f || go.GetComponentsInParent<Canvas>().Any(c => !c.enabled)) continue;
            var shown = go.GetComponents<Behaviour>().Where(b => b.enabled).Select(Describe).Where(s => s != null).ToList();
            if (shown.Count > 0) Console.WriteLine("  " + Path(go.transform) + ": " + string.Join(", ", shown));
        }
        foreach (var label in Engine.GUILabels) Console.WriteLine("  gui: \"" + label + "\"");
    }

    static string Describe(Behaviour b)
    {
        switch (b)
        {
            case Text t: return "\"" + t.text + "\"";
            case UILabel l: return l.alpha > 0 ? "\"" + l.text + "\"" : null;
            case UISprite s: return s.alpha > 0 ? "sprite " + s.spriteName : null;
            case Image i: return i.sprite != null ? "sprite " + i.sprite.name : null;
            case SpriteRenderer r: return r.sprite != null ? "sprite " + r.sprite.name : null;
            case Button u: return u.interactable ? "button" : "button (not interactable)";
            case UIButton n: return n.isEnabled ? "button" : "button (disabled)";
            default: return null;
        }
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
