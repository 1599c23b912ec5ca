// Stand-in for Unity's UnityEngine.BoxCollider (engine), written from the game's calls.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position + transform.rotation * Vector3.Scale(center, scale), Abs(Vector3.Scale(size, scale)));
            }
        }
    }
}
