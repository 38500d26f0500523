// Scene-building helpers: objects, UI widgets and Inspector fields filled the way a scene would.
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Ui
{
    public static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // SetParent with false keeps the new object's local position instead of its world
        // position. A null parent leaves the object at the root.
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        // The active state is set before the component is added, so the component of an inactive
        // object does not run Awake until that object is activated.
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick, string label = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        // The caption is a child Text named "Label". With a null label the button has no text.
        if (label != null) Text("Label", go.transform, label);
        return b;
    }

    public static InputField Input(string name, Transform parent, UnityAction<string> onEndEdit)
    {
        GameObject go = Obj(name, parent);
        InputField field = go.AddComponent<InputField>();
        field.textComponent = Text("Text", go.transform);
        if (onEndEdit != null) field.onEndEdit.AddListener(onEndEdit);
        return field;
    }

    /// <summary>Fills the Inspector field of owner with a new child object named after the field, carrying T.</summary>
    public static T Field<T>(Component owner, string field, bool active = true) where T : Component
    {
        // Text and Button go through their own builders, so active has no effect for them, and a
        // Button made here has no listener. Any other type is added with the given active state.
        T value = typeof(T) == typeof(Text) ? (T)(Component)Text(field, owner.transform)
            : typeof(T) == typeof(Button) ? (T)(Component)Button(field, owner.transform, null)
            : Add<T>(field, owner.transform, active);
        Set(owner, field, value);
        return value;
    }

    /// <summary>A GameObject field: a new child object named after the field.</summary>
    public static GameObject Child(Component owner, string field, bool active = true)
    {
        GameObject go = Obj(field, owner.transform, active);
        Set(owner, field, go);
        return go;
    }

    public static void Set(object owner, string field, object value)
    {
        // The lookup is by exact name on the owner's runtime type, covering public and private
        // instance fields. Private fields declared on a base class are not found, and a name that
        // is not found leaves f null, so SetValue throws.
        FieldInfo f = owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        f.SetValue(owner, value);
    }
}
