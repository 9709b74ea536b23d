// Stand-in for the Unity engine, not Unity's code: time, input, logging, camera, rendering, animation
// and sound, with only the members that the game's scripts call. Host.cs sets time and input.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static float loadTime;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static float timeSinceLevelLoad => time - loadTime;
    }

    public enum KeyCode
    {
        Escape,
        T
    }

    /// <summary>
    /// What the host set for this frame: keys and buttons pressed, axes held, the mouse.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<object> pressed = new HashSet<object>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        // Lines are drawn in the editor's scene view only, which the stand-in lacks.
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A perspective camera on a screen of pixelWidth by pixelHeight.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int pixelWidth = 800;
        public int pixelHeight = 600;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float half = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            Vector3 view = new Vector3((2 * pos.x / pixelWidth - 1) * half * pixelWidth / pixelHeight, (2 * pos.y / pixelHeight - 1) * half, 1);
            return new Ray(transform.position, transform.rotation * view);
        }
    }

    public class Material
    {
        public Color color;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, object> parameters;

        public void SetBool(string name, bool value) => (parameters ??= new Dictionary<string, object>())[name] = value;

        public void SetFloat(string name, float value) => (parameters ??= new Dictionary<string, object>())[name] = value;

        public float GetFloat(string name) => (float)parameters[name];
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// The stand-in's loudspeaker: each sound is a line on standard output.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("[sound] " + clip.name + " at volume " + volumeScale);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
        public float maxValue;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the named scene from the host's list at the end of this frame.
        /// </summary>
        public static void LoadScene(string sceneName) => Host.LoadLater(sceneName);
    }
}
