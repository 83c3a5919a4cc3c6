// The host's part: starts a scene, applies the user's steps, each followed by a frame, and prints
// the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Drives a built scene from text commands: Start makes the assets and loads a scene, Step applies
/// one command and then, for all but frames, runs one frame, and Screen prints the active objects
/// as an indented tree. A command reaches the game either by reflection, setting a static property
/// or a field or calling a method found by type and member name, or as pointer events sent to an
/// object found by a slash-separated name path. Every lookup starts from the full array of
/// Transforms, so it sees whatever the last frame left in the scene.
/// </summary>
public static class Host
{
    /// <summary>Makes the assets, builds the scene and runs its first frame.</summary>
    public static void Start(string url, string scene)
    {
        // Assets come first, since the scene builders read Scenes.data and Scenes.game.
        Scenes.MakeAssets(url);
        Engine.scenes = Scenes.names;
        Engine.buildScene = Scenes.Build;
        Engine.quit = false;
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    /// <summary>
    /// `Type.Method [arg]`, `Type.field value`, `click A`, `drag A B` or `frames N`; a name may be a
    /// path such as Ship#1/Hull#2/archor#3.
    /// </summary>
    public static void Step(string step)
    {
        // Words are split on single spaces, so a method or field gets the rest of the step, not
        // words[1]: "Type.field two words" passes "two words".
        string[] words = step.Split(' ');
        if (words[0] == "frames")
        {
            // "frames 3" runs three frames and returns without the extra frame at the end; 0 or a
            // negative count runs none, and a count that is not a number throws out of Step, as
            // this is outside the try.
            for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
            return;
        }
        try
        {
            if (words[0] == "click")
                ExecuteEvents.Execute(Find<IPointerClickHandler>(words[1]), new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            else if (words[0] == "drag")
            {
                GameObject from = Find<IBeginDragHandler>(words[1]), to = Find<IDropHandler>(words[2]);
                var pointer = new PointerEventData(EventSystem.current);
                // Begin-drag goes before drop because GarageAnchorDragger records the start anchor
                // on GarageUserShipBuilder.from in OnBeginDrag and reads it in OnDrop; the one
                // PointerEventData is shared by all three calls.
                ExecuteEvents.Execute(from, pointer, ExecuteEvents.beginDragHandler);
                ExecuteEvents.Execute(from, pointer, ExecuteEvents.dragHandler);
                ExecuteEvents.Execute(to, pointer, ExecuteEvents.dropHandler);
            }
            else Set(words[0], step.Substring(words[0].Length).Trim());
        }
        catch (Exception e)
        {
            // MethodInfo.Invoke wraps what the called method throws, so the inner exception's
            // message is logged when there is one, and the run goes on to the frame.
            Debug.LogError(string.Format("step \"{0}\": {1}", step, (e.InnerException ?? e).Message));
        }
        Engine.Frame();
    }

    static void Set(string member, string arg)
    {
        // The last dot splits type from member, so a namespaced type keeps its dots:
        // "Ns.Type.Method 1" gives type Ns.Type and member Method; with no dot, Substring gets -1
        // and throws.
        int dot = member.LastIndexOf('.');
        string typeName = member.Substring(0, dot), name = member.Substring(dot + 1);
        Type type = new[] { typeof(Game).Assembly, typeof(Engine).Assembly }.SelectMany(a => a.GetTypes()).First(t => t.FullName == typeName);
        PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static);
        FieldInfo field = type.GetField(name);
        if (property != null)
        {
            property.SetValue(null, Convert.ChangeType(arg, property.PropertyType, CultureInfo.InvariantCulture));
            return;
        }
        // A static field needs no object; an instance field and every method go to the first
        // object of the type found, and if there is none the index throws.
        object target = field != null && field.IsStatic ? null : Object.FindObjectsOfType(type)[0];
        if (field == null)
        {
            // As a button's persistent call: the overload that takes the argument, numbers first.
            Type[] order = { typeof(int), typeof(float), typeof(bool), typeof(string) };
            // Overloads are kept by argument count, none for an empty argument and one otherwise,
            // then sorted int, float, bool, string; IndexOf gives -1 for any other type and &
            // int.MaxValue makes that int.MaxValue, so such overloads come last. "2" calls an int
            // overload before a string one; "yes" fails int, float and bool and reaches the string
            // overload.
            foreach (MethodInfo m in type.GetMethods().Where(m => m.Name == name && m.GetParameters().Length == (arg == "" ? 0 : 1))
                .OrderBy(m => m.GetParameters().Length == 0 ? 0 : Array.IndexOf(order, m.GetParameters()[0].ParameterType) & int.MaxValue))
            {
                object[] args = arg == "" ? new object[0] : new[] { __Convert(arg, m.GetParameters()[0].ParameterType) };
                // A failed conversion comes back null, so that overload is skipped and the next
                // one tried.
                if (args.Length == 0 || args[0] != null)
                {
                    m.Invoke(target, args);
                    return;
                }
            }
            throw new ArgumentException("no method " + member + " that takes \"" + arg + "\"");
        }
        object current = field.GetValue(target);
        // Through the field's current value, a Scrollbar or InputField is changed on the control
        // itself rather than replaced; a GameObject field takes the first object that the path
        // names, and a path naming none throws.
        if (current is Scrollbar bar) bar.value = float.Parse(arg, CultureInfo.InvariantCulture);
        else if (current is InputField input) input.text = arg;
        else if (field.FieldType == typeof(GameObject)) field.SetValue(target, __Named(arg).First().gameObject);
        else field.SetValue(target, Convert.ChangeType(arg, field.FieldType, CultureInfo.InvariantCulture));
    }

    static object __Convert(string arg, Type type)
    {
        try { return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture); }
        catch (Exception) { return null; }
    }

    static Transform[] __Transforms() { return (Transform[])Object.FindObjectsOfType(typeof(Transform)); }

    /// <summary>The active objects whose name, and their parents' names, end the path.</summary>
    static System.Collections.Generic.IEnumerable<Transform> __Named(string path)
    {
        // A path is matched from its last name up through the parents and need not reach a root:
        // "Canvas/Play" matches any Play whose parent is named Canvas, and running out of parents
        // before the names end fails the match.
        string[] names = path.Split('/');
        return __Transforms().Where(t =>
        {
            for (int i = names.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != names[i]) return false;
            return true;
        });
    }

    /// <summary>The named object, or the first object under it, that handles the event.</summary>
    static GameObject Find<T>(string path) where T : IEventSystemHandler
    {
        GameObject found = __Named(path).Select(__Handler<T>).FirstOrDefault(g => g != null);
        if (found == null) throw new ArgumentException("no object " + path + " to take " + typeof(T).Name);
        return found;
    }

    static GameObject __Handler<T>(Transform t) where T : IEventSystemHandler
    {
        // The object's own components are checked first; only when none handles T are the children
        // searched, depth first in transform order, so a UIButton's Button takes a click before
        // its Label child is looked at.
        if (ExecuteEvents.CanHandleEvent<T>(t.gameObject)) return t.gameObject;
        foreach (Transform child in t)
        {
            GameObject found = __Handler<T>(child);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The scene's active objects as a tree, with each Text, Light and material.</summary>
    public static string Screen()
    {
        var screen = new StringBuilder();
        foreach (Transform root in __Transforms().Where(t => t.parent == null)) __Print(screen, root, "");
        return screen.ToString();
    }

    static void __Print(StringBuilder screen, Transform t, string indent)
    {
        // An inactive object is left out with all its children, so a hidden dialog prints nothing.
        if (!t.gameObject.activeSelf) return;
        // Unity lists the Transform first, and its position and rotation are already printed, so
        // it is skipped.
        Component[] components = t.gameObject.GetComponents<Component>().Skip(1).ToArray();
        screen.AppendLine(string.Format("{0}{1} at {2} rot {3} [{4}]", indent, t.name, t.position, t.eulerAngles, string.Join(", ", components.Select(c => c.GetType().Name))));
        foreach (Component c in components)
        {
            if (c is Text text) screen.AppendLine(indent + "  text: " + text.text);
            if (c is Light light) screen.AppendLine(string.Format("{0}  light: {1} intensity {2}", indent, light.color, light.intensity));
            foreach (FieldInfo f in c.GetType().GetFields().Where(f => f.FieldType == typeof(Material)))
                if (f.GetValue(c) is Material m) screen.AppendLine(indent + "  material " + m);
        }
        foreach (Transform child in t) __Print(screen, child, indent + "  ");
    }
}
