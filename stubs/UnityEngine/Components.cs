// Stand-in for the Unity 4 engine (UnityEngine.dll): a perspective camera, and plain state holders
// for what Unity draws or plays (animation, sound, particles, lights, renderers, materials, textures,
// fonts). Nothing is rendered or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c && c.enabled) return c;
                }
                return null;
            }
        }

        float Tan { get { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Screen pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3((l.x / (z * Tan * Aspect) + 1) * Screen.width / 2, (l.y / (z * Tan) + 1) * Screen.height / 2, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 l = new Vector3((s.x * 2 / Screen.width - 1) * s.z * Tan * Aspect, (s.y * 2 / Screen.height - 1) * s.z * Tan, s.z);
            return transform.position + transform.rotation * l;
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            Vector3 d = new Vector3((s.x * 2 / Screen.width - 1) * Tan * Aspect, (s.y * 2 / Screen.height - 1) * Tan, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;

        /// <summary>
        /// Any name is stored here; Unity only warns for a name that is not a parameter of the
        /// controller.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1;
        public float time;
    }

    public class Animation : Behaviour
    {
        /// <summary>Names of the clips the object holds; the first is played by Play().</summary>
        public string[] clips = new string[0];
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public bool isPlaying { get { return playing != null; } }
        public string Playing { get { return playing; } }

        /// <summary>
        /// A state is made for any name; Unity gives null for a clip the Animation does not hold.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                if (!states.TryGetValue(name, out s)) { s = new AnimationState(); s.name = name; states[name] = s; }
                return s;
            }
        }

        public bool Play() { return clips.Length > 0 && Play(clips[0]); }
        /// <summary>
        /// Any name plays and gives true, and isPlaying then stays true until Stop; Unity returns
        /// false for a missing clip and ends a clip that plays once by itself.
        /// </summary>
        public bool Play(string name) { playing = name; this[name].time = 0; return true; }
        public void CrossFade(string name) { Play(name); }
        public void Stop() { playing = null; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        bool playing;

        public bool isPlaying { get { return playing && !AudioListener.pause; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material((Shader)null);
        /// <summary>
        /// It holds one material: the getter gives it alone and the setter keeps only the first,
        /// where Unity keeps one per material slot.
        /// </summary>
        public Material[] materials
        {
            get { return new[] { material }; }
            set { if (value.Length > 0) material = value[0]; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;

        public void SetPosition(int index, Vector3 position)
        {
            // The array grows for a higher index, where Unity needs SetVertexCount first.
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class TrailRenderer : Renderer { }

    public class Shader : Object
    {
        /// <summary>
        /// A shader is given for any name; Unity returns null for one it cannot find.
        /// </summary>
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public int renderQueue = 2000;
        public Vector2 mainTextureOffset = Vector2.zero, mainTextureScale = new Vector2(1, 1);
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        public void SetFloat(string property, float value) { properties[property] = value; }
        public void SetColor(string property, Color value) { properties[property] = value; }
        public void SetTexture(string property, Texture value) { properties[property] = value; }
        public float GetFloat(string property) { object v; return properties.TryGetValue(property, out v) ? (float)v : 0; }
        public Color GetColor(string property) { object v; return properties.TryGetValue(property, out v) ? (Color)v : Color.clear; }
    }

    public class Texture : Object { }

    /// <summary>A placeholder texture: only its name, which the GUI record shows.</summary>
    public class Texture2D : Texture
    {
        public Texture2D(string name) { this.name = name; }
        public Texture2D(int width, int height) { name = "Texture2D " + width + "x" + height; }
    }

    public class Font : Object
    {
        public Font(string name) { this.name = name; }
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
