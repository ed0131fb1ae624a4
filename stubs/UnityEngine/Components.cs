// Stand-in for the Unity engine's built-in components that the game's scripts use: 2D colliders
// and raycasts, Rigidbody2D, SpriteRenderer, Camera, Animator and audio. Nothing is drawn or heard;
// each keeps the state the scripts read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>Stand-in only: a blank placeholder sprite.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        /// <summary>Stand-in only: a silent placeholder clip.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        internal virtual Vector2 BoxSize => new Vector2(1, 1);

        internal bool Holds(Vector2 point)
        {
            Vector3 scale = transform.lossyScale, center = transform.position + (Vector3)offset;
            float w = System.Math.Abs(BoxSize.x * scale.x) / 2, h = System.Math.Abs(BoxSize.y * scale.y) / 2;
            return point.x >= center.x - w && point.x <= center.x + w && point.y >= center.y - h && point.y <= center.y + h;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 BoxSize => size;
    }

    /// <summary>Uses the same box as a BoxCollider2D.</summary>
    public class PolygonCollider2D : BoxCollider2D { }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        /// <summary>Stand-in only: every force the body was given, in order.</summary>
        public readonly List<Vector2> forces = new List<Vector2>();
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) => forces.Add(force);
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
    }

    public static class Physics2D
    {
        /// <summary>
        /// The collider under origin (the direction is not used: the game only casts with zero):
        /// enabled, on an active object, nearest to the camera, the later-made one on a tie.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            Collider2D best = null;
            foreach (Collider2D c in Engine.Live<Collider2D>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || !c.Holds(origin)) continue;
                if (best == null || c.transform.position.z <= best.transform.position.z) best = c;
            }
            return new RaycastHit2D { collider = best };
        }

        public static RaycastHit2D GetRayIntersection(Ray ray, float distance) => Raycast(ray.origin, Vector2.zero);
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera");

        float UnitsPerPixel => orthographicSize * 2f / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public struct AnimatorTransitionInfo
    {
        public bool IsName(string name) => false;
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: the current state's name.</summary>
        public string state = "New State";
        /// <summary>Stand-in only: the state each trigger leads to, as the scene's controller sets it.</summary>
        public Dictionary<string, string> transitions = new Dictionary<string, string>();
        /// <summary>Stand-in only: the parameters the scripts set.</summary>
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetTrigger(string name)
        {
            if (transitions.TryGetValue(name, out string target)) state = target;
        }
        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(int id, float value) => floats[id.ToString()] = value;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { state = state };
        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layer) => new AnimatorTransitionInfo();
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        bool paused;

        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = false; paused = false; }
        public void Pause() { if (isPlaying) { isPlaying = false; paused = true; } }
        public void UnPause() { if (paused) { isPlaying = true; paused = false; } }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) { }
    }
}
