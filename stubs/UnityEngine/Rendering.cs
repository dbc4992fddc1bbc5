// Stand-in for Unity (UnityEngine and UnityEngine.UI): cameras, renderers, materials, lights, particles,
// animators, UI text and the render and quality settings. Unity can't be had here, so this is a plain
// replacement written for this project: nothing is drawn, each part keeps its state to be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal const int screenWidth = 1920;
        internal const int screenHeight = 1080;

        public float fieldOfView = 60f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in Engine.FindObjects<Camera>())
                {
                    if (Engine.Live(camera) && camera.tag == "MainCamera")
                        return camera;
                }
                return null;
            }
        }

        /// <summary>The ray from the camera through that screen point.</summary>
        public Ray ScreenPointToRay(Vector3 point)
        {
            float slope = MathF.Tan(fieldOfView * MathF.PI / 360f) / (screenHeight / 2f);
            Vector3 direction = transform.forward
                + transform.right * ((point.x - screenWidth / 2f) * slope)
                + transform.up * ((point.y - screenHeight / 2f) * slope);
            return new Ray(transform.position, direction);
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name)
        {
            this.name = name;
        }

        /// <summary>A copy of source, as Unity makes for a renderer's own material.</summary>
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            colors = new Dictionary<string, Color>(source.colors);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value)
        {
            colors[propertyName] = value;
        }

        public Color GetColor(string propertyName)
        {
            Color value;
            return colors.TryGetValue(propertyName, out value) ? value : new Color(0, 0, 0, 0);
        }

        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, Color> pair in colors)
                parts.Add(pair.Key + " " + pair.Value);
            return name + " {" + string.Join(", ", parts) + "}";
        }
    }

    public class Renderer : Behaviour
    {
        Material[] shared = new Material[0];
        [NonSerialized] bool[] own = new bool[0];

        /// <summary>The box of the mesh in the object's own space; this stand-in has no meshes.</summary>
        public Bounds localBounds;

        public Material[] sharedMaterials
        {
            get { return (Material[])shared.Clone(); }
            set
            {
                shared = (Material[])value.Clone();
                own = new bool[shared.Length];
            }
        }

        /// <summary>A copy of the array of this renderer's own materials, copied from the shared ones on first use.</summary>
        public Material[] materials
        {
            get
            {
                if (own.Length != shared.Length)
                    own = new bool[shared.Length];
                for (int i = 0; i < shared.Length; i++)
                {
                    if (!own[i] && shared[i] != null)
                    {
                        shared[i] = new Material(shared[i]);
                        own[i] = true;
                    }
                }
                return (Material[])shared.Clone();
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get { return materials[0]; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public float intensity = 1f;
    }

    public class ParticleSystem : Component
    {
        public int maxParticles = 1000;
        public float emissionRate = 10f;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    /// <summary>Keeps its parameters to be read back; no clip plays.</summary>
    public class Animator : Behaviour
    {
        public Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            parameters[name] = "trigger";
        }
    }

    public class AnimationClip : Object
    {
    }

    public class AnimationState
    {
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static float fogDensity { get; set; }
        public static Color fogColor { get; set; }

        internal static void Reset()
        {
            fog = false;
            fogDensity = 0.01f;
            fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        }
    }

    /// <summary>The six quality levels of a new Unity project; it starts at the highest.</summary>
    public static class QualitySettings
    {
        static int level = 5;

        public static string[] names
        {
            get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; }
        }

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void IncreaseLevel()
        {
            level = Math.Min(level + 1, names.Length - 1);
        }

        public static void DecreaseLevel()
        {
            level = Math.Max(level - 1, 0);
        }

        internal static void Reset()
        {
            level = names.Length - 1;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
        public float alpha = 1f;

        /// <summary>Sets the text's alpha; nothing is drawn, so there is no fade to wait for.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            this.alpha = alpha;
        }
    }
}
