// Stand-in for the iTween tweening plug-in (iTween). A tween is a component on the object it
// moves: each frame it advances by Time.deltaTime, and when its time is up the object stands at
// the end value and "oncomplete" is sent, as in iTween. Plain: every ease type and path runs at an
// even pace along straight lines, orienttopath is not followed, and a tween plays once whatever
// its loop type. Only the members the game calls are here.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
        easeInBack,
        easeOutBack,
        easeInOutBack,
        easeInCirc,
        easeOutCirc,
        easeOutCubic,
        easeOutBounce,
    }

    public enum LoopType
    {
        none,
    }

    enum Kind
    {
        Move,
        MoveBy,
        Scale,
        Rotate,
        Value,
    }

    static readonly List<iTween> s_Running = new List<iTween>();

    Kind _kind;
    Hashtable _args;
    float _time;
    float _delay;
    float _elapsed;
    bool _started;
    bool _done;
    bool _isLocal;
    // Move, scale and rotate run along these points; a plain tween has two.
    Vector3[] _points;
    float _from;
    float _to;

    /// <summary>Pairs of key and value, as iTween takes its arguments. Keys ignore case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        // An odd last argument is dropped here, unlike iTween, whose Hash logs an error and
        // returns null.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Move, args);
    }

    public static void MoveBy(GameObject target, Hashtable args)
    {
        Launch(target, Kind.MoveBy, args);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Scale, args);
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        Launch(target, Kind.Scale, Hash("scale", scale, "time", time));
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Rotate, args);
    }

    /// <summary>Sends "onupdate" each frame with a float running from "from" to "to".</summary>
    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, Kind.Value, args);
    }

    /// <summary>Stops every running tween where it stands; none of them completes.</summary>
    public static void Stop()
    {
        foreach (iTween tween in s_Running.ToArray())
        {
            tween.Kill();
        }
    }

    /// <summary>Stops the tweens running on target where they stand.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in s_Running.ToArray())
        {
            if (tween == null || tween.gameObject == target)
            {
                tween.Kill();
            }
        }
    }

    /// <summary>The length of the path through the points, along straight lines.</summary>
    public static float PathLength(Vector3[] path)
    {
        float length = 0f;
        // Only the straight segments are summed, unlike iTween, which measures the curved path the
        // tween follows: points (0,0,0), (3,4,0), (3,4,12) give 5 + 12 = 17.
        for (int i = 1; i < path.Length; i++)
        {
            length += Vector3.Distance(path[i - 1], path[i]);
        }
        return length;
    }

    /// <summary>Draws the path in the editor's scene view; nothing is drawn here.</summary>
    public static void DrawPath(Vector3[] path)
    {
    }

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween._kind = kind;
        tween._args = args;
        // A "speed" argument is not read, unlike iTween, which derives the time from the speed and
        // the distance.
        tween._time = GetFloat(args, "time", 1f);
        tween._delay = GetFloat(args, "delay", 0f);
        s_Running.Add(tween);
    }

    void Update()
    {
        if (_done)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        if (!_started)
        {
            _delay -= deltaTime;
            if (_delay > 0f)
            {
                return;
            }
            Begin();
        }
        _elapsed += deltaTime;
        float t = _time <= 0f ? 1f : Mathf.Clamp01(_elapsed / _time);
        Apply(t);
        if (t >= 1f)
        {
            Complete();
        }
    }

    void Begin()
    {
        _started = true;
        // A newer tween of the same kind takes the object over, as in iTween.
        foreach (iTween other in s_Running.ToArray())
        {
            if (other != this && other != null && other._started && other._kind == _kind && other.gameObject == gameObject)
            {
                other.Kill();
            }
        }
        _isLocal = _args.ContainsKey("islocal") && Convert.ToBoolean(_args["islocal"]);
        Transform tran = transform;
        switch (_kind)
        {
            case Kind.Move:
                Vector3 start = _isLocal ? tran.localPosition : tran.position;
                if (_args["path"] is Vector3[] path && path.Length > 0)
                {
                    List<Vector3> points = new List<Vector3>(path);
                    // The "movetopath" argument is not read: the current position always leads the
                    // path unless it is already the first point, unlike iTween, where false leaves
                    // it out.
                    if (points[0] != start)
                    {
                        points.Insert(0, start);
                    }
                    _points = points.ToArray();
                }
                else
                {
                    Vector3 end = _args.ContainsKey("position") ? GetVector(_args["position"], start, false) : start;
                    _points = new Vector3[] { start, Axes(end) };
                }
                break;
            case Kind.MoveBy:
                Vector3 from = _isLocal ? tran.localPosition : tran.position;
                Vector3 amount = _args.ContainsKey("amount") ? (Vector3)_args["amount"] : Vector3.zero;
                amount.x += GetFloat(_args, "x", 0f);
                amount.y += GetFloat(_args, "y", 0f);
                amount.z += GetFloat(_args, "z", 0f);
                _points = new Vector3[] { from, from + amount };
                break;
            case Kind.Scale:
                Vector3 scale = tran.localScale;
                Vector3 toScale = _args.ContainsKey("scale") ? GetVector(_args["scale"], scale, true) : scale;
                _points = new Vector3[] { scale, Axes(toScale) };
                break;
            case Kind.Rotate:
                // The Euler angles run straight from start to end, so 350 to 10 passes through
                // 180, unlike iTween, which turns each axis the short way.
                Vector3 angles = _isLocal ? tran.localEulerAngles : tran.eulerAngles;
                Vector3 toAngles = _args.ContainsKey("rotation") ? GetAngles(_args["rotation"]) : angles;
                _points = new Vector3[] { angles, Axes(toAngles) };
                break;
            case Kind.Value:
                // Only numbers are read for from and to, unlike iTween, which also tweens vectors,
                // colours and rects.
                _from = GetFloat(_args, "from", 0f);
                _to = GetFloat(_args, "to", 0f);
                break;
        }
    }

    // "x", "y" and "z" set single axes of the end value.
    Vector3 Axes(Vector3 end)
    {
        if (_args.ContainsKey("x")) end.x = GetFloat(_args, "x", end.x);
        if (_args.ContainsKey("y")) end.y = GetFloat(_args, "y", end.y);
        if (_args.ContainsKey("z")) end.z = GetFloat(_args, "z", end.z);
        return end;
    }

    void Apply(float t)
    {
        Transform tran = transform;
        if (_kind == Kind.Value)
        {
            SendUpdate(Mathf.Lerp(_from, _to, t));
            return;
        }
        Vector3 value = Along(_points, t);
        switch (_kind)
        {
            case Kind.Move:
            case Kind.MoveBy:
                if (_isLocal) tran.localPosition = value; else tran.position = value;
                break;
            case Kind.Scale:
                tran.localScale = value;
                break;
            case Kind.Rotate:
                if (_isLocal) tran.localEulerAngles = value; else tran.eulerAngles = value;
                break;
        }
        SendUpdate(_args["onupdateparams"]);
    }

    static Vector3 Along(Vector3[] points, float t)
    {
        if (t >= 1f)
        {
            return points[points.Length - 1];
        }
        float total = PathLength(points);
        if (total <= 0f)
        {
            return points[points.Length - 1];
        }
        float left = total * t;
        for (int i = 1; i < points.Length; i++)
        {
            float segment = Vector3.Distance(points[i - 1], points[i]);
            if (left <= segment && segment > 0f)
            {
                return Vector3.Lerp(points[i - 1], points[i], left / segment);
            }
            left -= segment;
        }
        return points[points.Length - 1];
    }

    void SendUpdate(object value)
    {
        string method = _args["onupdate"] as string;
        if (!string.IsNullOrEmpty(method))
        {
            Send(_args["onupdatetarget"] as GameObject, method, value);
        }
    }

    void Complete()
    {
        Kill();
        string method = _args["oncomplete"] as string;
        if (!string.IsNullOrEmpty(method))
        {
            Send(_args["oncompletetarget"] as GameObject, method, _args["oncompleteparams"]);
        }
    }

    void Send(GameObject target, string method, object value)
    {
        if (target == null)
        {
            target = gameObject;
        }
        if (value == null)
        {
            target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }
    }

    void Kill()
    {
        _done = true;
        s_Running.Remove(this);
        if (this != null)
        {
            Destroy(this);
        }
    }

    static float GetFloat(Hashtable args, string key, float fallback)
    {
        object value = args[key];
        return value == null ? fallback : Convert.ToSingle(value);
    }

    Vector3 GetVector(object value, Vector3 fallback, bool scale)
    {
        if (value is Vector3)
        {
            return (Vector3)value;
        }
        Transform tran = value as Transform;
        if (tran != null)
        {
            return scale ? tran.localScale : (_isLocal ? tran.localPosition : tran.position);
        }
        return fallback;
    }

    Vector3 GetAngles(object value)
    {
        if (value is Vector3)
        {
            return (Vector3)value;
        }
        Transform tran = value as Transform;
        return tran != null ? (_isLocal ? tran.localEulerAngles : tran.eulerAngles) : Vector3.zero;
    }
}
