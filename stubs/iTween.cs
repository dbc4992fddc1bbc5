// Stand-in for iTween (a tweening library), written for this project.
// A small working replacement: RotateTo, RotateBy and MoveTo, driven by Update and Time.deltaTime.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// One running tween. The static methods add one of these to the target object; it works in
/// Update and removes itself when done.
/// </summary>
public class iTween : MonoBehaviour
{
    private enum Kind
    {
        RotateTo,
        RotateBy,
        MoveTo
    }

    private Kind kind;
    private bool[] named = new bool[3];
    private Vector3 target;
    private bool isLocal;
    private string easeType = "easeOutExpo";
    private float delay;
    private float duration = 1f;
    private float speed;
    private bool useSpeed;
    private string onComplete;
    private GameObject onCompleteTarget;

    private bool started;
    private bool done;
    private float elapsed;
    private float lastEase;
    private Vector3 start;
    private Vector3 change;

    /// <summary>Builds a table from key/value pairs; keys are compared without regard to case.</summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Turns the named axes the short way to the given angles.</summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.RotateTo);
    }

    /// <summary>Turns about the named axes by the given whole turns (1 = 360 degrees).</summary>
    public static void RotateBy(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.RotateBy);
    }

    /// <summary>Moves to "position", or along the named axes to the given values.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.MoveTo);
    }

    private static void Launch(GameObject target, Hashtable args, Kind kind)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.Configure(args);
    }

    private void Configure(Hashtable args)
    {
        // Copy so that keys match without regard to case even if the caller built the table itself.
        Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry entry in args)
        {
            table[entry.Key] = entry.Value;
        }

        if (kind == Kind.MoveTo && table.ContainsKey("position"))
        {
            target = (Vector3)table["position"];
            named[0] = true;
            named[1] = true;
            named[2] = true;
        }
        else
        {
            if (table.ContainsKey("x"))
            {
                target.x = Convert.ToSingle(table["x"]);
                named[0] = true;
            }
            if (table.ContainsKey("y"))
            {
                target.y = Convert.ToSingle(table["y"]);
                named[1] = true;
            }
            if (table.ContainsKey("z"))
            {
                target.z = Convert.ToSingle(table["z"]);
                named[2] = true;
            }
        }

        if (table.ContainsKey("time"))
        {
            duration = Convert.ToSingle(table["time"]);
        }
        else if (table.ContainsKey("speed"))
        {
            speed = Convert.ToSingle(table["speed"]);
            useSpeed = true;
        }
        if (table.ContainsKey("delay"))
        {
            delay = Convert.ToSingle(table["delay"]);
        }
        if (table.ContainsKey("isLocal"))
        {
            isLocal = Convert.ToBoolean(table["isLocal"]);
        }
        if (table.ContainsKey("easeType"))
        {
            easeType = Convert.ToString(table["easeType"]);
        }
        if (table.ContainsKey("onComplete"))
        {
            onComplete = Convert.ToString(table["onComplete"]);
        }
        if (table.ContainsKey("onCompleteTarget"))
        {
            onCompleteTarget = table["onCompleteTarget"] as GameObject;
        }
    }

    void Update()
    {
        if (done)
        {
            return;
        }

        float step = Time.deltaTime;
        if (!started)
        {
            if (delay > 0f)
            {
                delay -= step;
                if (delay > 0f)
                {
                    return;
                }
                // The part of this frame left over after the delay counts towards the tween.
                step = -delay;
            }
            Begin();
        }

        elapsed += step;
        float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
        Apply(Ease(easeType, t));
        if (t >= 1f)
        {
            Finish();
        }
    }

    // Reads the start values and works out the change (and the duration when a speed was given).
    private void Begin()
    {
        started = true;
        if (kind == Kind.RotateTo)
        {
            start = isLocal ? transform.localEulerAngles : transform.eulerAngles;
            change = Vector3.zero;
            if (named[0])
            {
                change.x = ShortAngle(target.x - start.x);
            }
            if (named[1])
            {
                change.y = ShortAngle(target.y - start.y);
            }
            if (named[2])
            {
                change.z = ShortAngle(target.z - start.z);
            }
        }
        else if (kind == Kind.RotateBy)
        {
            start = Vector3.zero;
            change = new Vector3(
                named[0] ? target.x * 360f : 0f,
                named[1] ? target.y * 360f : 0f,
                named[2] ? target.z * 360f : 0f);
        }
        else
        {
            start = isLocal ? transform.localPosition : transform.position;
            change = new Vector3(
                named[0] ? target.x - start.x : 0f,
                named[1] ? target.y - start.y : 0f,
                named[2] ? target.z - start.z : 0f);
        }

        if (useSpeed)
        {
            duration = speed > 0f ? change.magnitude / speed : 0f;
        }
    }

    // Sets the object to where the tween is at eased progress e (0 to 1).
    private void Apply(float e)
    {
        if (kind == Kind.RotateBy)
        {
            float d = e - lastEase;
            lastEase = e;
            if (change.x != 0f)
            {
                transform.Rotate(Vector3.right, change.x * d);
            }
            if (change.y != 0f)
            {
                transform.Rotate(Vector3.up, change.y * d);
            }
            if (change.z != 0f)
            {
                transform.Rotate(Vector3.forward, change.z * d);
            }
            return;
        }

        // The axes not named have no change, so they keep their start values.
        Vector3 value = start + change * e;

        if (kind == Kind.RotateTo)
        {
            if (isLocal)
            {
                transform.localEulerAngles = value;
            }
            else
            {
                transform.eulerAngles = value;
            }
        }
        else
        {
            if (isLocal)
            {
                transform.localPosition = value;
            }
            else
            {
                transform.position = value;
            }
        }
    }

    private void Finish()
    {
        done = true;
        if (!string.IsNullOrEmpty(onComplete))
        {
            GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
            receiver.SendMessage(onComplete);
        }
        Destroy(this);
    }

    // The signed difference in degrees, in -180..180, so a turn goes the short way.
    private static float ShortAngle(float degrees)
    {
        return ((degrees % 360f) + 540f) % 360f - 180f;
    }

    private static float Ease(string name, float t)
    {
        switch ((name ?? "").ToLowerInvariant())
        {
            case "linear":
                return t;
            case "easeinoutsine":
                return (float)(-0.5 * (Math.Cos(Math.PI * t) - 1.0));
            case "easeincubic":
                return t * t * t;
            case "easeinsine":
                return (float)(1.0 - Math.Cos(t * Math.PI / 2.0));
            case "easeoutbounce":
                return EaseOutBounce(t);
            default:
                // easeOutExpo, iTween's default.
                return t >= 1f ? 1f : (float)(1.0 - Math.Pow(2.0, -10.0 * t));
        }
    }

    private static float EaseOutBounce(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
