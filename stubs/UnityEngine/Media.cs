// Plain stand-in for the Unity engine: textures, materials, renderers, lights, cameras, GUI
// textures, animation and audio. Nothing is drawn or heard: what plays is recorded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public sealed class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        Matrix4x4? customProjection;

        // The active, enabled camera tagged "MainCamera".
        public static Camera main
        {
            get { return Active().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
        }

        public static Camera mainCamera { get { return main; } }

        internal static List<Camera> Active()
        {
            return Engine.Live<Camera>().Where(c => c.enabled).ToList();
        }

        static float aspect { get { return (float)Screen.width / Screen.height; } }

        public Matrix4x4 projectionMatrix
        {
            // Near and far planes are fixed at 0.3 and 1000, Unity's defaults, where Unity lets
            // each camera set them.
            get { return customProjection ?? Matrix4x4.Perspective(fieldOfView, aspect, 0.3f, 1000f); }
            set { customProjection = value; }
        }

        // Back to the projection from fieldOfView and the screen's aspect.
        public void ResetProjectionMatrix() { customProjection = null; }

        // World to camera space, which looks down -z as OpenGL does.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Matrix4x4 flip = Matrix4x4.identity;
                flip[2, 2] = -1f;
                return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            }
        }

        /// <summary>
        /// The ray starts at the camera's position here; Unity's starts on the near plane.
        /// </summary>
        public Ray ViewportPointToRay(Vector3 position)
        {
            float tan = MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            var local = new Vector3((position.x * 2f - 1f) * tan * aspect, (position.y * 2f - 1f) * tan, 1f);
            return new Ray(transform.position, transform.TransformDirection(local));
        }
    }

    public sealed class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Texture texture;

        // True inside pixelInset, offset by the transform's position times the screen size.
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            Rect r = pixelInset;
            r.x += p.x * Screen.width;
            r.y += p.y * Screen.height;
            return r.Contains(screenPosition);
        }
    }

    public class AnimationClip : Object { }

    public sealed class AnimationState
    {
        public string name;
        public float speed = 1f;
        public int layer;
        public bool enabled;
    }

    public enum PlayMode { StopSameLayer, StopAll }

    // Clips play until they are stopped; Play and CrossFade with StopAll stop the rest.
    public sealed class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        /// <summary>
        /// Any name gets a new, disabled state here; Unity returns null for a name with no clip.
        /// </summary>
        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        /// <summary>
        /// Returns true for any name; Unity returns false when there is no clip to play.
        /// </summary>
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState playing = this[animation];
            foreach (AnimationState s in states.Values)
                if (s != playing && (mode == PlayMode.StopAll || s.layer == playing.layer)) s.enabled = false;
            playing.enabled = true;
            return true;
        }

        /// <summary>
        /// Switches at once with fadeLength ignored, where Unity blends over that time.
        /// </summary>
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

        public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }

        internal override Component CloneFor(GameObject owner)
        {
            var c = (Animation)base.CloneFor(owner);
            c.states = states.ToDictionary(p => p.Key, p => new AnimationState { name = p.Value.name, speed = p.Value.speed, layer = p.Value.layer });
            return c;
        }
    }

    public class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public float volume = 1f, pitch = 1f;
        public bool mute;

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

        public void PlayOneShot(AudioClip clip, float volumeScale) { Engine.Record("PlayOneShot " + (clip ? clip.name : "")); }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Record("PlayClipAtPoint " + (clip ? clip.name : "")); }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
        public static bool pause;
    }
}
