// The engine's part of a run: the scene builders, the player loop, the typed commands and the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Session
{
    /// <summary>
    /// Reads the engine's flag, so quitting by any path ends Program's read loop, not only the quit
    /// command.
    /// </summary>
    public bool Quit
    {
        get { return Engine.HasQuit; }
    }

    /// <summary>
    /// The order matters. The engine and the game's statics are reset first. Build is then
    /// registered as the scene builder, so later scene loads also go through it. The first scene is
    /// built, and one Step lets it start before the first screen is printed.
    /// </summary>
    public Session(string scene)
    {
        Engine.Reset();
        ResetGameStatics();
        SceneManager.Builder = Build;
        Build(scene);
        Engine.Step();
    }

    /// <summary>
    /// A snapshot of every resettable static field, taken once by the first Session and reused by
    /// every later one.
    /// </summary>
    static Dictionary<FieldInfo, object> initialStatics;

    /// <summary>Each start is a fresh process for the game: its static fields go back to the values they started with.</summary>
    static void ResetGameStatics()
    {
        // The first call only records the values, since the fields still hold their starting
        // values at that point. Every later call restores them from the snapshot.
        if (initialStatics == null)
        {
            initialStatics = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(SaveLoad).Assembly.GetTypes())
            {
                // Static fields of open generic types cannot be read without type arguments, so
                // those types are skipped.
                if (t.ContainsGenericParameters) continue;
                // DeclaredOnly lists each field only on the type that declares it. Const and
                // readonly fields are left out, so they are never written back.
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) initialStatics[f] = Copy(f.GetValue(null));
            }
            return;
        }
        // The snapshot is copied again on every restore, so changes the game makes during a run
        // never reach the stored values.
        foreach (KeyValuePair<FieldInfo, object> f in initialStatics) f.Key.SetValue(null, Copy(f.Value));
    }

    /// <summary>
    /// Arrays get a shallow clone. Lists and dictionaries are rebuilt through their constructor
    /// that takes a collection, which the field's type must have. The elements themselves are
    /// shared, and any other value, including null, is returned as it is.
    /// </summary>
    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if (value is System.Collections.IList || value is System.Collections.IDictionary) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    /// <summary>
    /// Scene names are case-sensitive: "map" builds the title and "Map" builds the map. Any other
    /// name throws.
    /// </summary>
    public static void Build(string scene)
    {
        switch (scene)
        {
            case "main": MainScene.Build(); break;
            case "map": MapScene.BuildTitle(); break;
            case "Map": MapScene.BuildMap(); break;
            case "autobattle": AutoBattleScene.Build(); break;
            default: throw new ArgumentException("No scene named " + scene + " (main, map, autobattle).");
        }
    }

    /// <summary>Runs one typed command and returns what changed on screen.</summary>
    public string Do(string line)
    {
        // The line splits only at the first space. "type Search two words" gives the command
        // "type" and the argument "Search two words".
        string[] parts = line.Trim().Split(new[] { ' ' }, 2);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        // The screen and the exception count are captured before the command runs, so only what
        // changed is reported.
        List<string> before = Lines();
        int errors = Engine.ExceptionCount;
        string note = "";
        switch (parts[0])
        {
            // Each input command is followed by one engine Step, so the effects of its handlers
            // show on screen before the diff is taken.
            case "click": note = Click(arg); Engine.Step(); break;
            case "type": note = Type(arg); Engine.Step(); break;
            case "drag": note = Drag(arg); Engine.Step(); break;
            // The seconds are parsed in the invariant culture, so "0.5" reads the same under any
            // locale. A malformed number throws out of Do.
            case "wait": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "show": return Screen();
            case "quit": Engine.Quit(); return "bye";
            default: return "unknown command: " + parts[0] + " (click, type, drag, wait, show, quit)";
        }
        // The notes from Click, Type and Drag already end in a newline. Diff lines follow them,
        // and TrimEnd drops the last newline, so an unchanged screen gives "".
        StringBuilder sb = new StringBuilder(note);
        foreach (string d in Diff(before, Lines())) sb.AppendLine(d);
        if (Engine.ExceptionCount > errors) sb.AppendLine("! " + (Engine.ExceptionCount - errors) + " exception(s), see the log");
        if (Quit) sb.AppendLine("bye");
        return sb.ToString().TrimEnd();
    }

    public string Screen()
    {
        return string.Join("\n", Lines());
    }

    /// <summary>Each active Text, InputField, Button and Toggle in hierarchy order.</summary>
    public static List<string> Lines()
    {
        List<string> lines = new List<string>();
        foreach (GameObject root in Engine.Roots()) Walk(root.transform, 0, lines);
        return lines;
    }

    static void Walk(Transform t, int depth, List<string> lines)
    {
        // An inactive object hides its whole subtree.
        if (!t.gameObject.activeInHierarchy) return;
        string pad = new string(' ', depth * 2);
        // Each object can add one line per matching component, indented two spaces per depth.
        // Examples are "[Name: text]", "<OpenLog>", "<Sub1 (disabled)>", "<Name: on>", "(Name)"
        // and "Label: Logbook". A Text inside an InputField is skipped, because the field's own
        // line already shows its text.
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is InputField f) lines.Add(pad + "[" + t.name + ": " + f.text + "]");
            else if (c is Button b) lines.Add(pad + "<" + t.name + ">" + (b.interactable ? "" : " (disabled)"));
            else if (c is Collider && t.GetComponent<ClickableObject>() != null) lines.Add(pad + "(" + t.name + ")");
            else if (c is Toggle g) lines.Add(pad + "<" + t.name + ": " + (g.isOn ? "on" : "off") + ">");
            else if (c is Text x && x.enabled && !string.IsNullOrEmpty(x.text) && t.GetComponentInParent<InputField>() == null)
                lines.Add(pad + t.name + ": " + x.text);
        }
        for (int i = 0; i < t.childCount; i++) Walk(t.GetChild(i), depth + 1, lines);
    }

    /// <summary>
    /// Returns the first active object with that exact name, searching roots in order and each tree
    /// depth-first. When a name is repeated, the earlier one wins.
    /// </summary>
    static GameObject Find(string name)
    {
        foreach (GameObject root in Engine.Roots())
        {
            GameObject found = Find(root.transform, name);
            if (found != null) return found;
        }
        return null;
    }

    static GameObject Find(Transform t, string name)
    {
        if (!t.gameObject.activeInHierarchy) return null;
        if (t.name == name) return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = Find(t.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>
    /// A target is handled by the first kind that applies: a Button, then pointer-click handlers,
    /// then a world-object tap.
    /// </summary>
    static string Click(string name)
    {
        GameObject go = Find(name);
        if (go == null) return "nothing named " + name + " on screen\n";
        Button button = go.GetComponent<Button>();
        if (button != null)
        {
            if (!button.interactable || !button.enabled) return name + " is disabled\n";
            // An exception from a handler is passed to the engine instead of escaping, so Do can
            // count it.
            try { button.onClick.Invoke(); } catch (Exception e) { Engine.Report(e); }
            return "";
        }
        IPointerClickHandler[] handlers = go.GetComponents<IPointerClickHandler>();
        if (handlers.Length > 0)
        {
            PointerEventData data = Pointer(go);
            foreach (IPointerClickHandler h in handlers) h.OnPointerClick(data);
            return "";
        }
        // A tap on a world object: the pointer goes down over its screen point and comes up a frame later.
        if (Camera.main != null) Input.Tap(Camera.main.WorldToScreenPoint(go.transform.position));
        // DontRequireReceiver means objects with none of these methods raise no error.
        go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
        // With a camera, the tap needs this Step on top of the one Do runs afterwards.
        if (Camera.main != null) Engine.Step();
        return "";
    }

    static string Type(string arg)
    {
        string[] parts = arg.Split(new[] { ' ' }, 2);
        GameObject go = Find(parts[0]);
        InputField field = go != null ? go.GetComponent<InputField>() : null;
        if (field == null) return "no input field named " + parts[0] + " on screen\n";
        // Everything after the field name is the text, spaces included. With no text, the field is
        // cleared.
        field.text = parts.Length > 1 ? parts[1] : "";
        try { field.onEndEdit.Invoke(field.text); } catch (Exception e) { Engine.Report(e); }
        return "";
    }

    static string Drag(string arg)
    {
        // The order follows a real drag: begin and drag on the source, drop on the target, then
        // end on the source. The pointer position moves from the source's position to the target's
        // in between.
        string[] parts = arg.Split(' ');
        GameObject from = Find(parts[0]);
        GameObject to = parts.Length > 1 ? Find(parts[1]) : null;
        if (from == null || to == null) return "drag needs two objects on screen\n";
        PointerEventData data = Pointer(from);
        data.pointerDrag = from;
        foreach (IBeginDragHandler h in from.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
        data.position = Pointer(to).position;
        foreach (IDragHandler h in from.GetComponents<IDragHandler>()) h.OnDrag(data);
        foreach (IDropHandler h in to.GetComponents<IDropHandler>()) h.OnDrop(data);
        foreach (IEndDragHandler h in from.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
        return "";
    }

    static PointerEventData Pointer(GameObject target)
    {
        PointerEventData data = new PointerEventData(EventSystem.current);
        Vector3 p = target.transform.position;
        // The transform's x and y are used directly as the pointer position, with no camera
        // conversion.
        data.position = new Vector2(p.x, p.y);
        data.pointerPress = target;
        return data;
    }

    /// <summary>Lines removed ("- ") and added ("+ "), by the longest common subsequence.</summary>
    static IEnumerable<string> Diff(List<string> a, List<string> b)
    {
        // l[i, j] is the length of the longest common subsequence of a[i..] and b[j..]. It is
        // filled from the ends backwards, and the extra last row and column stay zero.
        int[,] l = new int[a.Count + 1, b.Count + 1];
        for (int i = a.Count - 1; i >= 0; i--)
            for (int j = b.Count - 1; j >= 0; j--)
                l[i, j] = a[i] == b[j] ? l[i + 1, j + 1] + 1 : Math.Max(l[i + 1, j], l[i, j + 1]);
        int x = 0, y = 0;
        while (x < a.Count || y < b.Count)
        {
            // Equal lines are passed over silently. On a tie a removal comes first. For a = [X, Y]
            // and b = [Y, Z]: l[1,0] = 1 ≥ l[0,1] = 0 gives "- X", then Y matches Y, then "+ Z".
            if (x < a.Count && y < b.Count && a[x] == b[y]) { x++; y++; }
            else if (x < a.Count && (y == b.Count || l[x + 1, y] >= l[x, y + 1])) yield return "- " + a[x++];
            else yield return "+ " + b[y++];
        }
    }
}
