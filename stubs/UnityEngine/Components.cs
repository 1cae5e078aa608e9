// Stand-in for the Unity engine's 2D, audio and animation components. They hold their state and
// nothing more: no renderer, no mixer, no physics solver (velocity is stepped by Engine.Step), and
// an Animator's clips are only their names, with clip events that the host attaches as scene data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { public int width = 1, height = 1; }
    public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
    public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
    public class Material : Object { public Texture mainTexture; public Shader shader; public Color color = Color.white; }

    public class Sprite : Object
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public Texture2D texture;
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "sprite" }; }
    }

    public class Renderer : Component
    {
        bool on = true;
        public bool enabled { get { return on; } set { on = value; } }
        public Material material = new Material();
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
    }

    public class AudioClip : Object { public float length = 1f; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute, loop, playOnAwake;
        public bool isPlaying { get; private set; }
        public int timesPlayed { get; private set; }
        public AudioClip lastClip { get; private set; }
        // Play On Awake: the source starts when it is enabled.
        void OnEnable() { if (playOnAwake) Play(); }
        public void Play() { isPlaying = true; timesPlayed++; lastClip = clip; }
        public void Play(ulong delay) { Play(); }
        public void PlayOneShot(AudioClip c) { timesPlayed++; lastClip = c; }
        public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        class ClipEvent { public string state; public float time; public string method; }
        readonly List<ClipEvent> events = new List<ClipEvent>();
        HashSet<ClipEvent> fired = new HashSet<ClipEvent>();
        public string defaultState;
        public float speed = 1f;
        public string currentState { get; private set; }
        public float stateTime { get; private set; }

        /// <summary>Host: a method that the named clip calls on this object after the given seconds.</summary>
        public void AddClipEvent(string state, float time, string method) { events.Add(new ClipEvent { state = state, time = time, method = method }); }

        public void Play(string state) { Play(state, -1, 0f); }
        public void Play(string state, int layer) { Play(state, layer, 0f); }
        public void Play(string state, int layer, float normalizedTime)
        {
            currentState = state;
            stateTime = 0f;
            // A new set, so copies of one prefab (Instantiate copies fields) fire their events each.
            fired = new HashSet<ClipEvent>();
        }

        void OnEnable() { if (defaultState != null) Play(defaultState); }

        internal void tick(float dt)
        {
            if (currentState == null) return;
            stateTime += dt * speed;
            foreach (ClipEvent e in events.ToArray())
                if (e.state == currentState && e.time <= stateTime && fired.Add(e))
                    gameObject.SendMessage(e.method, null, SendMessageOptions.DontRequireReceiver);
        }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public bool isKinematic;
        public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += mode == ForceMode2D.Impulse ? force / mass : force * (Time.fixedDeltaTime / mass);
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D { public Vector2 size = Vector2.one; }

    /// <summary>A contact, which the host delivers on command in place of a physics solver.</summary>
    public class Collision2D
    {
        public Collider2D collider;
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public Collision2D(GameObject other) { gameObject = other; collider = other.GetComponent<Collider2D>(); }
    }

    public class GUIElement : Behaviour
    {
        public bool HitTest(Vector3 screenPosition) { return ((GUITexture)this).pixelInset.Contains(screenPosition); }
    }

    public class GUITexture : GUIElement
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;
    }
}
