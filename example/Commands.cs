// The player's part: typed commands that tap, type, wait and look, one a line.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    public const string Help = "commands: click PATH | type PATH TEXT | wait SECONDS | menu PATH NAME | show";

    public static void Run(string line)
    {
        var words = line.Trim().Split(' ', 3);
        switch (words[0])
        {
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return;
            case "show":
                Show();
                return;
            case "click" when words.Length == 2:
            case "type" when words.Length >= 2:
            case "menu" when words.Length == 3:
                var go = Find(words[1]);
                if (go == null)
                {
                    Console.WriteLine("nothing active at " + words[1]);
                    return;
                }
                try
                {
                    if (words[0] == "click")
                        Click(go);
                    else if (words[0] == "type")
                        go.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    else
                        Menu(go, words[2]);
                }
                catch (Exception e)
                {
                    Debug.LogError(e.InnerException ?? e);
                }
                Engine.Frame();
                return;
            default:
                Console.WriteLine(Help);
                return;
        }
    }

    static string PathOf(Transform t) => t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;

    /// <summary>
    /// The first active object whose path is the given one or ends with it.
    /// </summary>
    public static GameObject Find(string path) => UnityEngine.Object.FindObjectsOfType<Transform>()
        .FirstOrDefault(t => ("/" + PathOf(t)).EndsWith("/" + path))?.gameObject;

    static void Click(GameObject go)
    {
        var button = go.GetComponent<Button>();
        var toggle = go.GetComponent<Toggle>();
        if (button && button.enabled && button.interactable)
            button.onClick.Invoke();
        else if (toggle)
            toggle.isOn = !toggle.isOn;
        else
            Console.WriteLine(PathOf(go.transform) + " can't be tapped now");
    }

    /// <summary>
    /// Runs a component's [ContextMenu] entry, as the editor would.
    /// </summary>
    static void Menu(GameObject go, string name)
    {
        foreach (var c in go.GetComponents<MonoBehaviour>())
            foreach (var m in c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (m.GetCustomAttribute<ContextMenu>()?.menuItem == name)
                {
                    m.Invoke(c, null);
                    return;
                }
        Console.WriteLine("no menu entry " + name);
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            var button = t.GetComponent<Button>();
            var label = t.GetComponent<Text>();
            var toggle = t.GetComponent<Toggle>();
            var input = t.GetComponent<InputField>();
            if (button && button.image.color.a == 0)
                continue;
            if (button)
                Console.WriteLine($"  [{PathOf(t)}] {button.GetComponentInChildren<Text>()?.text}" + (button.interactable ? "" : " (not enough)"));
            else if (toggle)
                Console.WriteLine($"  [{PathOf(t)}] " + (toggle.isOn ? "on" : "off"));
            else if (input)
                Console.WriteLine($"  {PathOf(t)}: \"{input.text}\"");
            else if (label && !t.parent?.GetComponent<Button>())
                Console.WriteLine($"  {PathOf(t)}: {label.text}");
        }
    }
}
