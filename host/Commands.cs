// The host's typed commands (see README): each one drives the engine stand-in as a player, a
// button, a clip event or the physics would, then the screen is printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    static Vector3 pointer;

    /// <summary>Registers the scenes and loads the first one, as the engine does at launch.</summary>
    public static void start()
    {
        Scenes.registerAll();
        Engine.LoadSceneNow("Splash");
    }

    public static void frames(float seconds)
    {
        for (int i = 0, n = Mathf.RoundToInt(seconds / Engine.FrameTime); i < n; i++) Engine.Step();
    }

    /// <summary>Runs one command line; false once the program should end.</summary>
    public static bool run(string line, TextWriter output)
    {
        string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (p.Length == 0) return true;
        switch (p[0])
        {
            case "wait": frames(float.Parse(p[1], CultureInfo.InvariantCulture)); break;
            case "key":
                Input.Press(p[1]); Engine.Step();
                Input.Release(p[1]); Engine.Step();
                break;
            case "call":
                object result = call(p[1], p.Skip(2).ToArray());
                if (result != null && !(result is System.Collections.IEnumerator)) output.WriteLine("returned: " + result);
                break;
            case "click": click(p[1], output); break;
            case "set": set(p[1], string.Join(" ", p.Skip(2))); break;
            case "touch": point(p, true); Engine.Step(); lift(); Engine.Step(); break;
            case "press": point(p, false); Engine.Step(); break;
            case "release": lift(); Engine.Step(); break;
            case "collide": collide(p[1], p[2]); break;
            case "screen": break;
            case "quit": return false;
            default: output.WriteLine("unknown command: " + p[0]); return true;
        }
        print(output);
        return !Application.quitRequested;
    }

    static void point(string[] p, bool tap)
    {
        pointer = new Vector3(float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture), 0);
        Input.mousePosition = pointer;
        Input.AddTouch(new Touch { position = pointer, phase = TouchPhase.Began });
        Input.Press("button:Fire1");
    }

    static void lift()
    {
        Input.mousePosition = pointer;
        Input.AddTouch(new Touch { position = pointer, phase = TouchPhase.Ended });
        Input.Release("button:Fire1");
    }

    /// <summary>The first active component of that type name, else one on an object of that name.</summary>
    public static Component component(string name)
    {
        var all = Engine.Objects().SelectMany(g => g.GetComponents<Component>()).ToArray();
        return all.FirstOrDefault(c => c.GetType().Name == name && c.gameObject.activeInHierarchy)
            ?? all.FirstOrDefault(c => c.GetType().Name == name)
            ?? all.FirstOrDefault(c => c.gameObject.name == name && c.GetType().Assembly != typeof(Component).Assembly)
            ?? throw new ArgumentException("no component " + name + " in scene " + Engine.activeScene);
    }

    static object convert(string s, Type t)
    {
        if (t == typeof(string)) return s;
        if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("on", StringComparison.OrdinalIgnoreCase);
        if (t.IsEnum) return Enum.Parse(t, s, true);
        if (t == typeof(KeyValuePair<string, string>)) { int eq = s.IndexOf('='); return new KeyValuePair<string, string>(s.Substring(0, eq), s.Substring(eq + 1)); }
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    // Reached only by the store's answer to a paid purchase, never typed.
    static readonly string[] storeOnly = { "PromotionManager.unlockPromotion", "Purchaser.ProcessPurchase" };

    /// <summary>A method of a scene component, or a public static one of a game class that is no component (iOSNotification).</summary>
    public static object call(string target, params string[] args)
    {
        int dot = target.IndexOf('.');
        Type game = typeof(DataManager).Assembly.GetType(target.Substring(0, dot));
        Component c = game != null && !typeof(Component).IsAssignableFrom(game) ? null : component(target.Substring(0, dot));
        Type type = c != null ? c.GetType() : game;
        string name = target.Substring(dot + 1);
        if (storeOnly.Contains(type.Name + "." + name)) throw new InvalidOperationException("call refused: " + type.Name + "." + name + " runs only on the store's answer to a paid purchase");
        MethodInfo m = type.GetMethods(c != null ? BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic : BindingFlags.Static | BindingFlags.Public)
            .FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == args.Length || x.GetParameters().LastOrDefault()?.IsDefined(typeof(ParamArrayAttribute)) == true && args.Length >= x.GetParameters().Length - 1))
            ?? throw new ArgumentException(type.Name + " has no method " + name + " taking " + args.Length);
        object[] values = m.GetParameters().Select((x, i) => x.IsDefined(typeof(ParamArrayAttribute)) ? rest(args, i, x.ParameterType.GetElementType()) : convert(args[i], x.ParameterType)).ToArray();
        object result;
        try { result = m.Invoke(m.IsStatic ? null : c, values); }
        catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        if (result is System.Collections.IEnumerator routine && c is MonoBehaviour b) b.StartCoroutine(routine);
        return result;
    }

    /// <summary>The arguments from index i on, as the array a params parameter takes.</summary>
    static Array rest(string[] args, int i, Type element)
    {
        Array a = Array.CreateInstance(element, args.Length - i);
        for (int j = 0; j < a.Length; j++) a.SetValue(convert(args[i + j], element), j);
        return a;
    }

    /// <summary>Presses the active Button of that object as a player would: its listeners run in order, unless it is not interactable.</summary>
    static void click(string name, TextWriter output)
    {
        Button button = Engine.Objects().Where(g => g.name == name && g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(x => x != null)
            ?? throw new ArgumentException("no active button " + name);
        if (button.interactable) button.onClick.Invoke();
        else output.WriteLine(name + " is not interactable: nothing happens");
    }

    /// <summary>Sets Component.field[.member...] to the value, through property setters (a toggle tells its listeners).</summary>
    public static void set(string path, string value)
    {
        string[] parts = path.Split('.');
        object target = component(parts[0]);
        for (int i = 1; i < parts.Length; i++)
        {
            Type t = target.GetType();
            FieldInfo f = null;
            PropertyInfo prop = null;
            for (Type x = t; x != null && f == null && prop == null; x = x.BaseType)
            {
                f = x.GetField(parts[i], BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f == null) prop = x.GetProperty(parts[i], BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly);
            }
            if (f == null && prop == null) throw new ArgumentException(t.Name + " has no member " + parts[i]);
            bool last = i == parts.Length - 1;
            Type type = f != null ? f.FieldType : prop.PropertyType;
            if (last)
            {
                object v = convert(value, type);
                if (f != null) f.SetValue(f.IsStatic ? null : target, v); else prop.SetValue(target, v);
            }
            else target = f != null ? f.GetValue(f.IsStatic ? null : target) : prop.GetValue(target);
        }
    }

    /// <summary>A contact on the named object from a body with that tag, as the physics would send it.</summary>
    public static void collide(string objectName, string tag)
    {
        GameObject target = Engine.Objects().FirstOrDefault(g => g.name == objectName && g.activeInHierarchy)
            ?? throw new ArgumentException("no active object " + objectName);
        GameObject other = new GameObject(tag, typeof(BoxCollider2D)) { tag = tag };
        target.SendMessage("OnCollisionEnter2D", new Collision2D(other), SendMessageOptions.DontRequireReceiver);
        target.SendMessage("OnTriggerEnter2D", other.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
        UnityEngine.Object.Destroy(other);
        Engine.Step();
    }

    /// <summary>What the screen shows: the texts of active labels that no switched-off canvas hides.</summary>
    public static List<string> screen()
    {
        var lines = new List<string>();
        foreach (GameObject g in Engine.Objects())
        {
            Text t = g.GetComponent<Text>();
            if (t == null || !t.isActiveAndEnabled || string.IsNullOrEmpty(t.text) || hidden(g.transform)) continue;
            lines.Add(g.name + ": " + t.text.Replace("\n", " / "));
        }
        return lines;
    }

    static bool hidden(Transform t)
    {
        for (; t != null; t = t.parent)
        {
            Canvas c = t.GetComponent<Canvas>();
            if (c != null && !c.enabled) return true;
        }
        return false;
    }

    static void print(TextWriter output)
    {
        output.WriteLine("== " + Engine.activeScene + " (" + Time.unscaledTime.ToString("0.00", CultureInfo.InvariantCulture) + " s)");
        foreach (string line in screen()) output.WriteLine("  " + line);
    }
}
