// Stand-in for Unity's UnityEngine.Ray, Plane and Bounds (engine), written from the game's calls.
namespace UnityEngine
{
    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        /// <summary>
        /// Read-only here, unlike Unity's Ray, where origin and direction can be set.
        /// </summary>
        public Vector3 origin { get; }
        public Vector3 direction { get; }
        public override string ToString() { return "Origin: " + origin + ", Dir: " + direction; }
    }

    public struct Plane
    {
        float m_Distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            m_Distance = -Vector3.Dot(normal, inPoint);
        }

        public Vector3 normal { get; }
        public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(normal, point) + m_Distance; }
    }

    public struct Bounds
    {
        public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }

        public Vector3 center { get; }
        public Vector3 extents { get; }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
        public override string ToString() { return "Center: " + center + ", Extents: " + extents; }
    }
}
