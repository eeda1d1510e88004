using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: loads the main menu, then turns each typed line into what the engine would send.
/// </summary>
public static class Program
{
    public static void Main()
    {
        SceneManager.BuildScene = Scenes.Build;
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (words[0] == "quit") break;
            if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                Engine.Run(seconds);
                continue;
            }
            if ((words[0] == "enter" || words[0] == "leave") && words.Length == 3)
            {
                var zone = GameObject.Find(words[1]);
                var other = GameObject.Find(words[2]);
                if (zone && other) Engine.Trigger(zone, other, words[0] == "enter");
                else Console.WriteLine("no shown object named " + (zone ? words[2] : words[1]));
            }
            else Press(words);
            Engine.Frame();
        }
    }

    /// <summary>A button press: the public method of that name on a component of the named shown object.</summary>
    static void Press(string[] words)
    {
        var target = GameObject.Find(words[0]);
        if (!target)
        {
            Console.WriteLine("no shown object named " + words[0]);
            return;
        }
        var args = words.Skip(2).ToArray();
        foreach (var component in target.GetComponents<Component>())
        {
            var method = component.GetType().GetMethods().FirstOrDefault(m => m.Name == words.ElementAtOrDefault(1) && m.GetParameters().Length == args.Length);
            if (method == null) continue;
            try
            {
                method.Invoke(component, method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
            }
            catch (Exception x)
            {
                Console.WriteLine("error: " + (x.InnerException ?? x).Message);
            }
            return;
        }
        Console.WriteLine(words[0] + " has no method " + words.ElementAtOrDefault(1) + " for " + args.Length + " argument(s)");
    }
}
