// Stands in for the iTween tweening library (global iTween; Fungus.iTween derives from it).
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these five of iTween's ease curves exist here, so any other name passed as a string
    /// makes Enum.Parse in ReadEase throw.
    /// </summary>
    public enum EaseType
    {
        easeOutQuad,
        easeInExpo, easeOutExpo,
        easeInBounce,
        easeInBack
    }

    private enum Kind
    {
        Move, Scale, Value, Fade, ShakeScale
    }

    private static GameObject cameraFade;

    private Kind kind;
    private Hashtable args;
    private float duration;
    private float delay;
    private float elapsed;
    private bool started;
    private bool finished;
    private EaseType ease;
    private bool isLocal;
    private Vector3 fromVector;
    private Vector3 toVector;
    private float[] fromValue;
    private float[] toValue;
    private Type valueType;

    // ---- public API ----

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("iTween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, false);
    }

    public static void MoveFrom(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move, true);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale, false);
    }

    public static void ShakeScale(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.ShakeScale, false);
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Value, false);
    }

    /// <summary>Creates (once) the full-screen fade object, transparent black; returns it.</summary>
    public static GameObject CameraFadeAdd()
    {
        if (cameraFade != null)
        {
            return cameraFade;
        }
        // The fade here is a UI Image on a new object with no Canvas; iTween builds it as a
        // screen-covering GUITexture instead.
        cameraFade = new GameObject("iTween Camera Fade");
        Image image = cameraFade.AddComponent<Image>();
        image.color = new Color(0f, 0f, 0f, 0f);
        image.raycastTarget = false;
        return cameraFade;
    }

    public static void CameraFadeTo(Hashtable args)
    {
        if (CheckCameraFade())
        {
            Launch(cameraFade, args, Kind.Fade, false);
        }
    }

    public static void CameraFadeFrom(Hashtable args)
    {
        if (CheckCameraFade())
        {
            Launch(cameraFade, args, Kind.Fade, true);
        }
    }

    public static void CameraFadeDestroy()
    {
        if (cameraFade != null)
        {
            Destroy(cameraFade);
            cameraFade = null;
        }
    }

    /// <summary>The eased fraction (0..1 in, 0..1 at the ends out) of the given curve.</summary>
    internal static float Evaluate(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.easeOutQuad: return 1f - (1f - t) * (1f - t);
            // Both expo curves are pinned to exactly 0 and 1 at their ends here; iTween's own
            // formulas stop short, with easeOutExpo giving 1 - 2^-10, about 0.999, at t = 1.
            case EaseType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
            case EaseType.easeInBack: return 2.70158f * t * t * t - 1.70158f * t * t;
            case EaseType.easeInBounce: return 1f - Bounce(1f - t);
            default: return t;
        }
    }

    // ---- running ----

    private static bool CheckCameraFade()
    {
        if (cameraFade == null)
        {
            Debug.LogError("iTween Error: You must first add a camera fade object with CameraFadeAdd() before attempting to use camera fading.");
            return false;
        }
        return true;
    }

    private static void Launch(GameObject target, Hashtable source, Kind kind, bool from)
    {
        if (target == null || source == null)
        {
            return;
        }
        // Keys such as speed, looptype, onstart and name are copied but never read, so those
        // iTween options have no effect here.
        Hashtable args = new Hashtable();
        foreach (DictionaryEntry entry in source)
        {
            object value = entry.Value;
            if (value is int || value is double || value is long)
            {
                value = Convert.ToSingle(value);
            }
            args[entry.Key.ToString().ToLowerInvariant()] = value;
        }

        // A new tween of the same kind replaces a running one on the same object.
        foreach (iTween other in target.GetComponents<iTween>())
        {
            if (!other.finished && other.kind == kind
                && (kind != Kind.Value || Equals(other.args["onupdate"], args["onupdate"])))
            {
                other.Kill();
            }
        }

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.duration = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
        tween.ease = ReadEase(args["easetype"]);
        tween.isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
        if (from)
        {
            // "From" tweens jump to the given values now and return to the current ones.
            tween.Capture();
            Vector3 swap = tween.toVector;
            tween.toVector = tween.fromVector;
            tween.fromVector = swap;
            tween.started = true;
            tween.Apply(0f);
        }
    }

    private static EaseType ReadEase(object value)
    {
        if (value is EaseType)
        {
            return (EaseType)value;
        }
        if (value is string)
        {
            return (EaseType)Enum.Parse(typeof(EaseType), (string)value, true);
        }
        return EaseType.easeOutExpo;
    }

    private void Kill()
    {
        finished = true;
        Destroy(this);
    }

    /// <summary>Reads the start values (now) and the end values (from the arguments).</summary>
    private void Capture()
    {
        Transform t = transform;
        switch (kind)
        {
            case Kind.Move:
                fromVector = isLocal ? t.localPosition : t.position;
                toVector = ReadVector("position", fromVector);
                break;
            case Kind.Scale:
                fromVector = t.localScale;
                toVector = ReadVector("scale", fromVector);
                break;
            case Kind.ShakeScale:
                fromVector = t.localScale;
                toVector = ReadVector("amount", Vector3.zero);
                break;
            case Kind.Fade:
                fromVector = new Vector3(GetAlpha(), 0f, 0f);
                float alpha = args.ContainsKey("alpha") ? Convert.ToSingle(args["alpha"])
                    : args.ContainsKey("amount") ? Convert.ToSingle(args["amount"]) : 0f;
                toVector = new Vector3(alpha, 0f, 0f);
                break;
            case Kind.Value:
                valueType = args["from"] == null ? typeof(float) : args["from"].GetType();
                fromValue = ToFloats(args["from"]);
                toValue = ToFloats(args["to"]);
                break;
        }
    }

    /// <summary>A Vector3 or Transform under key, with x/y/z overriding single axes of it.</summary>
    private Vector3 ReadVector(string key, Vector3 start)
    {
        Vector3 v = start;
        object value = args[key];
        if (value is Vector3)
        {
            v = (Vector3)value;
        }
        else if (value is Vector2)
        {
            v = (Vector2)value;
        }
        else if (value is Transform)
        {
            Transform other = (Transform)value;
            v = key == "scale" ? other.localScale : isLocal ? other.localPosition : other.position;
        }
        if (args.ContainsKey("x"))
        {
            v.x = Convert.ToSingle(args["x"]);
        }
        if (args.ContainsKey("y"))
        {
            v.y = Convert.ToSingle(args["y"]);
        }
        if (args.ContainsKey("z"))
        {
            v.z = Convert.ToSingle(args["z"]);
        }
        return v;
    }

    private void Update()
    {
        if (finished)
        {
            return;
        }
        if (args == null)
        {
            // A copy made by Instantiate carries no tween.
            Kill();
            return;
        }
        float dt = Time.deltaTime;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
            {
                return;
            }
            dt = -delay;
        }
        if (!started)
        {
            started = true;
            Capture();
        }
        elapsed += dt;
        float t = duration <= 0f ? 1f : Mathf.Clamp(elapsed / duration, 0f, 1f);
        Apply(t);
        Callback("onupdate");
        if (t >= 1f)
        {
            finished = true;
            Callback("oncomplete");
            Destroy(this);
        }
    }

    private void Apply(float t)
    {
        float e = Evaluate(ease, t);
        Transform tr = transform;
        switch (kind)
        {
            case Kind.Move:
            {
                Vector3 p = fromVector + (toVector - fromVector) * e;
                if (isLocal)
                {
                    tr.localPosition = p;
                }
                else
                {
                    tr.position = p;
                }
                break;
            }
            case Kind.Scale:
                tr.localScale = fromVector + (toVector - fromVector) * e;
                break;
            case Kind.ShakeScale:
                if (t >= 1f)
                {
                    tr.localScale = fromVector;
                }
                else
                {
                    float left = 1f - t;
                    tr.localScale = fromVector + new Vector3(
                        UnityEngine.Random.Range(-toVector.x, toVector.x) * left,
                        UnityEngine.Random.Range(-toVector.y, toVector.y) * left,
                        UnityEngine.Random.Range(-toVector.z, toVector.z) * left);
                }
                break;
            case Kind.Fade:
                SetAlpha(fromVector.x + (toVector.x - fromVector.x) * e);
                break;
            case Kind.Value:
                break;
        }
    }

    private void Callback(string name)
    {
        object method = args[name];
        if (method == null)
        {
            return;
        }
        GameObject target = args[name + "target"] as GameObject;
        if (target == null)
        {
            target = gameObject;
        }
        object parameter = args[name + "params"];
        if (kind == Kind.Value && name == "onupdate")
        {
            float t = duration <= 0f ? 1f : Mathf.Clamp(elapsed / duration, 0f, 1f);
            parameter = CurrentValue(Evaluate(ease, t));
        }
        try
        {
            if (parameter == null)
            {
                target.SendMessage(method.ToString(), SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                target.SendMessage(method.ToString(), parameter, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception e)
        {
            Engine.Report(e);
        }
    }

    private object CurrentValue(float e)
    {
        float[] v = new float[4];
        for (int i = 0; i < 4; i++)
        {
            v[i] = fromValue[i] + (toValue[i] - fromValue[i]) * e;
        }
        if (valueType == typeof(Vector2))
        {
            return new Vector2(v[0], v[1]);
        }
        if (valueType == typeof(Vector3))
        {
            return new Vector3(v[0], v[1], v[2]);
        }
        if (valueType == typeof(Color))
        {
            return new Color(v[0], v[1], v[2], v[3]);
        }
        return v[0];
    }

    private static float[] ToFloats(object value)
    {
        if (value is Vector2)
        {
            Vector2 v = (Vector2)value;
            return new float[] { v.x, v.y, 0f, 0f };
        }
        if (value is Vector3)
        {
            Vector3 v = (Vector3)value;
            return new float[] { v.x, v.y, v.z, 0f };
        }
        if (value is Color)
        {
            Color c = (Color)value;
            return new float[] { c.r, c.g, c.b, c.a };
        }
        return new float[] { value == null ? 0f : Convert.ToSingle(value), 0f, 0f, 0f };
    }

    /// <summary>The alpha of the first UI graphic or renderer on the object (and its children).</summary>
    private float GetAlpha()
    {
        Graphic graphic = GetComponentInChildren<Graphic>();
        if (graphic != null)
        {
            return graphic.color.a;
        }
        Renderer r = GetComponentInChildren<Renderer>();
        if (r != null && r.material != null)
        {
            return r.material.color.a;
        }
        return 1f;
    }

    private void SetAlpha(float alpha)
    {
        bool children = !args.ContainsKey("includechildren") || Convert.ToBoolean(args["includechildren"]);
        Graphic[] graphics = children ? GetComponentsInChildren<Graphic>(true) : GetComponents<Graphic>();
        foreach (Graphic g in graphics)
        {
            Color c = g.color;
            c.a = alpha;
            g.color = c;
        }
        Renderer[] renderers = children ? GetComponentsInChildren<Renderer>(true) : GetComponents<Renderer>();
        foreach (Renderer r in renderers)
        {
            if (r.material != null)
            {
                Color c = r.material.color;
                c.a = alpha;
                r.material.color = c;
            }
        }
    }

    private static float Bounce(float t)
    {
        const float n = 7.5625f;
        const float d = 2.75f;
        if (t < 1f / d)
        {
            return n * t * t;
        }
        if (t < 2f / d)
        {
            t -= 1.5f / d;
            return n * t * t + 0.75f;
        }
        if (t < 2.5f / d)
        {
            t -= 2.25f / d;
            return n * t * t + 0.9375f;
        }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}
