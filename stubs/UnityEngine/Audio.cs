// Stand-in of Unity's AudioSource, AudioClip, Animation, Camera, Collider and BoxCollider: plain state, nothing heard or drawn.
using UnityHost;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float seconds;
        public float length { get { return seconds; } }
        public static AudioClip Create(string name, float lengthSeconds) { return new AudioClip { name = name, seconds = lengthSeconds }; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        double start;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        // Until Stop() or, for a non-looping clip, until its length has passed in game time.
        public bool isPlaying { get { return playing && clip != null && (loop || Engine.time - start < clip.length); } }
        public void Play() { playing = true; start = Engine.time; }
        public void Stop() { playing = false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1f;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        // The first enabled Camera on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.roots.ToArray())
                    foreach (Camera c in go.GetComponentsInChildren<Camera>())
                        if (c.enabled) return c;
                return null;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }
}
