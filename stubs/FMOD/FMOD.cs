// Stand-in for FMOD Studio (the game's audio engine), written for this project.
// It plays no sound: events keep their state so it can be read back, and starts, stops,
// releases and one-shots are written to the log.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>Names an FMOD event by its path.</summary>
public class FMODAsset
{
    public string path;

    public override string ToString()
    {
        return path;
    }
}

/// <summary>The FMOD Studio system, created on first use.</summary>
public class FMOD_StudioSystem : MonoBehaviour
{
    private static FMOD_StudioSystem _instance;

    public static FMOD_StudioSystem instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("FMOD_StudioSystem").AddComponent<FMOD_StudioSystem>();
            }
            return _instance;
        }
    }

    public FMOD.Studio.EventInstance GetEvent(FMODAsset asset)
    {
        return new FMOD.Studio.EventInstance(asset == null ? null : asset.path);
    }

    public void PlayOneShot(FMODAsset asset, Vector3 position)
    {
        // Only writes the path and position to the log and never plays anything; the real
        // FMOD_StudioSystem.PlayOneShot plays the event at that position.
        Debug.Log("FMOD one-shot " + (asset == null ? null : asset.path) + " at " + position);
    }
}

namespace FMOD
{
    public enum RESULT
    {
        OK
    }
}

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        ALLOWFADEOUT
    }

    public struct ATTRIBUTES_3D
    {
        public Vector3 position;
    }

    public static class UnityUtil
    {
        public static ATTRIBUTES_3D to3DAttributes(Vector3 pos)
        {
            ATTRIBUTES_3D attributes = new ATTRIBUTES_3D();
            attributes.position = pos;
            return attributes;
        }
    }

    /// <summary>A named parameter of an event.</summary>
    public class ParameterInstance
    {
        public string name;
        public float value;

        public ParameterInstance(string name)
        {
            this.name = name;
        }

        public RESULT setValue(float v)
        {
            value = v;
            return RESULT.OK;
        }

        public override string ToString()
        {
            return name + "=" + value;
        }
    }

    /// <summary>One instance of an event, with its playing state, position and parameters.</summary>
    public class EventInstance
    {
        public string path;
        public bool playing;
        public Vector3 position;
        public Dictionary<string, ParameterInstance> parameters = new Dictionary<string, ParameterInstance>();

        public EventInstance(string path)
        {
            this.path = path;
        }

        public RESULT getParameter(string name, out ParameterInstance p)
        {
            // Any name gets a parameter, made on its first request, and the result is always OK;
            // FMOD returns an error result for a name the event doesn't have.
            if (!parameters.TryGetValue(name, out p))
            {
                p = new ParameterInstance(name);
                parameters[name] = p;
            }
            return RESULT.OK;
        }

        public RESULT set3DAttributes(ATTRIBUTES_3D a)
        {
            position = a.position;
            return RESULT.OK;
        }

        public RESULT start()
        {
            playing = true;
            Debug.Log("FMOD start " + path + " at " + position);
            return RESULT.OK;
        }

        public RESULT stop(STOP_MODE mode)
        {
            // The mode is ignored and playing turns false at once; in FMOD, ALLOWFADEOUT lets the
            // event fade out before it stops.
            playing = false;
            Debug.Log("FMOD stop " + path + " at " + position);
            return RESULT.OK;
        }

        public RESULT release()
        {
            Debug.Log("FMOD release " + path);
            return RESULT.OK;
        }

        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            text.Append("EventInstance(").Append(path);
            text.Append(", playing=").Append(playing);
            text.Append(", position=").Append(position);
            foreach (ParameterInstance p in parameters.Values)
            {
                text.Append(", ").Append(p);
            }
            text.Append(")");
            return text.ToString();
        }
    }
}
