// Stand-in for Unity's built-in components (UnityEngine: audio, animation, physics, particles; UnityEngine.UI,
// .Events, .AI): plain holders of their values, with audio printed and physics reduced to distance and velocity.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            if (clip) Console("audio: " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot) Console("audio: " + oneShot.name);
        }

        public void Stop() => isPlaying = false;
        static void Console(string line) => System.Console.WriteLine(line);
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f, time, length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string playing { get; private set; }

        public AnimationState this[string name] => states.TryGetValue(name, out var s) ? s : null;
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, length = clip.length };

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation)) return false;
            playing = animation;
            return true;
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0f;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Collision
    {
        public Collision(Collider other) { collider = other; }
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>Pushes the velocity away from the point, fading to 0 at the radius; the upwards
        /// modifier lowers the point the direction is taken from.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f)
        {
            float distance = Vector3.Distance(transform.position, explosionPosition);
            if (distance > explosionRadius) return;
            var direction = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
            velocity += direction * (explosionForce * (1f - distance / explosionRadius));
        }
    }

    public static class Physics
    {
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            EngineHost.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>())
                .Where(c => c.enabled && Vector3.Distance(c.transform.position, position) <= radius).ToArray();
    }

    public class ParticleSystem : Component
    {
        public float startRotation;
        public int particleCount { get; private set; }
        public void Emit(int count) => particleCount += count;
    }

    public class CanvasRenderer : Component { }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : MonoBehaviour
    {
        float fill = 1f;
        public Color color = Color.white;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Dropdown : MonoBehaviour
    {
        public int value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var l in listeners.ToList()) l(); }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}
