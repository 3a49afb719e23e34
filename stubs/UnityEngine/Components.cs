// Stand-in for the Unity engine's built-in components and assets: rendering, sound and animation are recorded,
// not performed; Physics.Raycast tests rays against enabled box colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RenderTexture : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Shader : Object { }

    public class Material : Object
    {
        /// <summary>Stand-in only: every value set on the material, by property name.</summary>
        public Dictionary<string, object> Values = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        public Shader shader { get; set; }

        public void SetFloat(string name, float value) { Values[name] = value; }
        public void SetVector(string name, Vector4 value) { Values[name] = value; }
    }

    public struct Vector4
    {
        public float x, y, z, w;

        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public static class Graphics
    {
        /// <summary>Stand-in only: what the last Blit was given.</summary>
        public static (Texture source, RenderTexture dest, Material mat) LastBlit;

        public static void Blit(Texture source, RenderTexture dest, Material mat) { LastBlit = (source, dest, mat); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class MeshFilter : Component { }
    public class CanvasRenderer : Component { }

    public class Collider : Component
    {
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                {
                    var body = t.GetComponent<Rigidbody>();
                    if (body) return body;
                }
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
    }

    public class Rigidbody : Component { }

    public class NavMeshAgent : Behaviour
    {
        public float radius = 0.5f;
        public float height = 2f;
        public float baseOffset;
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool autoBraking = true;
        public int avoidancePriority = 50;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
        public Vector3 point { get; internal set; }

        /// <summary>The Rigidbody's transform when the collider has one, else the collider's.</summary>
        public Transform transform
        {
            get { var body = collider.attachedRigidbody; return body ? body.transform : collider.transform; }
        }
    }

    public static class Physics
    {
        /// <summary>The nearest hit of the ray on an enabled box collider within maxDistance, on a layer in the mask.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            var dir = direction * (1f / direction.magnitude);
            foreach (var box in Object.FindObjectsOfType<BoxCollider>().Where(b => b.enabled && (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                var t = box.transform;
                var o = t.InverseTransformPoint(origin) - box.center;
                var d = t.InverseTransformPoint(origin + dir) - box.center - o;
                float near = float.MinValue, far = float.MaxValue;
                var half = box.size * 0.5f;
                if (!Slab(o.x, d.x, half.x, ref near, ref far) || !Slab(o.y, d.y, half.y, ref near, ref far) || !Slab(o.z, d.z, half.z, ref near, ref far)) continue;
                if (far < 0f) continue;
                // A ray that starts inside a box hits it here at distance 0, with the origin as
                // the point. Unity's Physics.Raycast does not detect a collider that its ray
                // starts inside.
                float distance = near < 0f ? 0f : near;
                if (distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
                found = true;
                hitInfo = new RaycastHit { collider = box, distance = distance, point = origin + dir * distance };
            }
            return found;
        }

        static bool Slab(float o, float d, float half, ref float near, ref float far)
        {
            if (System.Math.Abs(d) < 1e-8f) return o >= -half && o <= half;
            float t1 = (-half - o) / d, t2 = (half - o) / d;
            near = Mathf.Max(near, Mathf.Min(t1, t2));
            far = Mathf.Min(far, Mathf.Max(t1, t2));
            return near <= far;
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Stand-in only: every clip played.</summary>
        public List<AudioClip> PlayedClips = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) { PlayedClips.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool loop;
        public bool playOnAwake = true;
        float m_StartTime = float.NaN;

        internal override void OnEngineEnable() { if (playOnAwake) Play(); }

        public void Play() { m_StartTime = Time.time; }

        /// <summary>Playing: looping, or within its duration; with children, any child system too.</summary>
        public bool IsAlive(bool withChildren = true)
        {
            // No particles are simulated: alive means Play has run and, unless the system loops,
            // fewer than duration seconds have passed. Unity's IsAlive also counts particles that
            // are still live, so there a system can stay alive after its duration.
            if (!float.IsNaN(m_StartTime) && (loop || Time.time - m_StartTime < duration)) return true;
            return withChildren && GetComponentsInChildren<ParticleSystem>().Any(p => p != this && p.IsAlive(false));
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Stand-in only: every trigger set, in order.</summary>
        public List<string> Triggers = new List<string>();

        public void SetTrigger(string name) { Triggers.Add(name); }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }
    }

    public sealed class Ping { }
}
