// Stand-in for the iTween tweening plug-in (the plug-in cannot be had): each call adds an iTween component that tweens its object frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these nine of iTween's ease types exist, so code naming any other one does not compile
    /// against this stub.
    /// </summary>
    public enum EaseType
    {
        easeOutQuad, easeInCubic, easeInSine, easeOutExpo, linear, spring, easeInBounce, easeInBack,
        easeOutBack
    }

    private string _type;
    private string _method;
    private Hashtable _args;
    private float _time;
    private float _delay;
    private EaseType _ease;
    private bool _isLocal;
    private bool _started;
    private bool _paused;
    private bool _done;
    private float _runningTime;
    private float _percentage;
    private Vector3 _from;
    private Vector3 _to;
    private Vector3 _applied;
    private Vector3[] _path;
    private object _value;

    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
        {
            table.Add(args[i], args[i + 1]);
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move", "to"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, "move", "by"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, "rotate", "to"); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, "rotate", "add"); }
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, args, "rotate", "by"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, "scale", "to"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "shake", "position"); }

    public static void RotateTo(GameObject target, Vector3 rotation, float time)
    {
        RotateTo(target, Hash("rotation", rotation, "time", time));
    }

    public static void RotateAdd(GameObject target, Vector3 amount, float time)
    {
        RotateAdd(target, Hash("amount", amount, "time", time));
    }

    public static void ValueTo(GameObject target, Hashtable args)
    {
        // iTween also requires an "onupdate" entry and reports an error without it, but here a
        // ValueTo with no "onupdate" runs silently.
        if (!args.Contains("from") || !args.Contains("to"))
        {
            Debug.LogError("iTween Error: ValueTo() requires an 'from' and 'to' object!");
            return;
        }
        Launch(target, args, "value", args["from"].GetType().Name.ToLower());
    }

    public static int Count(GameObject target)
    {
        int count = 0;
        foreach (iTween tween in Tweens(target))
        {
            count++;
        }
        return count;
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in Tweens(target))
        {
            tween.Dispose();
        }
    }

    // Stops the tweens whose type and method ("moveto", "value"...) start with the given text.
    public static void Stop(GameObject target, string type)
    {
        foreach (iTween tween in Tweens(target))
        {
            if ((tween._type + tween._method).StartsWith(type.ToLower()))
            {
                tween.Dispose();
            }
        }
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in Tweens(target))
        {
            tween._paused = true;
        }
    }

    public static void Resume(GameObject target)
    {
        foreach (iTween tween in Tweens(target))
        {
            tween._paused = false;
        }
    }

    private static System.Collections.Generic.List<iTween> Tweens(GameObject target)
    {
        var list = new System.Collections.Generic.List<iTween>();
        if (target == null)
        {
            return list;
        }
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            if (!tween._done)
            {
                list.Add(tween);
            }
        }
        return list;
    }

    private static void Launch(GameObject target, Hashtable args, string type, string method)
    {
        // As iTween does: keys ignore case, ints and doubles become floats.
        var clean = new Hashtable();
        foreach (DictionaryEntry entry in args)
        {
            object value = entry.Value;
            if (value is int)
            {
                value = (float)(int)value;
            }
            else if (value is double)
            {
                value = (float)(double)value;
            }
            clean[entry.Key.ToString().ToLower()] = value;
        }
        var tween = target.AddComponent<iTween>();
        tween._type = type;
        tween._method = method;
        tween._args = clean;
        // Keys such as "looptype", "ignoretimescale" and "orienttopath" are accepted but never
        // read, so a tween here plays once on scaled time and does not turn along its path, where
        // iTween would loop, ignore the time scale or orient the object.
        tween._time = clean.Contains("time") ? (float)clean["time"] : 1f;
        tween._delay = clean.Contains("delay") ? (float)clean["delay"] : 0f;
        // The ease type must be an EaseType value, and a string here fails the cast, while iTween
        // also accepts the ease's name as a string.
        tween._ease = clean.Contains("easetype") ? (EaseType)clean["easetype"] : type == "value" ? EaseType.linear : EaseType.easeOutExpo;
        tween._isLocal = clean.Contains("islocal") && (bool)clean["islocal"];
    }

    private void Update()
    {
        if (_done || _paused)
        {
            return;
        }
        if (!_started)
        {
            if (_delay > 0f)
            {
                _delay -= Time.deltaTime;
                if (_delay > 0f)
                {
                    return;
                }
            }
            Begin();
            if (_done)
            {
                return;
            }
        }
        if (_percentage < 1f)
        {
            Apply();
            Callback("onupdate");
            _runningTime += Time.deltaTime;
            _percentage = _time > 0f ? _runningTime / _time : 1f;
        }
        else
        {
            _percentage = 1f;
            Apply();
            if (_type == "value")
            {
                Callback("onupdate");
            }
            Dispose();
            Callback("oncomplete");
        }
    }

    private void Dispose()
    {
        _done = true;
        Destroy(this);
    }

    // Targets are read when the tween starts (after its delay), as iTween does.
    private void Begin()
    {
        _started = true;
        if (_type != "value" && ConflictCheck())
        {
            return;
        }
        Callback("onstart");
        Transform t = transform;
        float distance = 0f;
        switch (_type)
        {
            case "move":
                _from = _isLocal ? t.localPosition : t.position;
                if (_method == "to" && _args.Contains("path"))
                {
                    BuildPath((Vector3[])_args["path"]);
                    // Returning here skips the "speed" step below, so a path's duration comes from
                    // "time" alone, while iTween turns a speed into a time using the path's
                    // length.
                    return;
                }
                _to = _method == "to" ? ReadVector("position", _from) : ReadVector("amount", Vector3.zero);
                distance = _method == "to" ? Vector3.Distance(_from, _to) : _to.magnitude;
                break;
            case "rotate":
                _from = _isLocal ? t.localEulerAngles : t.eulerAngles;
                if (_method == "to")
                {
                    _to = ReadVector("rotation", _from);
                    _to = new Vector3(Clerp(_from.x, _to.x), Clerp(_from.y, _to.y), Clerp(_from.z, _to.z));
                }
                else
                {
                    _to = ReadVector("amount", Vector3.zero) * (_method == "by" ? 360f : 1f);
                }
                break;
            case "scale":
                _from = t.localScale;
                _to = ReadVector("scale", _from);
                break;
            case "shake":
                _from = _isLocal ? t.localPosition : t.position;
                _to = ReadVector("amount", Vector3.zero);
                break;
            case "value":
                distance = ValueDistance(_args["from"], _args["to"]);
                break;
        }
        _applied = Vector3.zero;
        if (_args.Contains("speed"))
        {
            _time = distance / (float)_args["speed"];
        }
    }

    // A new move, rotate, scale or shake stops the running one of the same kind; an identical one
    // (a call repeated every frame) gives way to the running one instead.
    private bool ConflictCheck()
    {
        foreach (iTween other in GetComponents<iTween>())
        {
            if (other == this || !other._started || other._done || other._type != _type || other._method != _method)
            {
                continue;
            }
            if (SameArgs(other._args))
            {
                Dispose();
                return true;
            }
            other.Dispose();
        }
        return false;
    }

    private bool SameArgs(Hashtable other)
    {
        if (other.Count != _args.Count)
        {
            return false;
        }
        foreach (DictionaryEntry entry in _args)
        {
            if ((string)entry.Key != "id" && (!other.Contains(entry.Key) || !Equals(other[entry.Key], entry.Value)))
            {
                return false;
            }
        }
        return true;
    }

    private Vector3 ReadVector(string key, Vector3 start)
    {
        // Only a Vector3 is accepted, and a Transform here fails the cast, while iTween also takes
        // a Transform for targets such as "position" or "rotation".
        Vector3 v = _args.Contains(key) ? (Vector3)_args[key] : start;
        if (_args.Contains("x"))
        {
            v.x = (float)_args["x"];
        }
        if (_args.Contains("y"))
        {
            v.y = (float)_args["y"];
        }
        if (_args.Contains("z"))
        {
            v.z = (float)_args["z"];
        }
        return v;
    }

    // The Catmull-Rom control points of a path; "movetopath" (default true) starts it from here.
    private void BuildPath(Vector3[] supplied)
    {
        bool plotStart = _from != supplied[0] && (!_args.Contains("movetopath") || (bool)_args["movetopath"]);
        int offset = plotStart ? 2 : 1;
        _path = new Vector3[supplied.Length + offset + 1];
        if (plotStart)
        {
            _path[1] = _from;
        }
        Array.Copy(supplied, 0, _path, offset, supplied.Length);
        int n = _path.Length;
        _path[0] = _path[1] + (_path[1] - _path[2]);
        _path[n - 1] = _path[n - 2] + (_path[n - 2] - _path[n - 3]);
    }

    private Vector3 PathPoint(float t)
    {
        if (t >= 1f)
        {
            return _path[_path.Length - 2];
        }
        int sections = _path.Length - 3;
        int i = Math.Min((int)Math.Floor(t * sections), sections - 1);
        float u = t * sections - i;
        Vector3 a = _path[i], b = _path[i + 1], c = _path[i + 2], d = _path[i + 3];
        return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u)
            + (-a + c) * u + 2f * b);
    }

    private void Apply()
    {
        Transform t = transform;
        float e = Ease(_ease, _percentage);
        switch (_type)
        {
            case "move":
                if (_path != null)
                {
                    SetPosition(t, PathPoint(Math.Max(0f, Math.Min(1f, e))));
                }
                else if (_method == "to")
                {
                    SetPosition(t, _from + (_to - _from) * e);
                }
                else
                {
                    // MoveBy translates in the object's own axes, step by step.
                    Vector3 step = _to * e - _applied;
                    _applied += step;
                    t.position = t.position + t.rotation * step;
                }
                break;
            case "rotate":
                if (_method == "to")
                {
                    Quaternion q = Quaternion.Euler(_from + (_to - _from) * e);
                    if (_isLocal)
                    {
                        t.localRotation = q;
                    }
                    else
                    {
                        t.rotation = q;
                    }
                }
                else
                {
                    Vector3 step = _to * e - _applied;
                    _applied += step;
                    t.Rotate(step);
                }
                break;
            case "scale":
                t.localScale = _from + (_to - _from) * e;
                break;
            case "shake":
                float left = 1f - _percentage;
                SetPosition(t, _from + new Vector3(UnityEngine.Random.Range(-_to.x * left, _to.x * left),
                    UnityEngine.Random.Range(-_to.y * left, _to.y * left), UnityEngine.Random.Range(-_to.z * left, _to.z * left)));
                break;
            case "value":
                _value = Lerp(_args["from"], _args["to"], e);
                break;
        }
    }

    private void SetPosition(Transform t, Vector3 position)
    {
        if (_isLocal)
        {
            t.localPosition = position;
        }
        else
        {
            t.position = position;
        }
    }

    // A callback is a method name sent to the target (or to "<kind>target") with "<kind>params",
    // or a delegate; ValueTo's onupdate gets the current value.
    private void Callback(string kind)
    {
        if (!_args.Contains(kind))
        {
            return;
        }
        object arg = kind == "onupdate" && _type == "value" ? _value : _args[kind + "params"];
        var action = _args[kind] as Action<object>;
        if (action != null)
        {
            action(arg);
            return;
        }
        GameObject receiver = _args[kind + "target"] as GameObject;
        if ((object)receiver == null)
        {
            receiver = gameObject;
        }
        receiver.SendMessage((string)_args[kind], arg, SendMessageOptions.DontRequireReceiver);
    }

    private static object Lerp(object from, object to, float e)
    {
        if (from is Vector3)
        {
            return (Vector3)from + ((Vector3)to - (Vector3)from) * e;
        }
        if (from is Vector2)
        {
            return (Vector2)from + ((Vector2)to - (Vector2)from) * e;
        }
        if (from is Color)
        {
            Color a = (Color)from, b = (Color)to;
            return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
        }
        float f = (float)from;
        return f + ((float)to - f) * e;
    }

    private static float ValueDistance(object from, object to)
    {
        if (from is Vector3)
        {
            return Vector3.Distance((Vector3)from, (Vector3)to);
        }
        if (from is Vector2)
        {
            return Vector2.Distance((Vector2)from, (Vector2)to);
        }
        if (from is float)
        {
            return Math.Abs((float)from - (float)to);
        }
        return 0f;
    }

    // The end angle as the nearest turn from the start, so RotateTo takes the short way.
    private static float Clerp(float start, float end)
    {
        if (end - start < -180f)
        {
            return end + 360f;
        }
        if (end - start > 180f)
        {
            return end - 360f;
        }
        return end;
    }

    // The eased fraction for a percentage 0..1 (the iTween curves, written as 0..1 functions).
    private static float Ease(EaseType ease, float p)
    {
        const float s = 1.70158f;
        if (p >= 1f)
        {
            // The last step lands exactly on the target ("dial in").
            return 1f;
        }
        switch (ease)
        {
            case EaseType.easeOutQuad:
                return -p * (p - 2f);
            case EaseType.easeInCubic:
                return p * p * p;
            case EaseType.easeInSine:
                return 1f - MathF.Cos(p * MathF.PI / 2f);
            case EaseType.easeOutExpo:
                return 1f - MathF.Pow(2f, -10f * p);
            case EaseType.spring:
                float c = Math.Max(0f, Math.Min(1f, p));
                return (MathF.Sin(c * MathF.PI * (0.2f + 2.5f * c * c * c)) * MathF.Pow(1f - c, 2.2f) + c) * (1f + 1.2f * (1f - c));
            case EaseType.easeInBounce:
                return 1f - BounceOut(1f - p);
            case EaseType.easeInBack:
                return p * p * ((s + 1f) * p - s);
            case EaseType.easeOutBack:
                float q = p - 1f;
                return q * q * ((s + 1f) * q + s) + 1f;
            default:
                return Math.Max(0f, Math.Min(1f, p));
        }
    }

    private static float BounceOut(float p)
    {
        if (p < 1f / 2.75f)
        {
            return 7.5625f * p * p;
        }
        if (p < 2f / 2.75f)
        {
            p -= 1.5f / 2.75f;
            return 7.5625f * p * p + 0.75f;
        }
        if (p < 2.5f / 2.75f)
        {
            p -= 2.25f / 2.75f;
            return 7.5625f * p * p + 0.9375f;
        }
        p -= 2.625f / 2.75f;
        return 7.5625f * p * p + 0.984375f;
    }
}
