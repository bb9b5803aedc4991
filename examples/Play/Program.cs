// The start: does the engine's part for the game's scripts. It names the layers, registers the
// scenes, loads "Menu", then reads commands (standard input, or a file named as argument), passes
// the user's clicks, keys and typing to the scripts and prints what happened.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds the single quit flag that the static constructor, Main, Boot and Run all share. Boot must
/// run before Run, because it resets the engine and registers the scenes that Run's commands act
/// on.
/// </summary>
public static class Program
{
    // A built game closes once the scripts call Application.Quit.
    static bool quit;
    /// <summary>
    /// The static constructor subscribes once, when the class is first used, so the flag turns true
    /// whenever Application.Quit raises quitting; Boot clears it again for a fresh world.
    /// </summary>
    static Program() => Application.quitting += () => quit = true;

    public static int Main(string[] args)
    {
        Boot();
        // A file path as the first argument replaces standard input; either way one command is
        // read per line.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // The loop ends at the end of input, when ReadLine returns null, or as soon as Run returns
        // false.
        for (string line; (line = input.ReadLine()) != null;)
        {
            line = line.Trim();
            // Blank lines and lines starting with "#" are skipped without being echoed, so command
            // files can hold comment lines.
            if (line == "" || line.StartsWith("#")) continue;
            // Each command is echoed before it runs, so its output follows its own line.
            Console.WriteLine("> " + line);
            if (!Run(line)) break;
        }
        // The end of the commands quits too, so saved progress is written.
        if (!quit) Application.Quit();
        // The exit code is 0 whether the loop ended by input, by "quit" or by the scripts
        // quitting.
        return 0;
    }

    /// <summary>A fresh world with the Menu scene loaded and its first frame run.</summary>
    public static void Boot()
    {
        // The order matters: the engine is reset and the flag cleared, then layers and scenes are
        // registered so that LoadScene can find "Menu", and finally one frame runs before the
        // first command.
        Engine.Reset();
        quit = false;
        Scenes.Setup();
        SceneManager.LoadScene("Menu");
        Engine.Frame();
    }

    /// <summary>Runs one command; false once the user or the scripts quit.</summary>
    public static bool Run(string line)
    {
        // Splitting drops empty entries, so "click  Play Button" yields click, Play, Button, and
        // multi-word names are rejoined with single spaces; Main never passes a blank line, so
        // words[0] exists.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Rest(from, dropLast) joins the words from index from, leaving off the last dropLast; for
        // "move Big Zombie 1 2 3", Rest(1, 3) gives "Big Zombie".
        string Rest(int from, int dropLast = 0) => string.Join(" ", words.Skip(from).Take(words.Length - from - dropLast));
        // Parsing uses the invariant culture, so "0.5" is read with a dot whatever the system
        // locale.
        float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
        switch (words[0])
        {
            case "click":
                // Only a button on an object that Visible finds can be clicked; a non-interactable
                // one is reported instead of invoked.
                var button = Visible(Rest(1))?.GetComponent<Button>();
                if (button == null) Say($"no button {Rest(1)} on the screen");
                else if (!button.interactable) Say($"{Rest(1)} is not interactable");
                else button.onClick.Invoke();
                break;
            case "type":
                // The field name is the single word after "type" and the text is everything after
                // it, so "type LogEmail a b" sets the text to "a b".
                var field = Visible(words[1])?.GetComponent<InputField>();
                if (field == null) Say($"no field {words[1]} on the screen");
                else field.text = Rest(2);
                break;
            case "toggle":
                var toggle = Visible(Rest(1))?.GetComponent<Toggle>();
                if (toggle == null) Say($"no toggle {Rest(1)} on the screen");
                else toggle.isOn = !toggle.isOn;
                break;
            case "slide":
                // The last word is the value and the words before it the name: "slide SensX 5"
                // sets slider SensX to 5.
                var slider = Visible(Rest(1, 1))?.GetComponent<Slider>();
                if (slider == null) Say($"no slider {Rest(1, 1)} on the screen");
                else slider.value = Number(words[^1]);
                break;
            case "key":
                // The key name is matched without regard to case, so "key space" presses
                // KeyCode.Space; one frame then runs so the scripts see the press.
                Input.Press(Enum.Parse<KeyCode>(words[1], true));
                Engine.Frame();
                break;
            case "mouse":
                // The argument is the mouse button number; one frame follows, as for keys.
                Input.Click(int.Parse(words[1]));
                Engine.Frame();
                break;
            case "hold":
                // If the name parses as a KeyCode, the key is held while the value is non-zero and
                // released at 0; otherwise the name is treated as an axis set to the value, as in
                // "hold Horizontal 1".
                if (Enum.TryParse(Rest(1, 1), true, out KeyCode key)) Input.Hold(key, Number(words[^1]) != 0);
                else Input.SetAxis(Rest(1, 1), Number(words[^1]));
                break;
            case "event":
                Event(words.Skip(1).ToArray());
                break;
            case "move":
                // Object rather than Visible is used here, so inactive objects can be moved as
                // well; the last three words give x, y and z.
                var mover = Object(Rest(1, 3));
                if (mover == null) Say($"no object {Rest(1, 3)}");
                else mover.transform.position = new Vector3(Number(words[^3]), Number(words[^2]), Number(words[^1]));
                break;
            case "wait":
                // Advances the world by the given number of seconds.
                Engine.Run(Number(words[1]));
                break;
            case "show":
                // With a name, one object is described; without one, the whole screen is shown.
                Say(words.Length > 1 ? Describe(Rest(1)) : Screen());
                break;
            case "quit":
                return false;
            default:
                // Any unknown command prints this usage line.
                Say("commands: click BUTTON, type FIELD TEXT, toggle NAME, slide NAME VALUE, key KEY, hold AXIS|KEY VALUE, mouse N, event OBJECT METHOD [ARG], move OBJECT X Y Z, wait SECONDS, show [OBJECT], quit");
                break;
        }
        // Returns false when the scripts called Application.Quit during this command.
        return !quit;
    }

    static void Say(string text) => Console.WriteLine(text);

    /// <summary>An active object by name, or else an inactive one.</summary>
    static GameObject Object(string name) =>
        GameObject.Find(name) ?? Engine.Live().FirstOrDefault(g => g.name == name);

    /// <summary>An active object by name that no switched-off canvas hides.</summary>
    static GameObject Visible(string name)
    {
        GameObject go = GameObject.Find(name);
        // Walks from the object up through each parent, and a disabled Canvas on the object or on
        // any ancestor hides it; when Find returns null the loop never runs and null is returned.
        for (Transform t = go?.transform; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas c && !c.enabled) return null;
        return go;
    }

    /// <summary>Sends a message as an animation event or an inspector event would; the object
    /// name is the longest run of words that names one.</summary>
    static void Event(string[] words)
    {
        // Tries the longest prefix first. For the words Big Zombie Hit 5: n=3 tries "Big Zombie
        // Hit"; n=2 finds "Big Zombie", so the method is "Hit" and the argument "5". Since n stops
        // at 1, at least one word is always left over for the method.
        for (int n = words.Length - 1; n >= 1; n--)
        {
            GameObject target = Object(string.Join(" ", words.Take(n)));
            if (target == null) continue;
            string arg = words.Length > n + 1 ? string.Join(" ", words.Skip(n + 1)) : null;
            // The argument is tried as int first, then as float, else kept as a string: "5"
            // becomes 5, "0.5" becomes 0.5f, "go" stays "go"; with no argument the value is null.
            object value = arg == null ? null : int.TryParse(arg, out int i) ? i
                : float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)arg;
            target.SendMessage(words[n], value);
            return;
        }
        Say("no such object");
    }

    /// <summary>The screen: every shown canvas with its active panels, texts, bars and controls.</summary>
    public static string Screen()
    {
        // The header line gives the scene name, the time, "paused" when timeScale is 0, and the
        // cursor's visibility and lock state.
        var text = new StringBuilder($"[{SceneManager.GetActiveScene().name} at {Time.time:0.00} s{(Time.timeScale == 0 ? ", paused" : "")}, cursor {(Cursor.visible ? "shown" : "hidden")}, lock {Cursor.lockState.ToString().ToLower()}]\n");
        // Only root objects that are active, carry an enabled Canvas and hold some UI are drawn,
        // each as the top of its own tree.
        foreach (var root in Engine.Live().Where(g => g.transform.parent == null && g.activeInHierarchy && g.GetComponent<Canvas>() is Canvas c && c.enabled && HasUi(g)))
            Draw(root, 0, text);
        return text.ToString().TrimEnd();
    }

    /// <summary>
    /// An object counts as UI when it, or any child that is active in itself, has a Graphic or a
    /// Selectable, checked recursively down the tree.
    /// </summary>
    static bool HasUi(GameObject go) =>
        go.GetComponent<Graphic>() != null || go.GetComponent<Selectable>() != null ||
        go.transform.Cast<Transform>().Any(t => t.gameObject.activeSelf && HasUi(t.gameObject));

    static void Draw(GameObject go, int depth, StringBuilder text)
    {
        // Indents two spaces per depth level.
        var line = new StringBuilder(new string(' ', depth * 2) + go.name);
        if (go.GetComponent<Text>() is Text label && label.enabled) line.Append($" \"{label.text}\"");
        if (go.GetComponent<Image>() is Image image)
        {
            // The fill amount is shown only when below 1, and the colour only when it is not
            // white.
            if (image.fillAmount < 1) line.Append($" fill {image.fillAmount:0.00}");
            if (image.color != Color.white) line.Append($" {image.color}");
        }
        if (go.GetComponent<Button>() is Button button) line.Append(button.interactable ? " [button]" : " [button, off]");
        if (go.GetComponent<InputField>() is InputField field) line.Append($" [input \"{field.text}\"]");
        if (go.GetComponent<Toggle>() is Toggle toggle) line.Append(toggle.isOn ? " [on]" : " [off]");
        if (go.GetComponent<Slider>() is Slider slider) line.Append($" [slider {slider.value:0.00}]");
        text.AppendLine(line.ToString());
        // A button's children, such as its label, are not listed; the button line stands for them.
        if (go.GetComponent<Button>() != null) return;
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf && HasUi(child.gameObject)) Draw(child.gameObject, depth + 1, text);
    }

    /// <summary>One object: where it is, and the fields of its components.</summary>
    public static string Describe(string name)
    {
        GameObject go = Object(name);
        if (go == null) return $"no object {name}";
        // The first line gives the tag, the layer name and the world position, with "inactive"
        // appended when the object is not active in the hierarchy.
        var text = new StringBuilder($"{go.name} (tag {go.tag}, layer {LayerMask.LayerToName(go.layer)}) at {go.transform.position}{(go.activeInHierarchy ? "" : ", inactive")}\n");
        foreach (var c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Components from the engine's own assembly show no fields, except Animator; all other
            // components list their fields through Fields.
            var fields = c.GetType().Assembly == typeof(Engine).Assembly && !(c is Animator)
                ? Enumerable.Empty<string>()
                : Fields(c.GetType(), c).Select(f => $"{f.Name}={Format(f.GetValue(c), 0)}");
            // AudioSource and Renderer replace the field list: the clip and play state for one,
            // the texture and material floats for the other.
            if (c is AudioSource source) fields = new[] { $"clip={Format(source.clip, 0)}", source.isPlaying ? "playing" : "silent" };
            if (c is Renderer renderer) fields = new[] { $"texture={Format(renderer.material.mainTexture, 0)}" }.Concat(Floats(renderer.material));
            string state = c is Animator a && a.CurrentState != "" ? $" in {a.CurrentState}" : "";
            // The trim strips a trailing ": " when there are no fields, so a bare Canvas prints as
            // "  Canvas".
            text.AppendLine($"  {c.GetType().Name}{state}: {string.Join(", ", fields)}".TrimEnd(' ', ':'));
        }
        return text.ToString().TrimEnd();
    }

    /// <summary>The float values set on a material, by property name.</summary>
    static IEnumerable<string> Floats(Material material)
    {
        // The material's set floats are keyed by property id, and Shader's static ids dictionary
        // maps names to those ids; only names with a value set are listed.
        var set = (Dictionary<int, float>)Engine.Read(material, "floats");
        var ids = (Dictionary<string, int>)typeof(Shader).GetField("ids", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        return ids.Where(p => set.ContainsKey(p.Value)).Select(p => $"{p.Key}={Format(set[p.Value], 0)}");
    }

    /// <summary>
    /// The condition groups as (name without '&lt;' and declared outside the engine's assembly) or
    /// (Animator's "clips"), so engine-side fields stay hidden except that one.
    /// </summary>
    static FieldInfo[] Fields(Type type, object owner) => type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
        .Where(f => !f.Name.Contains('<') && f.DeclaringType.Assembly != typeof(Engine).Assembly || owner is Animator && f.Name == "clips").ToArray();

    static string Format(object value, int depth)
    {
        switch (value)
        {
            case null: return "null";
            // A destroyed Unity object tests false and prints as "missing".
            case UnityEngine.Object o: return o ? o.name : "missing";
            case string s: return $"\"{s}\"";
            // "0.##" prints 2.5 as "2.5", 3 as "3" and 0.333 as "0.33".
            case float f: return f.ToString("0.##", CultureInfo.InvariantCulture);
            case AnimationClip clip: return clip.trigger;
            // Collections are expanded only down to depth 2, and more than eight items collapse to
            // a count; strings never get here because they matched earlier.
            case IEnumerable list when depth < 2:
                var items = list.Cast<object>().ToArray();
                return items.Length > 8 ? $"[{items.Length} items]" : "[" + string.Join(", ", items.Select(i => Format(i, depth + 1))) + "]";
        }
        Type type = value.GetType();
        // Serializable types outside the core library that are neither primitive nor enum show
        // their fields down to depth 2; everything else falls back to Convert.ToString.
        if (type.IsSerializable && !type.IsPrimitive && !type.IsEnum && type.Assembly != typeof(object).Assembly && depth < 2)
            return "{" + string.Join(", ", Fields(type, value).Select(f => $"{f.Name}={Format(f.GetValue(value), depth + 1)}")) + "}";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }
}
