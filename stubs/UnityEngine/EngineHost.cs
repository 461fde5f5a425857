// Plain stand-in for the Unity engine, host-facing part (not Unity API): what the engine's player
// would do for the scripts. It steps frames, resets everything between runs, sets the input of the
// next frames and reads the recorded events and what the last OnGUI pass drew.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Builds the objects of a level after Application.LoadLevel (given the level's name).
        public static Action<string> SceneBuilder;

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        // Steps until t seconds of unscaled frame time have passed.
        public static void Seconds(float t) { Step((int)Math.Ceiling(t / Time.FrameLength - 1e-4)); }

        public static void Reset()
        {
            Engine.Clear();
            Engine.events.Clear();
            Engine.errors.Clear();
            Engine.pendingLevel = null;
            PlayerPrefs.values.Clear();
            Input.Reset();
            Time.Reset();
            Physics.Reset();
            GUI.drawn.Clear();
            Application.levels.Clear();
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
            Application.platform = RuntimePlatform.Android;
            Screen.width = 1280;
            Screen.height = 800;
            AudioListener.volume = 1f;
            AudioListener.pause = false;
            SceneBuilder = null;
        }

        // The build list of scene names, and the scene that is open now.
        public static void SetLevels(params string[] names)
        {
            Application.levels.Clear();
            Application.levels.AddRange(names);
        }

        public static void SetLoadedLevel(string name)
        {
            Application.loadedLevelName = name;
            Application.loadedLevel = Application.levels.IndexOf(name);
        }

        // Makes a built object a prefab: an active template outside the scene, which scripts copy
        // with Instantiate and which runs no script itself.
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.GetComponentsInChildren(typeof(Transform), true))
            {
                Engine.objects.Remove(t.gameObject);
                t.gameObject.activeSelf = true;
            }
            return go;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetKey(string name, bool held)
        {
            if (held) Input.keys.Add(name); else Input.keys.Remove(name);
        }

        // Mouse position in Unity's screen pixels (origin bottom left).
        public static void SetMouse(float x, float y, bool button0)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.buttons[0] = button0;
        }

        public static void SetTouches(params Touch[] touches) { Input.touchList = touches; }
        public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }

        // A click at a point of the GUI (pixels from the top left): button down for a frame, then up.
        public static void Click(float x, float y)
        {
            SetMouse(x, Screen.height - y, true);
            Step();
            SetMouse(x, Screen.height - y, false);
            Step();
        }

        // Presses a key for one frame.
        public static void Press(string name)
        {
            SetKey(name, true);
            Step();
            SetKey(name, false);
            Step();
        }

        public static IReadOnlyList<GUIDrawn> Drawn { get { return GUI.drawn; } }
        public static IReadOnlyList<string> Events { get { return Engine.events; } }
        public static IReadOnlyList<Exception> Errors { get { return Engine.errors; } }

        public static List<string> TakeEvents()
        {
            List<string> e = Engine.events.ToList();
            Engine.events.Clear();
            return e;
        }
    }
}
