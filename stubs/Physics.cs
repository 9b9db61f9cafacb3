// Stand-in of the Unity engine for running the game's scripts here: box colliders, the character
// controller, ray and overlap queries, and a navigation agent that walks straight to its point.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal, Ignore, Collide
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// Unity's box bounds follow the object's rotation and scale. Here the box keeps its given
        /// size and is only shifted by the centre.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position + center, size);
    }

    public class BoxCollider2D : Component
    {
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        HashSet<Collider> triggers = new HashSet<Collider>();
        public override Bounds bounds => new Bounds(transform.position, new Vector3(radius * 2, height, radius * 2));

        /// <summary>
        /// Moves unless the move would run into a solid collider; then tells the object's
        /// behaviours of the triggers it came into or left.
        /// </summary>
        public void Move(Vector3 motion)
        {
            Bounds from = bounds, to = new Bounds(from.center + motion, from.size);
            var others = Physics.Colliders(~0).Where(c => c.gameObject != gameObject).ToList();
            // Here a blocked move is dropped whole, whereas Unity's controller slides along the
            // obstacle. A solid collider that already overlaps before the move does not block it.
            if (!others.Any(c => !c.isTrigger && c.bounds.Overlaps(to) && !c.bounds.Overlaps(from)))
            {
                transform.position += motion;
            }
            var now = others.Where(c => c.isTrigger && c.bounds.Overlaps(bounds)).ToHashSet();
            foreach (Collider entered in now.Except(triggers))
            {
                Host.Send(gameObject, "OnTriggerEnter", entered);
            }
            foreach (Collider left in triggers.Except(now))
            {
                Host.Send(gameObject, "OnTriggerExit", left);
            }
            triggers = now;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        internal static IEnumerable<Collider> Colliders(int layerMask) => GameObject.all
            .Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0)
            .SelectMany(g => g.components.OfType<Collider>());

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) =>
            Cast(ray, maxDistance, layerMask, QueryTriggerInteraction.UseGlobal, out hitInfo);

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal) =>
            Cast(new Ray(start, end - start), (end - start).magnitude, layerMask, queryTriggerInteraction, out hitInfo);

        public static bool CheckSphere(Vector3 position, float radius, int layerMask) =>
            Colliders(layerMask).Any(c => Vector3.Distance(c.bounds.ClosestPoint(position), position) <= radius);

        /// <summary>
        /// The nearest collider that the ray enters within the distance.
        /// </summary>
        static bool Cast(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction triggers, out RaycastHit hit)
        {
            hit = default;
            foreach (Collider c in Colliders(layerMask).Where(c => !c.isTrigger || triggers != QueryTriggerInteraction.Ignore))
            {
                float distance = c.bounds.Enter(ray);
                if (distance > 0 && distance <= maxDistance && (hit.collider == null || distance < hit.distance))
                {
                    hit = new RaycastHit { collider = c, distance = distance, point = ray.origin + ray.direction * distance };
                }
            }
            return hit.collider != null;
        }
    }

    public static class Physics2D
    {
        public static bool queriesHitTriggers = true;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3? target;

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            return true;
        }

        void Update()
        {
            if (target == null)
            {
                return;
            }
            Vector3 way = target.Value - transform.position;
            // Height never changes here, while Unity's agent follows the surface of the navigation
            // mesh.
            way.y = 0;
            float step = speed * Time.deltaTime;
            if (way.magnitude > step)
            {
                // The agent faces its way at once here, whereas Unity's agent turns at its angular
                // speed.
                transform.rotation = Quaternion.LookRotation(way, Vector3.up);
                way = way.normalized * step;
            }
            transform.position += way;
        }
    }
}
