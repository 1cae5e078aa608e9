// Test helper: starts a scene through the host's builders with fresh statics and saved data,
// then drives it with the host's own commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>
    /// Each static field and the value it held when Play first loaded; scene restores from this
    /// list.
    /// </summary>
    static readonly List<KeyValuePair<FieldInfo, object>> initial = new List<KeyValuePair<FieldInfo, object>>();

    static Play()
    {
        // Engine is skipped; generic type definitions, constants and fields with '<' in their
        // names are left out because they cannot be read or set this way.
        foreach (Assembly a in new[] { typeof(DataManager).Assembly, typeof(GameObject).Assembly })
            foreach (Type t in a.GetTypes())
                if (!t.IsGenericTypeDefinition && t != typeof(Engine))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                        if (!f.IsLiteral && !f.Name.Contains("<")) initial.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
        Debug.quiet = true;
    }

    /// <summary>Forgets every object and static, starts with empty saved data, then loads the scene.</summary>
    public static void scene(string name, Action before = null)
    {
        Engine.Reset();
        foreach (var p in initial)
        {
            // Readonly fields cannot be reassigned, so a list or dictionary is emptied in place,
            // such as Social.reportedScores; Social.signInAccepted goes back to true.
            if (!p.Key.IsInitOnly) p.Key.SetValue(null, p.Value);
            else if (p.Key.GetValue(null) is IList list) list.Clear();
            else if (p.Key.GetValue(null) is IDictionary map) map.Clear();
        }
        // Each test process gets its own prefs file in the temp folder, emptied before every
        // scene.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "tests-" + Environment.ProcessId + ".prefs");
        PlayerPrefs.DeleteAll();
        // Registration comes after the statics are reset so it is not wiped, and before runs next
        // so a test can change statics before the scene is built.
        Scenes.registerAll();
        before?.Invoke();
        Engine.LoadSceneNow(name);
        Engine.Step();
    }

    public static void wait(float seconds) { Commands.frames(seconds); }
    public static void run(params string[] lines) { foreach (string l in lines) Commands.run(l, TextWriter.Null); }
    public static object call(string target, params string[] args) { return Commands.call(target, args); }
    /// <summary>
    /// The first T found on any live object, or null when none has one.
    /// </summary>
    public static T get<T>() where T : Component { return Engine.Objects().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null); }
    public static string screen() { return string.Join("\n", Commands.screen()); }
}
