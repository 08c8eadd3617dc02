// Stand-in for the Unity engine (not Unity's code): animator states with animation events, audio,
// sprites and textures, particles, trails, the camera, UI texts and canvas groups, and events.
using System.Collections.Generic;
using StbImageSharp;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>Holds the current state and its clip time; a state's animation events are sent to the object's behaviours when the clip reaches them.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, List<KeyValuePair<float, string>>> events = new Dictionary<string, List<KeyValuePair<float, string>>>();
        float clipTime;
        public float speed = 1f;
        public string state { get; private set; } = "";

        /// <summary>Sets methods that a state's clip calls at a time into it, 0 when it starts (host side, where a clip would).</summary>
        public void SetEvents(string stateName, float time, params string[] methods)
        {
            if (!events.TryGetValue(stateName, out List<KeyValuePair<float, string>> list)) events[stateName] = list = new List<KeyValuePair<float, string>>();
            foreach (string method in methods) list.Add(new KeyValuePair<float, string>(time, method));
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            bool restart = state != stateName || !float.IsNegativeInfinity(normalizedTime);
            state = stateName;
            if (!restart) return;
            clipTime = 0f;
            if (gameObject.activeInHierarchy) SendEvents(-1f);
        }

        /// <summary>Runs the clip's time on by a frame (the engine calls it) and sends the events it passes.</summary>
        internal void Advance(float deltaTime)
        {
            float from = clipTime;
            clipTime += deltaTime * speed;
            if (clipTime > from) SendEvents(from);
        }

        void SendEvents(float from)
        {
            string playing = state;
            if (!events.TryGetValue(playing, out List<KeyValuePair<float, string>> list)) return;
            foreach (KeyValuePair<float, string> e in list)
                if (e.Key > from && e.Key <= clipTime && state == playing) gameObject.SendMessage(e.Value);
        }

        public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Behaviour { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer { }

    public enum SpriteMeshType { FullRect, Tight }

    public class Texture2D : Object
    {
        public int width { get; private set; }
        public int height { get; private set; }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Decodes PNG or JPG data and takes its size; false for other data.</summary>
        public bool LoadImage(byte[] data)
        {
            try
            {
                ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
                width = image.Width;
                height = image.Height;
                return true;
            }
            catch
            {
                return false;
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
        {
            return new Sprite { texture = texture, rect = rect, name = texture.name };
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go == null ? null : go.GetComponent<Camera>();
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
    }
}
