/*
 * Reads a script of commands line by line and drives the scene through them. wait and hold advance
 * Engine time, send calls a method or reads and sets a member on an object's components by
 * reflection, type fills an InputField, and show prints visible texts or one object's state.
 * Objects are addressed by slash paths that Find resolves, and PathOf writes paths in the same
 * form, so a path printed by show can be fed back to send. Failures inside a command are caught in
 * Execute and printed as one error line, so the script goes on after a bad line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns typed lines into frames, taps and messages: wait, hold, send, type, show.
/// </summary>
public static class CommandRunner
{
    /// <summary>
    /// DeclaredOnly because FindMethod walks the base types itself; Static is included so static
    /// methods of a name are found alongside instance ones.
    /// </summary>
    const BindingFlags AnyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
    /// <summary>
    /// Invariant culture, so numbers are read and printed with '.' whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>
    /// Runs every line of the reader until its end.
    /// </summary>
    public static void RunAll(TextReader reader)
    {
        string line;
        // Each line runs to completion, including any engine time it advances, before the next one
        // is read.
        while ((line = reader.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Runs one command line; comments and blank lines do nothing. Errors print one line.
    /// </summary>
    public static void Execute(string line)
    {
        // Everything from the first '#' on is dropped, so a '#' cannot be part of a sent argument
        // or typed text.
        int hash = line.IndexOf('#');
        if (hash >= 0)
        {
            line = line.Substring(0, hash);
        }
        line = line.Trim();
        if (line.Length == 0)
        {
            return;
        }

        // At most two pieces: the command word and the rest with its inner spaces kept;
        // RemoveEmptyEntries lets any run of spaces or tabs separate them.
        string[] parts = line.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string command = parts[0];
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        try
        {
            switch (command)
            {
                case "wait":
                    // wait S advances the engine S seconds with the pointer up.
                    Engine.Run(ParseSeconds(rest));
                    break;
                case "hold":
                    // hold S [X,Y]: the pointer goes down (at screen point X,Y if given) for S seconds.
                    string[] holdArgs = rest.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    float seconds = ParseSeconds(holdArgs.Length > 0 ? holdArgs[0] : "");
                    if (holdArgs.Length > 1)
                    {
                        // Convert accepts "x,y" with z 0, so "100,200" puts the pointer at (100,
                        // 200, 0) before it goes down.
                        Input.mousePosition = (Vector3)Convert(holdArgs[1], typeof(Vector3));
                    }
                    Input.pointerHeld = true;
                    // The finally lifts the pointer even when the run throws, so a failed hold
                    // never leaves it down for the next command.
                    try
                    {
                        Engine.Run(seconds);
                    }
                    finally
                    {
                        Input.pointerHeld = false;
                    }
                    break;
                case "send":
                    Send(rest);
                    break;
                case "type":
                    TypeText(rest);
                    break;
                case "show":
                    if (rest.Length == 0)
                    {
                        ShowTexts();
                    }
                    else
                    {
                        ShowObject(rest);
                    }
                    break;
                default:
                    Error("unknown command: " + command);
                    break;
            }
        }
        catch (Exception e)
        {
            // Unwraps a reflection wrapper so the printed line names the real exception.
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Error(e.GetType().Name + ": " + e.Message);
        }
    }

    static void Error(string text)
    {
        Console.WriteLine("error: " + text);
    }

    static float ParseSeconds(string text)
    {
        float seconds;
        // "0.5" gives 0.5, while "-1", "abc" or an empty string throw, which Execute prints as an
        // error line.
        if (!float.TryParse(text, NumberStyles.Float, Inv, out seconds) || seconds < 0)
        {
            throw new ArgumentException("expected seconds, got '" + text + "'");
        }
        return seconds;
    }

    // ---------- finding objects ----------

    /// <summary>
    /// Every live, non-prefab object, inactive ones included, depth first from the roots in
    /// creation order.
    /// </summary>
    public static List<GameObject> AllObjects()
    {
        // AddTree walks transforms rather than active state, which is how inactive objects are
        // reached.
        List<GameObject> list = new List<GameObject>();
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            AddTree(root.transform, list);
        }
        return list;
    }

    /// <summary>
    /// Preorder: each object comes before its children, and children follow sibling order.
    /// </summary>
    static void AddTree(Transform t, List<GameObject> list)
    {
        list.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
        {
            AddTree(t.GetChild(i), list);
        }
    }

    /// <summary>
    /// PATH is a name (anywhere) or A/B/C from a root (or from the first object so named);
    /// NAME[i] picks the i-th of the same-named. Null when nothing matches.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] segments = path.Split('/');
        GameObject current = null;
        // The first segment is looked up from the roots; each later one only among the direct
        // children of the previous match.
        for (int s = 0; s < segments.Length; s++)
        {
            string name;
            int index;
            SplitIndex(segments[s], out name, out index);
            List<GameObject> candidates = new List<GameObject>();
            // Roots of that name win; only when none exists is the whole scene searched, in
            // AllObjects order, so a bare name finds a nested object.
            if (s == 0)
            {
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    if (root.name == name)
                    {
                        candidates.Add(root);
                    }
                }
                if (candidates.Count == 0)
                {
                    foreach (GameObject go in AllObjects())
                    {
                        if (go.name == name)
                        {
                            candidates.Add(go);
                        }
                    }
                }
            }
            else
            {
                // current is set here, since an earlier segment either matched or already returned
                // null.
                for (int i = 0; i < current.transform.childCount; i++)
                {
                    GameObject child = current.transform.GetChild(i).gameObject;
                    if (child.name == name)
                    {
                        candidates.Add(child);
                    }
                }
            }
            // An index past the candidates, including no candidates at all, ends the search with
            // null; e.g. "Canvas/HUD/Dots/Dot[4]" picks the fifth dot and "Dot[5]" there returns
            // null.
            if (index >= candidates.Count)
            {
                return null;
            }
            current = candidates[index];
        }
        return current;
    }

    static void SplitIndex(string segment, out string name, out int index)
    {
        name = segment;
        index = 0;
        // Only a trailing [n] with a name before it splits: "Dot[2]" gives Dot and 2, while "[2]"
        // or "Dot[x]" stay whole names with index 0.
        if (segment.EndsWith("]"))
        {
            int open = segment.LastIndexOf('[');
            int value;
            // For "Dot[2]" the bracket is at 3 and the length is 6, so the digits are Substring(4,
            // 1), "2".
            if (open > 0 && int.TryParse(segment.Substring(open + 1, segment.Length - open - 2), NumberStyles.Integer, Inv, out value))
            {
                name = segment.Substring(0, open);
                index = value;
            }
        }
    }

    /// <summary>
    /// The path of an object from its root, with [i] where same-named siblings come before it.
    /// </summary>
    public static string PathOf(GameObject go)
    {
        Transform t = go.transform;
        string path = null;
        // Walks up from the object to its root, putting each segment in front of the path built so
        // far.
        while (t != null)
        {
            string segment = t.name;
            int before = 0;
            Transform parent = t.parent;
            if (parent != null)
            {
                // Counts same-named siblings before this one; the third of three Dot siblings gets
                // "Dot[2]", the first plain "Dot".
                for (int i = 0; i < parent.childCount && parent.GetChild(i) != t; i++)
                {
                    if (parent.GetChild(i).name == t.name)
                    {
                        before++;
                    }
                }
            }
            else
            {
                // A root has no parent, so the count runs over the scene's roots in their order,
                // the same list Find indexes for a first segment.
                foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
                {
                    if (root == t.gameObject)
                    {
                        break;
                    }
                    if (root.name == t.name)
                    {
                        before++;
                    }
                }
            }
            if (before > 0)
            {
                segment += "[" + before + "]";
            }
            path = path == null ? segment : segment + "/" + path;
            t = parent;
        }
        return path;
    }

    static GameObject FindOrFail(string path)
    {
        // Prints the error itself, so each caller only returns on null.
        GameObject go = Find(path);
        if (go == null)
        {
            Error("no object at path: " + path);
        }
        return go;
    }

    // ---------- send ----------

    static void Send(string rest)
    {
        // Up to three pieces: path, member, and an argument that may itself contain spaces.
        string[] parts = rest.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2)
        {
            Error("usage: send PATH METHOD [ARG]");
            return;
        }
        GameObject go = FindOrFail(parts[0]);
        if (go == null)
        {
            return;
        }
        string member = parts[1];
        string arg = parts.Length > 2 ? parts[2].Trim() : null;

        bool found = false;
        // Every component with a matching method is called, not just the first, and each non-void
        // result is printed.
        foreach (Component c in go.GetComponents<Component>())
        {
            MethodInfo method = FindMethod(c.GetType(), member, arg != null);
            if (method == null)
            {
                continue;
            }
            found = true;
            // FindMethod only returns methods of zero or one parameter, so args is empty or holds
            // the one converted value.
            object[] args = new object[method.GetParameters().Length];
            if (args.Length == 1)
            {
                Type type = method.GetParameters()[0].ParameterType;
                // With no argument a one-parameter fallback may have been found; only an
                // event-data parameter may then be left null, as for a pointer handler, and any
                // other type reports and skips this component.
                if (arg == null && !typeof(BaseEventData).IsAssignableFrom(type))
                {
                    Error(c.GetType().Name + "." + member + " needs an argument of type " + type.Name);
                    continue;
                }
                args[0] = arg == null ? null : Convert(arg, type);
            }
            // Static methods are invoked without a target.
            object result = Invoke(method, method.IsStatic ? null : c, args);
            if (method.ReturnType != typeof(void))
            {
                Console.WriteLine(c.GetType().Name + "." + member + " -> " + Format(result));
            }
        }
        // Once any component's method has run, neither the GameObject's own methods nor members
        // are tried.
        if (found)
        {
            return;
        }
        // Then the object itself (e.g. SetActive).
        MethodInfo own = FindMethod(typeof(GameObject), member, arg != null);
        // The count is checked again because FindMethod may return a one-parameter method when no
        // argument was given; e.g. "send PATH SetActive 0", with no component method of that name,
        // calls SetActive(false) through ParseBool.
        if (own != null && own.GetParameters().Length == (arg == null ? 0 : 1))
        {
            object[] ownArgs = arg == null ? new object[0] : new[] { Convert(arg, own.GetParameters()[0].ParameterType) };
            object result = Invoke(own, own.IsStatic ? null : go, ownArgs);
            if (own.ReturnType != typeof(void))
            {
                Console.WriteLine("GameObject." + member + " -> " + Format(result));
            }
            return;
        }

        // No method: a settable property or public field of that name stands for it.
        foreach (Component c in go.GetComponents<Component>())
        {
            // Only public instance members are looked up; with no argument the value is printed,
            // with one it is converted and stored.
            PropertyInfo property = c.GetType().GetProperty(member, BindingFlags.Public | BindingFlags.Instance);
            FieldInfo field = c.GetType().GetField(member, BindingFlags.Public | BindingFlags.Instance);
            // Indexers are passed over, and a property is preferred over a field of the same name
            // on the same component.
            if (property != null && property.GetIndexParameters().Length == 0)
            {
                found = true;
                if (arg == null)
                {
                    Console.WriteLine(c.GetType().Name + "." + member + " = " + Format(property.GetValue(c)));
                }
                else if (property.CanWrite)
                {
                    property.SetValue(c, Convert(arg, property.PropertyType));
                }
                else
                {
                    Error(c.GetType().Name + "." + member + " cannot be set");
                }
            }
            else if (field != null)
            {
                found = true;
                if (arg == null)
                {
                    Console.WriteLine(c.GetType().Name + "." + member + " = " + Format(field.GetValue(c)));
                }
                else
                {
                    field.SetValue(c, Convert(arg, field.FieldType));
                }
            }
        }
        if (!found)
        {
            Error("no method or property " + member + " on " + parts[0]);
        }
    }

    static object Invoke(MethodInfo method, object target, object[] args)
    {
        try
        {
            return method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            // Rethrows the called method's own exception in place of the reflection wrapper, so
            // the error line names it.
            throw e.InnerException ?? e;
        }
    }

    /// <summary>
    /// A method of that name, public or not, through the class hierarchy: with an argument, one
    /// taking one parameter; without, one taking none (or only a BaseEventData).
    /// </summary>
    static MethodInfo FindMethod(Type type, string name, bool hasArg)
    {
        // A one-parameter method is kept for a no-argument call only when no parameterless one
        // turns up anywhere up the hierarchy.
        MethodInfo fallback = null;
        // From the concrete type up to, but not including, object, so a derived class's
        // declaration is seen before a base one of the same name.
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(AnyInstance))
            {
                // A generic definition cannot be invoked without type arguments, so it is passed
                // over.
                if (m.Name != name || m.IsGenericMethodDefinition)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                // With an argument the first one-parameter overload that GetMethods lists is
                // taken, whatever its parameter type.
                if (hasArg && ps.Length == 1)
                {
                    return m;
                }
                if (!hasArg && ps.Length == 0)
                {
                    return m;
                }
                if (!hasArg && ps.Length == 1 && fallback == null)
                {
                    fallback = m;
                }
            }
        }
        return fallback;
    }

    /// <summary>
    /// Text to a parameter's type: numbers, bool, string, enums, Color "r,g,b[,a]" (0..1, or
    /// 0..255 for Color32), Vector2/Vector3 "x,y[,z]".
    /// </summary>
    public static object Convert(string text, Type type)
    {
        // Numbers parse with the invariant culture; malformed text throws FormatException, which
        // Execute prints.
        if (type == typeof(string)) return text;
        if (type == typeof(int)) return int.Parse(text, Inv);
        if (type == typeof(long)) return long.Parse(text, Inv);
        if (type == typeof(float)) return float.Parse(text, Inv);
        if (type == typeof(double)) return double.Parse(text, Inv);
        if (type == typeof(bool)) return ParseBool(text);
        // Enum names match in any case, and Enum.Parse also takes a number as text.
        if (type.IsEnum) return Enum.Parse(type, text, true);
        // All remaining types are built from comma-separated numbers, so they are parsed once
        // here.
        float[] n = Numbers(text);
        if (type == typeof(Color))
        {
            // "1,0.5,0" gives (1, 0.5, 0, 1); a fourth number sets alpha.
            return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1f);
        }
        if (type == typeof(Color32))
        {
            // Each number is cast to a byte, e.g. "255,128,0" gives (255, 128, 0, 255).
            return new Color32((byte)n[0], (byte)n[1], (byte)n[2], n.Length > 3 ? (byte)n[3] : (byte)255);
        }
        if (type == typeof(Vector3))
        {
            // "x,y" leaves z at 0, as the hold command relies on.
            return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0f);
        }
        if (type == typeof(Vector2))
        {
            return new Vector2(n[0], n[1]);
        }
        if (typeof(BaseEventData).IsAssignableFrom(type))
        {
            // Event-data parameters always receive null, whatever the text.
            return null;
        }
        throw new ArgumentException("cannot convert '" + text + "' to " + type.Name);
    }

    static bool ParseBool(string text)
    {
        // 1 and 0 are accepted beside true and false, which bool.Parse reads in any case.
        if (text == "1") return true;
        if (text == "0") return false;
        return bool.Parse(text);
    }

    static float[] Numbers(string text)
    {
        // " 1, 2 ,3" gives {1, 2, 3}; a single number is rejected, as every type built from this
        // list takes at least two.
        string[] items = text.Split(',');
        float[] n = new float[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            n[i] = float.Parse(items[i].Trim(), Inv);
        }
        if (n.Length < 2)
        {
            throw new ArgumentException("expected comma-separated numbers, got '" + text + "'");
        }
        return n;
    }

    // ---------- type ----------

    static void TypeText(string rest)
    {
        // The text after the path keeps its spaces; with no text the field is emptied.
        string[] parts = rest.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 1)
        {
            Error("usage: type PATH TEXT");
            return;
        }
        GameObject go = FindOrFail(parts[0]);
        if (go == null)
        {
            return;
        }
        InputField field = go.GetComponent<InputField>();
        if (field == null)
        {
            Error("no InputField at " + parts[0]);
            return;
        }
        string text = parts.Length > 1 ? parts[1] : "";
        // Sets the text and then raises onEndEdit itself, as if editing had finished, so listeners
        // wired to it, such as the editor scene's RotateInputData setters, run.
        field.text = text;
        field.onEndEdit.Invoke(text);
    }

    // ---------- show ----------

    /// <summary>
    /// Each Text on an active object: PATH: text.
    /// </summary>
    static void ShowTexts()
    {
        // Only objects active in the hierarchy and enabled Text components are printed, with
        // newlines escaped so each text stays on one output line.
        foreach (GameObject go in AllObjects())
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            foreach (Text text in go.GetComponents<Text>())
            {
                if (text.enabled)
                {
                    Console.WriteLine(PathOf(go) + ": " + (text.text ?? "").Replace("\n", "\\n"));
                }
            }
        }
    }

    /// <summary>
    /// An object's active state, pose and each component's public fields and properties.
    /// </summary>
    static void ShowObject(string path)
    {
        GameObject go = FindOrFail(path);
        if (go == null)
        {
            return;
        }
        Transform t = go.transform;
        // "(parent inactive)" marks an object active itself but hidden by an ancestor.
        StringBuilder head = new StringBuilder(PathOf(go) + " active " + go.activeSelf + (go.activeSelf && !go.activeInHierarchy ? " (parent inactive)" : "")
            + " tag " + go.tag + " layer " + go.layer + " children " + t.childCount);
        // Lists at most 12 child names, then ", ..." when there are more.
        for (int i = 0; i < t.childCount && i < 12; i++)
        {
            head.Append(i == 0 ? ": " : ", ").Append(t.GetChild(i).name);
        }
        if (t.childCount > 12)
        {
            head.Append(", ...");
        }
        Console.WriteLine(head.ToString());
        // World position and rotation, but local scale.
        Console.WriteLine("  position " + Format(t.position) + " euler " + Format(t.eulerAngles) + " scale " + Format(t.localScale));
        foreach (Component c in go.GetComponents<Component>())
        {
            // Transform is skipped because the pose line already shows it.
            if (c is Transform)
            {
                continue;
            }
            StringBuilder sb = new StringBuilder("  " + c.GetType().Name + ":");
            Behaviour b = c as Behaviour;
            if (b != null && !b.enabled)
            {
                sb.Append(" (disabled)");
            }
            foreach (KeyValuePair<string, object> member in PublicMembers(c))
            {
                sb.Append(" " + member.Key + "=" + Format(member.Value));
            }
            Console.WriteLine(sb.ToString());
        }
    }

    /// <summary>
    /// Member names that show never lists, on any component; enabled is shown as "(disabled)" and
    /// name and tag in the header.
    /// </summary>
    static readonly HashSet<string> Skipped = new HashSet<string>
    {
        "transform", "gameObject", "tag", "name", "hideFlags", "enabled", "isActiveAndEnabled",
        "material", "materials", "mesh", "useGUILayout", "runInEditMode", "destroyCancellationToken",
    };

    /// <summary>
    /// Fields first, then readable properties without indexers; a getter that throws is left out
    /// instead of breaking the listing.
    /// </summary>
    static IEnumerable<KeyValuePair<string, object>> PublicMembers(Component c)
    {
        List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>();
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // Members declared by Object, Component, Behaviour or MonoBehaviour are left out, so a
            // component shows only what its own classes declare.
            if (!Skipped.Contains(f.Name) && !IsBase(f.DeclaringType))
            {
                list.Add(new KeyValuePair<string, object>(f.Name, f.GetValue(c)));
            }
        }
        foreach (PropertyInfo p in c.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
        {
            if (Skipped.Contains(p.Name) || IsBase(p.DeclaringType) || !p.CanRead || p.GetIndexParameters().Length > 0)
            {
                continue;
            }
            object value;
            try
            {
                value = p.GetValue(c);
            }
            catch (Exception)
            {
                continue;
            }
            list.Add(new KeyValuePair<string, object>(p.Name, value));
        }
        return list;
    }

    static bool IsBase(Type t)
    {
        return t == typeof(UnityEngine.Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
    }

    /// <summary>
    /// Short text for a value: numbers to 3 decimals, objects by name, collections by count.
    /// </summary>
    public static string Format(object value)
    {
        // Checked first, so a plain null prints "null".
        if (value == null) return "null";
        UnityEngine.Object uo = value as UnityEngine.Object;
        // "is object" tests the actual reference, while == null below uses the engine's overloaded
        // comparison, which is also true for a destroyed object; such an object prints
        // "destroyed".
        if (uo is object)
        {
            if (uo == null)
            {
                return "destroyed";
            }
            // An unnamed object shows its type in parentheses; a material adds its colour, e.g.
            // "BaseMat(1, 1, 1, 1)".
            string label = uo.name.Length > 0 ? uo.name : "(" + uo.GetType().Name + ")";
            Material material = uo as Material;
            return material != null ? label + Format(material.color) : label;
        }
        if (value is string) return "\"" + ((string)value).Replace("\n", "\\n") + "\"";
        // "0.###" rounds to at most three decimals: 1.23456 prints "1.235", 2 prints "2".
        if (value is float) return ((float)value).ToString("0.###", Inv);
        if (value is double) return ((double)value).ToString("0.###", Inv);
        if (value is Vector3)
        {
            Vector3 v = (Vector3)value;
            return "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")";
        }
        if (value is Vector2)
        {
            Vector2 v = (Vector2)value;
            return "(" + Format(v.x) + ", " + Format(v.y) + ")";
        }
        if (value is Color)
        {
            Color col = (Color)value;
            return "(" + Format(col.r) + ", " + Format(col.g) + ", " + Format(col.b) + ", " + Format(col.a) + ")";
        }
        if (value is Color32)
        {
            Color32 col = (Color32)value;
            // Color32 prints its raw bytes, not fractions.
            return "(" + col.r + ", " + col.g + ", " + col.b + ", " + col.a + ")";
        }
        if (value is Quaternion)
        {
            // A rotation prints as its Euler angles in degrees.
            return Format(((Quaternion)value).eulerAngles);
        }
        if (value is Delegate) return "delegate";
        if (value is Array)
        {
            // Arrays show element type and length only, e.g. "Transform[5]".
            return value.GetType().GetElementType().Name + "[" + ((Array)value).Length + "]";
        }
        if (value is ICollection)
        {
            Type type = value.GetType();
            string item = type.IsGenericType ? type.GetGenericArguments()[0].Name : "";
            // The generic arity suffix is cut and only the first type argument kept, so a
            // five-item List<GameObject> prints "List<GameObject>[5]".
            return type.Name.Split('`')[0] + "<" + item + ">[" + ((ICollection)value).Count + "]";
        }
        if (value is IFormattable)
        {
            // Catches remaining numbers such as int and long and prints them in invariant form.
            return ((IFormattable)value).ToString(null, Inv);
        }
        if (value is bool) return (bool)value ? "true" : "false";
        if (value.GetType().IsPrimitive || value.GetType().IsEnum) return value.ToString();
        // Anything else shows only its type name.
        return value.GetType().Name;
    }
}
