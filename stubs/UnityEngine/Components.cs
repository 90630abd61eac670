// Stand-ins for Unity's built-in components (Animator, Animation, audio, particles, renderers,
// Camera) and assets (AudioClip, Texture2D, Sprite). Nothing is drawn or heard: they keep the
// state the scripts set so that it can be read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>Every trigger fired, in order.</summary>
        public List<string> triggers = new List<string>();
        internal override void ResetRuntime() { parameters = new Dictionary<string, object>(parameters); triggers = new List<string>(triggers); }
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool v) => parameters[name] = v;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetFloat(string name, float v) => parameters[name] = v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0f;
        public void SetInteger(string name, int v) => parameters[name] = v;
    }

    public class AnimationState { public float speed = 1f; public string name; }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing;
        /// <summary>
        /// An unknown name makes and keeps a new state in this stub, while Unity's Animation
        /// indexer gives null for a clip it does not have.
        /// </summary>
        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState { name = name };
        public bool Play(string name) { playing = name; return true; }
        /// <summary>
        /// Once Play has been called this stays true, unlike Unity, where it turns false when the
        /// animation ends.
        /// </summary>
        public bool isPlaying => playing != null;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept; the length, channels and frequency that Unity would build the
        /// clip with are ignored.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        bool playing;
        /// <summary>
        /// Stays true after Play until Stop or disabling, even for a clip that does not loop,
        /// whereas in Unity a non-looping clip stops at its end.
        /// </summary>
        public bool isPlaying => playing && isActiveAndEnabled;
        /// <summary>Every clip played, by Play or PlayOneShot, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();
        internal override void ResetRuntime() => played = new List<AudioClip>(played);
        internal override void Enabled() { if (playOnAwake && clip != null) Play(); }
        public void Play() { playing = true; played.Add(clip); }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip c) => played.Add(c);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }
    public class LineRenderer : Renderer { }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public float fieldOfView = 60f;
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>A perspective ray from the camera through a pixel of Screen.width x Screen.height.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float h = (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Screen.width / Screen.height;
            var local = new Vector3((p.x / Screen.width * 2 - 1) * h * aspect, (p.y / Screen.height * 2 - 1) * h, 1);
            // The ray starts at the camera's position, whereas Unity's starts on the near clip
            // plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public static class RenderSettings
    {
        public static float fogDensity = 0.01f;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        /// <summary>
        /// Pivot and pixelsPerUnit are ignored in this stub, though Unity uses them to place and
        /// size the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, rect = rect, name = texture.name };
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
        static string last;
        static int repeats;

        /// <summary>Prints a line; a run of the same line is collapsed, as Unity's console does.</summary>
        internal static void Write(string line)
        {
            Host.Log.Add(line);
            if (Host.Quiet) return;
            if (line == last) { repeats++; return; }
            Flush();
            System.Console.WriteLine(last = line);
        }

        public static void Flush()
        {
            if (repeats > 0) System.Console.WriteLine($"  (the line above {repeats} more times)");
            repeats = 0;
            last = null;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)] public class HideInInspector : System.Attribute { }
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : System.Attribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }
    [System.AttributeUsage(System.AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : System.Attribute
    {
        public System.Type m_Type0, m_Type1;
        public RequireComponent(System.Type type) { m_Type0 = type; }
        public RequireComponent(System.Type type, System.Type type2) { m_Type0 = type; m_Type1 = type2; }
    }
}
