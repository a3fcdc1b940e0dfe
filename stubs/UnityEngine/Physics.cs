// Stand-in for the game engine's physics: rays cast against the active box colliders, axis-aligned in world space.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity)
        {
            var d = direction.normalized;
            return Object.FindObjectsOfType<BoxCollider>().Any(b => b.enabled && Hit(b, origin, d, maxDistance));
        }

        // Slab test of the ray against the collider's world box.
        static bool Hit(BoxCollider box, Vector3 o, Vector3 d, float max)
        {
            var c = box.transform.position + box.center;
            var s = Vector3.Scale(box.size, box.transform.lossyScale);
            // Because near starts at zero, a ray whose origin lies inside the box counts as a hit,
            // whereas Unity's Raycast does not report colliders that the ray starts inside.
            float near = 0, far = max;
            for (int i = 0; i < 3; i++) {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float ci = i == 0 ? c.x : i == 1 ? c.y : c.z, hi = Math.Abs(i == 0 ? s.x : i == 1 ? s.y : s.z) / 2;
                if (Math.Abs(di) < 1e-8f) {
                    if (oi < ci - hi || oi > ci + hi) return false;
                    continue;
                }
                float t1 = (ci - hi - oi) / di, t2 = (ci + hi - oi) / di;
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            return true;
        }
    }
}
