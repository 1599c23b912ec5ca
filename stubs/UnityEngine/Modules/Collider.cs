// Stand-in for Unity's UnityEngine.Collider (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>A box from its transform: centred on the position, sized by the lossy scale (axis-aligned).</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Abs(transform.lossyScale)); }
        }

        protected static Vector3 Abs(Vector3 v) { return new Vector3(Mathf.Abs(v.x), Mathf.Abs(v.y), Mathf.Abs(v.z)); }

        /// <summary>Ray against this collider's box; the hit is where the ray enters it. A ray that starts inside the box (or on
        /// it) does not hit it.</summary>
        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            Bounds b = bounds;
            Vector3 min = b.min, max = b.max, o = ray.origin, d = ray.direction;
            float tNear = 0f, tFar = maxDistance;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < min[i] || o[i] > max[i])
                        return false;
                    continue;
                }
                float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
                tNear = Mathf.Max(tNear, Mathf.Min(t1, t2));
                tFar = Mathf.Min(tFar, Mathf.Max(t1, t2));
                if (tNear > tFar)
                    return false;
            }
            if (tNear <= 0f)
                return false;
            hitInfo = new RaycastHit { point = o + d * tNear, distance = tNear, collider = this };
            return true;
        }
    }
}
