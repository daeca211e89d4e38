// Stand-in for Unity's colliders and raycasts: axis-aligned boxes, as this 2D game needs.
namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        public Vector3 center;

        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale, box = Vector3.Scale(s, size);
                return new Bounds
                {
                    center = transform.position + Vector3.Scale(s, center),
                    size = new Vector3(System.Math.Abs(box.x), System.Math.Abs(box.y), System.Math.Abs(box.z))
                };
            }
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Direction is ignored; the ray always runs toward +z, unlike Unity's.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float nearest = maxDistance;
            foreach (Collider c in Engine.Colliders())
            {
                Bounds b = c.bounds;
                Vector3 e = b.extents;
                float distance = b.center.z - e.z - origin.z;
                if (System.Math.Abs(origin.x - b.center.x) <= e.x && System.Math.Abs(origin.y - b.center.y) <= e.y
                    && distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }

        internal static bool Overlap(Collider a, Collider b)
        {
            Bounds p = a.bounds, q = b.bounds;
            // Depth is ignored, unlike Unity's 3D overlap test on all three axes.
            return System.Math.Abs(p.center.x - q.center.x) < p.extents.x + q.extents.x
                && System.Math.Abs(p.center.y - q.center.y) < p.extents.y + q.extents.y;
        }
    }
}
