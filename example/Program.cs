/*
 * Runs a text-driven session against the game's scenes. Main calls Start to register the scenes,
 * load the first one and run a tenth of a second of frames, then feeds each console line to
 * Execute. Execute splits the line into words, resolves the target object for the commands that
 * need one, and dispatches. Press calls a public method by reflection, Touch sends trigger or
 * collision messages, and Show prints component state. Press, Touch and key each advance one Frame
 * afterwards, so scripts react before the next command.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using EncryptStringSample;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: a console host that does Unity's part. It builds the game's scenes, runs frames and takes
/// typed commands (see README). The first argument may name another ad settings link.
/// </summary>
public static class Program
{
    /// <summary>
    /// Seconds per simulated step, passed to EngineHost for waits and for the single step after
    /// press, touch and key.
    /// </summary>
    public const float Frame = 0.02f;

    public static void Main(string[] args)
    {
        // Only the first argument is read; with none, Start gets null and the shipped settings
        // file is used.
        Start(args.Length > 0 ? args[0] : null);
        Console.WriteLine("scene: " + SceneManager.GetActiveScene().name + " (type help for the commands)");
        string line;
        // QuitRequested is checked before each read, so nothing more is read after a quit. End of
        // input makes ReadLine return null and also ends the loop. An exception from one line is
        // printed and the loop goes on.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
            try { Execute(line); } catch (Exception e) { Console.WriteLine("cannot " + line.Trim() + ": " + e.Message); }
    }

    /// <summary>Builds the scenes with the given settings link (null for the shipped file) and runs the splash's first frames.</summary>
    public static void Start(string settingsLink)
    {
        Scenes.Register(settingsLink);
        EngineHost.LoadFirstScene();
        EngineHost.Run(0.1f, Frame);
    }

    /// <summary>
    /// Active objects are ordered before inactive ones, so an active object wins when names repeat.
    /// OrderBy is stable, so ties keep the scene order. Returns null when no object has the name.
    /// </summary>
    static GameObject Find(string name) =>
        EngineHost.SceneObjects().OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault(g => g.name == name);

    /// <summary>Runs one command line; an unknown object, method or command says so.</summary>
    public static void Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces or tabs count as one separator.
        var words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # do nothing.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        // Past the last word Arg gives null, and callers supply their defaults with ??.
        string Arg(int i) => words.Length > i ? words[i] : null;
        GameObject go = null;
        if (new[] { "press", "touch", "pick", "show" }.Contains(words[0]) && (go = Find(Arg(1) ?? "")) == null)
        {
            Console.WriteLine("no object named " + Arg(1));
            return;
        }
        switch (words[0])
        {
            // Every word after the method name is rejoined with single spaces, so "press Menus Foo
            // a  b" passes "a b".
            case "press": Press(go, Arg(2), words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
            // With no number given, the wait is one second. The invariant culture makes "0.5"
            // parse the same in any locale.
            case "wait": EngineHost.Run(float.Parse(Arg(1) ?? "1", CultureInfo.InvariantCulture), Frame); break;
            case "key":
                // Parsing ignores case, and a missing key name means KeyCode.None. An unknown name
                // throws, and Main reports it.
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), Arg(2) ?? "None", true);
                // Any word other than "up", including a missing one, presses the key.
                if (Arg(1) == "up") EngineHost.ReleaseKey(key); else EngineHost.PressKey(key);
                EngineHost.Step(Frame);
                break;
            case "touch": Touch(go, Find(Arg(2) ?? ""), Arg(3) ?? "enter"); break;
            // Without a Dropdown on the object, GetComponent yields null and the assignment
            // throws, which Main reports.
            case "pick": go.GetComponent<Dropdown>().value = int.Parse(Arg(2) ?? "0"); break;
            case "list":
                Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
                foreach (var g in EngineHost.SceneObjects().Where(g => g.activeInHierarchy)) Console.WriteLine("  " + g.name);
                break;
            case "show": Show(go); break;
            case "prefs": foreach (var e in EngineHost.PlayerPrefsEntries) Console.WriteLine("  " + e.Key + " = " + e.Value); break;
            // The first word is the passphrase; all the remaining words, rejoined with spaces, are
            // the text.
            case "encrypt": Console.WriteLine(StringCipher.Encrypt(string.Join(" ", words.Skip(2)), Arg(1) ?? "")); break;
            case "decrypt": Console.WriteLine(StringCipher.Decrypt(Arg(2) ?? "", Arg(1) ?? "")); break;
            case "quit": Application.Quit(); break;
            case "help":
                Console.WriteLine("press OBJECT METHOD [ARG] | wait SECONDS | key down|up KEY | touch OBJECT OTHER [enter|stay|exit|collide]");
                Console.WriteLine("pick OBJECT INDEX | list | show OBJECT | prefs | encrypt PASS TEXT | decrypt PASS CIPHER | quit");
                break;
            default: Console.WriteLine("unknown command " + words[0]); break;
        }
    }

    static void Press(GameObject go, string methodName, string arg)
    {
        foreach (var script in go.GetComponents<MonoBehaviour>())
        {
            // Only public instance methods are found. An overloaded name makes GetMethod throw
            // AmbiguousMatchException, which Main reports.
            var method = script.GetType().GetMethod(methodName ?? "", BindingFlags.Public | BindingFlags.Instance);
            if (method == null) continue;
            var p = method.GetParameters();
            // Only the first parameter is filled, from the argument text converted with the
            // invariant culture. For example, "3" becomes the int 3.
            var args = p.Length == 0 ? new object[0] : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) };
            // An exception inside the called method is unwrapped and logged, and the frame still
            // runs.
            try { method.Invoke(script, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            EngineHost.Step(Frame);
            // Only the first component that has the method is called.
            return;
        }
        Console.WriteLine("no public method " + methodName + " on " + go.name);
    }

    static void Touch(GameObject go, GameObject other, string how)
    {
        // If the other object has no Collider, one is added. If Find returned null, the command
        // stops with a message.
        var collider = other ? other.GetComponent<Collider>() ?? other.AddComponent<Collider>() : null;
        if (collider == null) { Console.WriteLine("no other object to touch with"); return; }
        // "collide" wraps the collider in a Collision for OnCollisionEnter. Any other word is
        // capitalised into the trigger name, e.g. "stay" gives OnTriggerStay. DontRequireReceiver
        // avoids an error when no script handles the message.
        if (how == "collide") go.SendMessage("OnCollisionEnter", new Collision(collider), SendMessageOptions.DontRequireReceiver);
        else go.SendMessage("OnTrigger" + char.ToUpper(how[0]) + how.Substring(1), collider, SendMessageOptions.DontRequireReceiver);
        EngineHost.Step(Frame);
    }

    static void Show(GameObject go)
    {
        var t = go.transform;
        Console.WriteLine(go.name + ": active " + go.activeInHierarchy + ", position " + t.position + ", rotation " + t.eulerAngles);
        // Passing true includes inactive children.
        foreach (var c in go.GetComponentsInChildren<Component>(true))
        {
            // Each component is matched against the first type test that fits. Types not listed
            // give null and are not printed.
            string state = c is Text text ? "text \"" + text.text + "\"" : c is Image img ? "fill " + img.fillAmount.ToString("F2", CultureInfo.InvariantCulture) + ", enabled " + img.enabled
                : c is Button b ? "interactable " + b.interactable : c is Dropdown d ? "value " + d.value : c is RawImage r ? "texture " + (r.texture ? r.texture.width + "x" + r.texture.height : "none")
                : c is Rigidbody rb ? "velocity " + rb.velocity : c is ParticleSystem ps ? "particles " + ps.particleCount : null;
            if (state != null) Console.WriteLine("  " + c.name + " " + c.GetType().Name + ": " + state);
        }
    }
}
