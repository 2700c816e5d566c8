// Stand-in for the game engine's input, screen, cursor, camera, clock, application (scene loads),
// resources and log. The host sets the input through Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Vector3 lastMouse;

        /// <summary>Pixels, y up from the bottom.</summary>
        public static Vector3 mousePosition { get; internal set; }

        internal static void Set(KeyCode key, bool press)
        {
            if (press && held.Add(key)) down.Add(key);
            if (!press && held.Remove(key)) up.Add(key);
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            lastMouse = mousePosition;
        }

        internal static void Reset()
        {
            held.Clear();
            axes.Clear();
            EndFrame();
            mousePosition = lastMouse = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// Only "Fire1" is known here, and only the left mouse button holds it; Unity reads every
        /// button and its keys from the project's input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => buttonName == "Fire1" && GetKey(KeyCode.Mouse0);

        // The mouse axes are its move since the last frame, in pixels x 0.1.
        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? (mousePosition.x - lastMouse.x) * 0.1f
            : axisName == "Mouse Y" ? (mousePosition.y - lastMouse.y) * 0.1f
            : axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 600 in this stub, where Unity reports the size of the actual screen or
        /// window.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        float Tan => (float)Math.Tan(fieldOfView * Math.PI / 360.0);
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * Tan * Aspect, (position.y / Screen.height * 2 - 1) * Tan, 1);
            // The ray starts at the camera's own position in this stub; Unity starts it on the
            // near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((local.x / local.z / (Tan * Aspect) + 1) / 2 * Screen.width,
                (local.y / local.z / Tan + 1) / 2 * Screen.height, local.z);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>The step, 1/60 s unless the host sets another.</summary>
        public static float deltaTime { get; set; } = 1f / 60f;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Application
    {
        public static bool isEditor { get; set; }

        // The scene is built at the end of the frame.
        public static void LoadLevel(string name) => Engine.sceneToLoad = name;

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation(name);
            Engine.loads.Add(op);
            return op;
        }
    }

    // Its progress rises a little each frame to 0.9; the scene loads once activation is allowed.
    public class AsyncOperation : YieldInstruction
    {
        readonly string scene;

        internal AsyncOperation(string scene) { this.scene = scene; }

        public float progress { get; private set; }
        public bool allowSceneActivation { get; set; } = true;

        internal void Tick()
        {
            progress = Math.Min(0.9f, progress + 0.05f);
            if (progress >= 0.9f && allowSceneActivation)
            {
                progress = 1f;
                Engine.loads.Remove(this);
                Application.LoadLevel(scene);
            }
        }
    }

    public static class Resources
    {
        /// <summary>The asset the host registered under that path, else null.</summary>
        public static T Load<T>(string path) where T : Object => Engine.assets.TryGetValue(path, out Object a) ? a as T : null;
    }

    // Writes to standard output; a line repeated in a row prints once, then its count.
    public static class Debug
    {
        static string last;
        static int repeats;

        public static void Log(object message)
        {
            string line = message?.ToString() ?? "Null";
            if (line == last)
            {
                repeats++;
                return;
            }
            Flush();
            Console.WriteLine(line);
            last = line;
        }

        public static void LogError(object message) => Log("Error: " + message);

        /// <summary>
        /// Draws nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        internal static void Flush()
        {
            if (repeats > 0) Console.WriteLine("  (repeated " + repeats + " more times)");
            last = null;
            repeats = 0;
        }
    }
}
