/*
 * Turns each typed line into one game action. Run splits the line on spaces and picks a command by
 * its first word and word count, then hands the words to Send, Set or Show, or to the input
 * managers. Typed text becomes values through Parse for message arguments, or through Read for
 * fields and numbers. Show prints values through Format, which recurses into lists. A command that
 * finishes its switch case ends with Host.RunFrame; the early returns skip it.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Stubs;
using UnityEngine;

/// <summary>
/// The typed commands: what a player's touches, the physics engine and the Inspector would do.
/// Every command but show and wait runs one frame after it, as the game keeps running.
/// </summary>
public static class Commands
{
    public static void Run(string line)
    {
        // Empty entries are removed, so runs of spaces count as one separator. A blank line gives
        // no words and returns below, as does a line whose first word begins with #.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // This is every word after the third, rejoined with single spaces. For "send Gem1
        // OnTriggerEnter Player" it is "Player"; for a line of three words or fewer it is empty.
        string rest = string.Join(" ", words.Skip(Math.Min(words.Length, 3)));
        switch (words[0])
        {
            case "send" when words.Length >= 3:
                Send(words[1], words[2], rest);
                break;
            case "wait" when words.Length == 2:
                // Read prints a message and returns null for text that isn't a float, so the
                // pattern fails and nothing waits.
                if (Read(words[1], typeof(float)) is float seconds) Host.Run(seconds);
                return;
            case "set" when words.Length >= 5:
                // The value is every word from the fifth on, so a text field can take spaces: "set
                // Objective1 ObjectiveTrigger objectiveMsg Go there" passes "Go there".
                Set(words[1], words[2], words[3], string.Join(" ", words.Skip(4)));
                break;
            case "show" when words.Length == 2:
                Show(words[1]);
                return;
            case "button" when words.Length == 3:
                // Only the exact word down presses the button; any other third word releases it.
                bool down = words[2] == "down";
                // The same button state goes to CrossPlatformInputManager and to Input, so scripts
                // reading either one see it.
                if (down) UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown(words[1]);
                else UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonUp(words[1]);
                Input.SetButton(words[1], down);
                break;
            case "axis" when words.Length == 3:
                // An unreadable value returns at once, leaving both axes unset and running no
                // frame.
                if (!(Read(words[2], typeof(float)) is float value)) return;
                Input.SetAxis(words[1], value);
                // As with buttons, the axis value is written into both input systems.
                CnControls.CnInputManager.SetAxis(words[1], value);
                break;
            default:
                // Unknown words land here, and so do known words with the wrong word count,
                // because each case also checks Length.
                Console.WriteLine("Unknown command: " + line.Trim());
                return;
        }
        // Only send, set, button and axis reach this frame.
        Host.RunFrame();
    }

    /// <summary>
    /// A button press or an animation event. A trigger or a hit with another object reaches both
    /// objects, as the physics engine delivers it, while both are active with enabled colliders.
    /// </summary>
    static void Send(string name, string method, string arg)
    {
        // GameObject.Find returns active objects only, so an inactive object can't be sent a
        // message.
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("No active object named " + name);
            return;
        }
        // The third word is taken as a second object only for OnTrigger and OnCollision messages
        // that have an argument.
        GameObject other = arg.Length > 0 && (method.StartsWith("OnTrigger") || method.StartsWith("OnCollision")) ? Host.Find(arg) : null;
        if (other == null)
        {
            // Parse turns the argument into a float, bool or string, and an empty argument sends
            // null. These default options require a receiver, unlike the two contact sends below.
            go.SendMessage(method, arg.Length == 0 ? null : Parse(arg));
            return;
        }
        Collider a = go.GetComponent<Collider>(), b = other.GetComponent<Collider>();
        // A contact needs the other object active and both colliders present and enabled. Scenes
        // builds RiderBody with a disabled collider, so it fails this check.
        if (!other.activeInHierarchy || a == null || b == null || !a.enabled || !b.enabled)
        {
            Console.WriteLine("No contact: " + name + " and " + arg + " need to be active with enabled colliders");
            return;
        }
        bool hit = method.StartsWith("OnCollision");
        // Each side gets the other's part: a Collision built from the other collider for
        // OnCollision messages, or the collider itself for OnTrigger messages.
        go.SendMessage(method, hit ? new Collision(b) : b, SendMessageOptions.DontRequireReceiver);
        other.SendMessage(method, hit ? new Collision(a) : a, SendMessageOptions.DontRequireReceiver);
    }

    static object Parse(string arg)
    {
        // Float is tried first, so "1" becomes 1f rather than text, and invariant culture reads
        // "2.5" with a dot on any machine. bool.TryParse accepts true or false in any letter case;
        // anything else stays a string.
        if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) return number;
        if (bool.TryParse(arg, out bool flag)) return flag;
        return arg;
    }

    /// <summary>What the Inspector does: sets a public field of a component.</summary>
    static void Set(string name, string componentName, string fieldName, string value)
    {
        GameObject go = Host.Find(name);
        // The component is matched by its short type name, and the first match wins. A missing
        // object or component leaves field null and falls into the message below.
        Component component = go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == componentName);
        // GetField with a name alone searches public fields, so a private field is reported as
        // missing.
        FieldInfo field = component == null ? null : component.GetType().GetField(fieldName);
        if (field == null)
        {
            Console.WriteLine("No field " + componentName + "." + fieldName + " on an object named " + name);
            return;
        }
        // A GameObject field takes the name of an object to look up. Other types go through Read,
        // and a value it can't convert leaves the field unchanged.
        if (field.FieldType == typeof(GameObject)) field.SetValue(component, Host.Find(value));
        else if (Read(value, field.FieldType) is object parsed) field.SetValue(component, parsed);
    }

    /// <summary>A typed value, or null when it can't be read, which is told.</summary>
    static object Read(string value, Type type)
    {
        try
        {
            // Enum.Parse accepts member names, case-sensitive, or numbers. Other types go through
            // IConvertible, so "3" as int gives 3, while a type such as Vector3 throws
            // InvalidCastException and is reported below.
            return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is InvalidCastException)
        {
            Console.WriteLine("Can't read " + value + " as " + type.Name);
            return null;
        }
    }

    static void Show(string name)
    {
        GameObject go = Host.Find(name);
        if (go == null)
        {
            Console.WriteLine("No object named " + name);
            return;
        }
        Console.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", tag " + go.tag + ", position " + go.transform.position + ", facing " + go.transform.forward);
        // Transform is left out, since position and facing are already on the line above.
        foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // These are public instance fields, then public instance properties except those
            // declared on Behaviour, Component or UnityEngine.Object. That keeps inherited members
            // such as enabled and name off every line.
            var values = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " = " + Format(f.GetValue(c)))
                .Concat(c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.DeclaringType != typeof(Behaviour) && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object)).Select(p => p.Name + " = " + Format(p.GetValue(c))));
            // A disabled Behaviour is marked at the front, because enabled is among the properties
            // filtered out above.
            if (c is Behaviour behaviour && !behaviour.enabled) values = values.Prepend("disabled");
            if (c is Animator) values = values.Append(c.ToString());
            Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    static string Format(object value)
    {
        // A Unity object prints its name, or null when its bool conversion is false.
        if (value is UnityEngine.Object o) return o ? o.name : "null";
        if (value is float f) return f.ToString(CultureInfo.InvariantCulture);
        // Strings are IEnumerable too, so they are kept out of this case. Other collections
        // recurse element by element: a string[] of Turtle_1 and Turtle_2 prints ["Turtle_1",
        // "Turtle_2"], and a Material[] prints names such as [Paint0, Paint1].
        if (value is IEnumerable list && !(value is string)) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : value is string s ? "\"" + s + "\"" : value.ToString();
    }
}
