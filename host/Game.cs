// The host's console: runs frames of the stand-in engine and takes the player's lines between them.
//   call Type.Method [arg] | call Type#n.Method [arg]   a tap on a button: that public method on the first
//                                                     (or n-th, from 0) active component of that type
//   screen                                            each active Text, with its object's name
//   wait S                                            S seconds of frames
//   anything else                                     typed on the keyboard (the on-screen one when it shows)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    public const float FrameTime = 1f / 30f;

    public Game(string firstScene)
    {
        Engine.SceneBuilder = Scenes.Build;
        // The project's script execution order: the accessory data loads before the save, which loads before the rest.
        Engine.ExecutionOrder = new[] { typeof(AccessoryPlacement), typeof(SaveGameManager) };
        Engine.Boot(firstScene);
    }

    public void Frame(string typed = "") => Engine.Step(FrameTime, typed);

    public void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
    }

    // Runs one line; false when it asks to quit.
    public bool Execute(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "quit") return false;
        if (command == "screen") Console.Write(Screen());
        else if (command == "wait" && words.Length > 1) Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (command == "call" && words.Length > 1) Call(words[1], words.Length > 2 ? words[2] : null);
        else Type(line);
        return true;
    }

    // Each active Text as "parent/object: text"; texts of objects with the same name are joined.
    public string Screen()
    {
        var shown = new List<KeyValuePair<string, List<string>>>();
        foreach (Text text in Engine.ActiveComponents(typeof(Text)))
        {
            if (!text.enabled || text.text.Length == 0) continue;
            Transform parent = text.transform.parent;
            string name = (parent == null ? "" : parent.name + "/") + text.name;
            int at = shown.FindIndex(entry => entry.Key == name);
            string line = text.text.TrimEnd('\n').Replace("\n", " / ");
            if (at < 0) shown.Add(new KeyValuePair<string, List<string>>(name, new List<string> { line }));
            else shown[at].Value.Add(line);
        }
        return string.Concat(shown.Select(entry => entry.Key + ": " + string.Join(" | ", entry.Value) + Environment.NewLine));
    }

    public object Call(string target, string argument)
    {
        int dot = target.LastIndexOf('.');
        string typeName = target.Substring(0, dot);
        int index = 0;
        int hash = typeName.IndexOf('#');
        if (hash >= 0)
        {
            index = int.Parse(typeName.Substring(hash + 1));
            typeName = typeName.Substring(0, hash);
        }
        Type type = typeof(GameLoop).Assembly.GetType(typeName) ?? throw new ArgumentException("No type " + typeName);
        List<Component> found = Engine.ActiveComponents(type);
        if (index >= found.Count) throw new ArgumentException("No active " + typeName + " #" + index);
        int arguments = argument == null ? 0 : 1;
        MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == target.Substring(dot + 1) && m.GetParameters().Length == arguments)
            ?? throw new ArgumentException("No public method " + target + " with " + arguments + " argument(s)");
        object[] args = arguments == 0 ? null : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
        return method.Invoke(found[index], args);
    }

    static object Convert(string value, Type type)
    {
        if (type.IsEnum) return Enum.Parse(type, value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    // A line typed on the on-screen keyboard when it shows (a tap on each key), else on the hardware one.
    public void Type(string line)
    {
        List<Component> keys = Engine.ActiveComponents(typeof(OnScreenKeyboardButton));
        if (keys.Count == 0)
        {
            Frame(line);
            return;
        }
        foreach (char c in line)
        {
            var key = (OnScreenKeyboardButton)keys.Find(k => ((OnScreenKeyboardButton)k).GetCharText() == c.ToString());
            if (key != null) key.ProcessInput();
        }
        Frame();
    }
}
