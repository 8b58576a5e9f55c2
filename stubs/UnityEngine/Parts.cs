// Plain stand-in for the Unity engine's assets, renderers, audio and physics (not Unity's code): the members that
// the project calls. Nothing is drawn or heard; physics moves bodies and reports circle overlaps in x-y.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { name = source.name; mainTexture = source.mainTexture; }
    }

    public class Renderer : Behaviour
    {
        [SerializeField] Material shared;
        bool own;

        public Material sharedMaterial { get { return shared; } set { shared = value; } }

        // The first read gives this renderer its own copy, so a change never reaches another renderer.
        public Material material
        {
            get
            {
                if (!own) shared = shared == null ? new Material() : new Material(shared);
                own = true;
                return shared;
            }
            set { shared = value; own = true; }
        }
    }

    public class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Vector3[] positions = new Vector3[0];

        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Unlike Unity, nothing is heard and isPlaying stays true until Stop, even after the clip
        /// would have ended.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
        internal virtual float Radius { get { return 0; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius { get { return radius * Mathf.Abs(transform.lossyScale.x); } }
    }

    /// <summary>
    /// Unlike Unity, where a capsule is its own Collider shape with a height, here it is a sphere
    /// of the same radius.
    /// </summary>
    public class CapsuleCollider : SphereCollider { }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider otherCollider;
    }

    public class Collision
    {
        public ContactPoint[] contacts;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;

        /// <summary>
        /// Unity's default force mode divides by mass, but this stub ignores mass.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // One fixed step: gravity and velocity move each body; a body's collider that first overlaps another sends
        // OnCollisionEnter, or OnTriggerEnter where the other is a trigger.
        internal static void Simulate()
        {
            List<Collider> colliders = Engine.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            touching.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            foreach (GameObject g in Engine.objects.Where(o => o.activeInHierarchy).ToList())
            {
                Rigidbody body = g.GetComponent<Rigidbody>();
                if (body == null) continue;
                if (body.useGravity) body.velocity += gravity * Time.fixedDeltaTime;
                g.transform.position += body.velocity * Time.fixedDeltaTime;
                // Unity tells both objects of a contact; here only the moving body hears of it,
                // and only through its first collider.
                Collider own = g.GetComponent<Collider>();
                if (own == null || !own.enabled || body.velocity == Vector3.zero) continue;
                foreach (Collider other in colliders.Where(c => c.gameObject != g))
                {
                    Vector3 otherCentre = other.transform.position, apart = own.transform.position - otherCentre;
                    apart.z = 0;
                    bool overlap = apart.magnitude < own.Radius + other.Radius;
                    if (!overlap) touching.Remove((own, other));
                    else if (touching.Add((own, other)) && own.enabled)
                    {
                        if (other.isTrigger) Engine.SendToObject(g, "OnTriggerEnter", other);
                        else
                        {
                            Vector3 point = otherCentre + apart.normalized * other.Radius;
                            ContactPoint contact = new ContactPoint { point = point, otherCollider = other };
                            Engine.SendToObject(g, "OnCollisionEnter", new Collision { contacts = new[] { contact } });
                        }
                    }
                }
            }
        }
    }
}
