// The start: plays the Unity player's part. It registers each scene's builder, loads the first
// scene, runs the frame loop and reads typed commands, one a line, from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Program
{
    /// <summary>Registers every scene under its build index.</summary>
    public static void RegisterScenes()
    {
        // These names are the ones Host.Load and the load command accept; "Loading" is the default
        // start.
        Host.Register("Loading", MenuScenes.Loading);
        Host.Register("Menu", MenuScenes.Menu);
        Host.Register("Gameplay", GameplayScene.Build);
        Host.Register("Demo", StandaloneScenes.Demo);
        Host.Register("MiniMap", StandaloneScenes.MiniMap);
        Host.Register("Rts", StandaloneScenes.Rts);
        Host.Register("Tween", StandaloneScenes.Tween);
        Host.Register("Inventory", StandaloneScenes.Inventory);
        Host.Register("Look", StandaloneScenes.Look);
    }

    public static void Main(string[] args)
    {
        RegisterScenes();
        // A first argument names the start scene, else Loading; one frame runs before the first
        // command is read.
        Host.Load(args.Length > 0 ? args[0] : "Loading");
        Host.Frame();
        // scene starts null, so the first pass always prints the active scene's name.
        string line, scene = null;
        while (!Host.QuitRequested)
        {
            Debug.Flush();
            // The left side is read before scene is reassigned, so a line is printed only when the
            // active scene has changed since the last command, e.g. after "load Menu".
            if (scene != (scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)) Console.WriteLine("[scene " + scene + "]");
            // End of input leaves the loop without a quit request, so "Application quit" is not
            // printed then.
            if ((line = Console.ReadLine()) == null) break;
            // Blank lines and lines whose first character is # are skipped and not echoed.
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line.Trim());
            // Any exception from a command, such as an unknown object or a bad number, prints as
            // "! message" and reading goes on.
            try { Run(Words(line)); }
            catch (Exception e) { Console.WriteLine("! " + e.Message); }
        }
        if (Host.QuitRequested) Console.WriteLine("Application quit");
    }

    /// <summary>A command's words; "quoted words" stay one (an object name with spaces).</summary>
    public static string[] Words(string line) =>
        System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();

    /// <summary>Runs one typed command.</summary>
    public static void Run(string[] c)
    {
        // Numbers parse with the invariant culture, so "1.5" reads the same on any locale; a
        // missing argument throws, and Main reports it.
        float F(int i) => float.Parse(c[i], System.Globalization.CultureInfo.InvariantCulture);
        switch (c[0])
        {
            case "send":
                // Words after the method name are joined back into one string argument, or null
                // when there are none; one frame then runs.
                Active(c[1]).SendMessage(c[2], c.Length > 3 ? string.Join(" ", c.Skip(3)) : null);
                Host.Frame();
                break;
            case "click":
                // The rest of the line is the object name, so names with spaces work unquoted; an
                // object without a Button throws, and a non-interactable one is reported, not
                // clicked.
                Button b = Active(Rest(c)).GetComponent<Button>();
                if (b.interactable) b.onClick.Invoke();
                else Console.WriteLine(Rest(c) + " is not interactable");
                Host.Frame();
                break;
            case "wait": Host.Run(F(1)); break;
            // axis only sets input and runs no frame; touch and mouse add input and then run one
            // frame.
            case "axis": Input.SetAxis(c[1], F(2)); break;
            case "touch": Input.AddTouch(Enum.Parse<TouchPhase>(c[1], true), F(2), F(3)); Host.Frame(); break;
            case "mouse": Input.Click(F(1), F(2)); Host.Frame(); break;
            case "move": Any(c[1]).transform.position = new Vector3(F(2), F(3), F(4)); break;
            case "show": Console.WriteLine(Show(Any(Rest(c)))); break;
            case "prefs":
                foreach (var kv in PlayerPrefs.All) Console.WriteLine(kv.Key + " = " + kv.Value);
                break;
            case "load": Host.Load(c[1]); Host.Frame(); break;
            case "quit": Application.Quit(); break;
            default: Console.WriteLine("commands: send click wait axis touch mouse move show prefs load quit"); break;
        }
    }

    static string Rest(string[] c) => string.Join(" ", c.Skip(1));

    /// <summary>
    /// Finds active objects only; Any falls back to scanning Host.Objects so inactive ones are
    /// found too.
    /// </summary>
    static GameObject Active(string name) => GameObject.Find(name) ?? throw new Exception("no active object " + name);

    /// <summary>An object by name or path, inactive ones too.</summary>
    public static GameObject Any(string path) =>
        GameObject.Find(path) ?? Host.Objects.FirstOrDefault(g => Is(g.transform, path.Split('/'))) ?? throw new Exception("no object " + path);

    /// <summary>
    /// Matches the path from its end: the last part must be t's name and each earlier part the next
    /// parent up, so "Canvas/MainScreen" matches a MainScreen whose parent is Canvas, wherever
    /// Canvas sits.
    /// </summary>
    static bool Is(Transform t, string[] path)
    {
        for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
            if (t == null || t.name != path[i]) return false;
        return true;
    }

    /// <summary>What the player would see of an object and its components.</summary>
    public static string Show(GameObject go)
    {
        var s = new System.Text.StringBuilder();
        s.Append($"{go.name}: active={go.activeInHierarchy} position={go.transform.position} rotation={go.transform.eulerAngles}");
        // Cases are tried in order and the first matching type wins; a component matching none
        // prints nothing.
        foreach (Component c in go.GetComponents<Component>())
            switch (c)
            {
                case Text t: s.Append($"\n  Text \"{t.text}\""); break;
                // overrideSprite is shown when set, otherwise sprite.
                case Image i: s.Append($"\n  Image fill={i.fillAmount:F2} sprite={i.overrideSprite ?? i.sprite} enabled={i.enabled}"); break;
                case Button b: s.Append($"\n  Button interactable={b.interactable}"); break;
                case Scrollbar sb: s.Append($"\n  Scrollbar value={sb.value:F2}"); break;
                case Animator a:
                    s.Append($"\n  Animator enabled={a.enabled} speed={a.speed} {string.Join(" ", a.parameters.Select(p => p.Key + "=" + p.Value))} triggers=[{string.Join(",", a.triggers)}]");
                    break;
                case AudioSource au:
                    s.Append($"\n  AudioSource enabled={au.enabled} playing={au.isPlaying} clip={au.clip} loop={au.loop} played=[{string.Join(",", au.played)}]");
                    break;
                case NavMeshAgent n: s.Append($"\n  NavMeshAgent enabled={n.enabled} destination={n.destination}"); break;
                case Renderer r: s.Append($"\n  {r.GetType().Name} enabled={r.enabled}"); break;
                // This catch-all comes last because Text, Image, Button and Scrollbar derive from
                // MonoBehaviour in Unity UI.
                case MonoBehaviour m: s.Append($"\n  {m.GetType().Name} enabled={m.enabled}"); break;
            }
        return s.ToString();
    }
}
