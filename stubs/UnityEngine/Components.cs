// Stand-in for the Unity engine's built-in components (Behaviour, MonoBehaviour, colliders, Rigidbody,
// Renderer, Camera, AudioSource): a plain stand-in. No physics, rendering or audio runs here; the
// components keep the state the scripts set and read.
using System.Collections;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return EngineHost.StartCoroutine(this, routine);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)EngineHost.Call(this, methodName, null));
        }

        public void Invoke(string methodName, float time)
        {
            EngineHost.Invoke(this, methodName, time);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal int frame;
        internal double resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; }

        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>No camera culls here: an enabled renderer on an active object counts as seen.</summary>
        public bool isVisible
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }
    }

    public class Camera : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
