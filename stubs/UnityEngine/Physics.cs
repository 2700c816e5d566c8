// Stand-in for the game engine's physics and navigation: colliders as axis-aligned boxes (a terrain
// is a flat plane), raycasts, overlap spheres, layers, the character controller's move, and a nav
// agent that walks straight to its destination (Engine moves it each frame).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }

        public Vector3 min => center - size / 2;
        public Vector3 max => center + size / 2;

        public bool Intersects(Bounds o) =>
            min.x <= o.max.x && max.x >= o.min.x && min.y <= o.max.y && max.y >= o.min.y && min.z <= o.max.z && max.z >= o.min.z;

        // Where a ray starting outside the box enters it, or -1.
        internal float Enter(Ray ray)
        {
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return -1f;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0f && near <= far ? near : -1f;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Bounds(transform.position + new Vector3(center.x * s.x, center.y * s.y, center.z * s.z),
                    new Vector3(size.x * s.x, size.y * s.y, size.z * s.z));
            }
        }
    }

    // Flat ground at its transform's height, without edges.
    public class TerrainCollider : Collider
    {
        public override Bounds bounds => new Bounds(new Vector3(0, transform.position.y, 0), new Vector3(2e6f, 0, 2e6f));
    }

    // Its foot is at its transform's position.
    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;

        public Vector3 velocity { get; private set; }

        public override Bounds bounds =>
            new Bounds(transform.position + new Vector3(0, height / 2, 0), new Vector3(radius * 2, height, radius * 2));

        // Moving down, it stops on the first collider under its foot.
        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            CollisionFlags flags = CollisionFlags.None;
            if (motion.y < 0f)
            {
                foreach (Collider c in Engine.Live<Collider>().Where(c => c.gameObject != gameObject && !c.isTrigger))
                {
                    Bounds b = c.bounds;
                    if (to.x >= b.min.x && to.x <= b.max.x && to.z >= b.min.z && to.z <= b.max.z && b.max.y <= from.y + 0.01f && b.max.y >= to.y)
                    {
                        to.y = b.max.y;
                        flags = CollisionFlags.Below;
                    }
                }
            }
            transform.position = to;
            velocity = (to - from) / Time.deltaTime;
            return flags;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity, ~0);

        // The nearest enabled collider of an active object, on a layer of the mask.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            ray = new Ray(ray.origin, ray.direction);
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Engine.Live<Collider>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                float t = c.bounds.Enter(ray);
                if (t >= 0f && t <= maxDistance && t < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        // Every collider touching the sphere.
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Engine.Live<Collider>().Where(c =>
            {
                Bounds b = c.bounds;
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x),
                    Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
                return Vector3.Distance(nearest, position) <= radius;
            }).ToArray();
    }

    public struct LayerMask
    {
        internal static readonly Dictionary<string, int> names = new Dictionary<string, int>();

        // Names get numbers from 8 on as first met; Default is 0.
        public static int NameToLayer(string layerName)
        {
            if (layerName == "Default") return 0;
            if (!names.TryGetValue(layerName, out int layer)) names[layerName] = layer = 8 + names.Count;
            return layer;
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n));
    }

    // Each frame an enabled agent with a destination walks straight to it on x/z and faces where
    // it moves. Its velocity changes by at most acceleration a second, up to speed, braking to stop
    // on the destination.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8f;
        internal Vector3? destination;
        internal Vector3 velocity;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        public void Stop()
        {
            destination = null;
            velocity = Vector3.zero;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}
