// Stand-in for Unity's UnityEngine.Rigidbody (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>Keeps its movement state; a force changes the velocity over one physics step (no simulation moves it here).</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;
        public float mass = 1f;

        public void AddForce(Vector3 force)
        {
            velocity += force / mass * UnityEngine.Time.fixedDeltaTime;
        }
    }
}
