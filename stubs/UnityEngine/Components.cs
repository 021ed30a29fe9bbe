// Stand-in for Unity's built-in components and modules that the scripts use: colliders and
// contacts, Rigidbody, Animator (a parameter store), AudioSource (prints what it plays; no sound),
// renderers and materials (no rendering), ParticleSystem, Camera, the UI widgets, NavMeshAgent
// (moves straight to its destination), SceneManager (builds scenes from the host's builders), and
// an empty placeholder for the Advertisements namespace.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider { }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    /// <summary>A hit with another object, as the physics engine would report it.</summary>
    public class Collision
    {
        readonly Collider m_Other;

        public Collision(Collider other) { m_Other = other; }

        public GameObject gameObject { get { return m_Other.gameObject; } }
        public ContactPoint[] contacts { get { return new[] { new ContactPoint { point = m_Other.transform.position } }; } }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    /// <summary>Keeps its velocity; nothing integrates it (no physics).</summary>
    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1f;
        public Vector3 velocity { get; set; }

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (mode == ForceMode.Force || mode == ForceMode.Impulse) force = force / mass;
            if (mode == ForceMode.Force || mode == ForceMode.Acceleration) force = force * Time.deltaTime;
            velocity += force;
        }
    }

    /// <summary>A store of animation parameters; a set trigger reads true until it is reset.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { bools[name] = true; }
        public void ResetTrigger(string name) { bools[name] = false; }

        public override string ToString()
        {
            return string.Join(", ", ints.Select(p => p.Key + "=" + p.Value).Concat(bools.Select(p => p.Key + "=" + p.Value)));
        }
    }

    public class AudioClip : Object { }

    /// <summary>No sound: playing prints the clip's name.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("(sound: " + (clip ? clip.name : "none") + ")");
        }

        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { Debug.Log("(sound: " + clip.name + ")"); }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float m_FillAmount = 1f;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = value < 0 ? 0 : value > 1 ? 1 : value; } }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves its object straight to the destination at `speed`, unless stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3 m_Destination;
        bool m_HasPath;

        public float remainingDistance { get { return m_HasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        internal override void Tick()
        {
            if (isStopped || !m_HasPath) return;
            Vector3 toGo = m_Destination - transform.position;
            float step = speed * Time.deltaTime;
            if (toGo.magnitude <= step)
            {
                transform.position = m_Destination;
                return;
            }
            transform.rotation = Quaternion.LookRotation(toGo);
            transform.position += toGo.normalized * step;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static string activeScene;

        /// <summary>Destroys the scene's objects and builds the named scene from Stubs.Host.Scenes.</summary>
        public static void LoadScene(string sceneName)
        {
            Debug.Log("Loading scene " + sceneName);
            activeScene = sceneName;
            Stubs.Host.Build(sceneName);
        }

        public static Scene GetActiveScene() { return new Scene { name = activeScene }; }
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Placeholder: the scripts only name this namespace.</summary>
    public static class Advertisement { }
}
