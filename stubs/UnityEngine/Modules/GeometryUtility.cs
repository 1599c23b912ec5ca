// Stand-in for Unity's UnityEngine.GeometryUtility (engine), written from the game's calls.
namespace UnityEngine
{
    public static class GeometryUtility
    {
        /// <summary>The camera's six frustum planes (left, right, bottom, top, near, far), normals pointing inside.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            float n = camera.nearClipPlane, f = camera.farClipPlane;
            Vector3 nbl = camera.ViewportToWorldPoint(new Vector3(0, 0, n));
            Vector3 nbr = camera.ViewportToWorldPoint(new Vector3(1, 0, n));
            Vector3 ntl = camera.ViewportToWorldPoint(new Vector3(0, 1, n));
            Vector3 ntr = camera.ViewportToWorldPoint(new Vector3(1, 1, n));
            Vector3 fbl = camera.ViewportToWorldPoint(new Vector3(0, 0, f));
            Vector3 fbr = camera.ViewportToWorldPoint(new Vector3(1, 0, f));
            Vector3 ftl = camera.ViewportToWorldPoint(new Vector3(0, 1, f));
            Vector3 inside = camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, (n + f) * 0.5f));
            return new[]
            {
                Inward(nbl, ntl, fbl, inside),
                Inward(nbr, ntr, fbr, inside),
                Inward(nbl, nbr, fbl, inside),
                Inward(ntl, ntr, ftl, inside),
                Inward(nbl, nbr, ntl, inside),
                Inward(fbl, fbr, ftl, inside),
            };
        }

        private static Plane Inward(Vector3 a, Vector3 b, Vector3 c, Vector3 inside)
        {
            Vector3 normal = Vector3.Cross(b - a, c - a).normalized;
            if (Vector3.Dot(normal, inside - a) < 0)
                normal = -normal;
            return new Plane(normal, a);
        }

        /// <summary>True when the box is not wholly outside any of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 n = p.normal, e = bounds.extents;
                Vector3 farthest = bounds.center + new Vector3(n.x >= 0 ? e.x : -e.x, n.y >= 0 ? e.y : -e.y, n.z >= 0 ? e.z : -e.z);
                if (p.GetDistanceToPoint(farthest) < 0)
                    return false;
            }
            return true;
        }
    }
}
