/*
 * Drives the game scripts from a text console. Main points PlayerPrefs at a file in the working
 * directory, registers the scene files, loads UIScene, then hands each input line to Run until
 * input ends or the application quits. Run dispatches on the first word and resolves object paths
 * through Find, which throws when nothing matches. Call and Convert use reflection to turn words
 * into arguments, and Show prints a subtree. A failing command prints its message and the loop
 * goes on; preferences are saved only after the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the host's part for the game scripts: registers the two scenes' lines, opens the menu,
/// then reads commands from standard input, one a line (see README.md).
/// </summary>
public static class ConsoleHost
{
    public static void Main(string[] args)
    {
        // Set before any scene loads, so scripts that read PlayerPrefs in UIScene already use this
        // file.
        PlayerPrefs.FilePath = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");
        Setup();
        EngineHost.LoadScene("UIScene");
        string line;
        // The Application.isQuit check stops reading once a command has quit the application,
        // leaving later lines unread.
        while ((line = Console.ReadLine()) != null && !Application.isQuit)
        {
            // Blank and '#' lines are skipped before the echo, so they never show in the output.
            if (line.Trim().Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown inside an invoked method, so the inner one
                // is printed to show the script's own message.
                Console.WriteLine((e.InnerException ?? e).Message);
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Registers the scene files that ship beside the host.
    /// </summary>
    public static void Setup()
    {
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "scenes"), "*.scene"))
        {
            EngineHost.RegisterScene(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
        }
        // The result is discarded; the call only makes the runtime load every type of the game
        // scripts' assembly now.
        typeof(GameData).Assembly.GetTypes();
    }

    public static void Run(string line)
    {
        // Null separators split on any whitespace, and empty entries drop out, so "key   Escape"
        // gives two words.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        switch (words[0])
        {
            case "wait":
                // With the invariant culture, "0.5" parses with a dot whatever the machine's
                // locale.
                EngineHost.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "key":
                // This Enum.Parse overload is case-sensitive, so the word must match a KeyCode
                // member name exactly, such as Escape.
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                EngineHost.Step();
                break;
            case "scene":
                EngineHost.LoadScene(words[1]);
                break;
            case "show":
                Show(Find(words[1]), 0);
                break;
            case "click":
                // SendMessage also reaches private handlers such as GiftBox.BuyOnClick.
                Find(words[1]).gameObject.SendMessage(words[2]);
                break;
            case "touch":
                Touch(Find(words[1]));
                break;
            case "call":
                // When no words follow the method name, the call gets an empty argument list.
                Call(Find(words[1]), words[2], words.Length > 3 ? words[3..] : new string[0]);
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                break;
        }
    }

    private static Transform Find(string path)
    {
        Transform t = EngineHost.Find(path);
        if (t == null)
        {
            throw new ArgumentException("no object " + path);
        }
        return t;
    }

    /// <summary>
    /// The player's trigger meets the object: OnTriggerEnter on both sides.
    /// </summary>
    public static void Touch(Transform target)
    {
        // Each side receives the other side's collider, and DontRequireReceiver lets an object
        // without OnTriggerEnter ignore the message.
        Collider player = PlayerController.Instance.GetComponent<Collider>();
        Collider other = target.GetComponent<Collider>();
        target.gameObject.SendMessage("OnTriggerEnter", player, SendMessageOptions.DontRequireReceiver);
        player.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// A public call on the first script of the object that has the method; the words are
    /// converted to the parameter types, an object path standing for a script or transform.
    /// A public field or property of that name is printed instead.
    /// </summary>
    public static object Call(Transform target, string method, string[] words)
    {
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            // A method wins over a field or property of the same name, and a script with none of
            // them is skipped so that a later script can answer.
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            FieldInfo f = script.GetType().GetField(method);
            PropertyInfo p = script.GetType().GetProperty(method);
            if (m == null && (f != null || p != null))
            {
                Console.WriteLine(f != null ? f.GetValue(script) : p.GetValue(script));
                return null;
            }
            if (m == null)
            {
                continue;
            }
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                // A missing trailing word falls back to the parameter's default. For example,
                // "Coin" for (ItemType, bool fromPropsBar = false) gives false; a required
                // parameter gets DBNull, and Invoke throws.
                values[i] = i < words.Length ? Convert(ps[i].ParameterType, words[i]) : ps[i].DefaultValue;
            }
            object result = m.Invoke(script, values);
            if (m.ReturnType != typeof(void))
            {
                Console.WriteLine(result);
            }
            // Only the first script that has the method is called.
            return result;
        }
        throw new ArgumentException("no public " + method + " on " + target.name);
    }

    private static object Convert(Type type, string word)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, word);
        }
        if (type == typeof(Vector3))
        {
            // "1,2.5,0" gives (1, 2.5, 0); fewer than three parts throws.
            string[] p = word.Split(',');
            return new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            Transform t = Find(word);
            // For a component type other than Transform, the result is null when the found object
            // lacks that component.
            return type == typeof(Transform) ? t : (object)t.GetComponent(type);
        }
        // Other types, such as int, float, bool or string, go through ChangeType; "true" becomes a
        // bool.
        return System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints the subtree: name, whether active, text, sprite and local position.
    /// </summary>
    public static void Show(Transform t, int depth)
    {
        // Indent is two spaces a level. activeSelf is the object's own flag, so a child under an
        // inactive parent prints without the mark.
        string line = new string(' ', depth * 2) + t.name + (t.gameObject.activeSelf ? string.Empty : " (inactive)");
        EasyFontTextMesh easyText = t.GetComponent<EasyFontTextMesh>();
        tk2dTextMesh text = t.GetComponent<tk2dTextMesh>();
        tk2dSprite sprite = t.GetComponent<tk2dSprite>();
        if (easyText != null || text != null)
        {
            // When both text components are present, the EasyFontTextMesh text is printed.
            line += " text=\"" + (easyText != null ? easyText.text : text.text) + "\"";
        }
        if (sprite != null && sprite.spriteName.Length > 0)
        {
            line += " sprite=" + sprite.spriteName;
        }
        Console.WriteLine(line + " " + t.localPosition);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1);
        }
    }
}
