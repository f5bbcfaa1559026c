// Stand-in for Unity's Rigidbody (UnityEngine), written for this project's scripts: no collisions and
// no gravity. AddForce adds force / mass * fixedDeltaTime to the velocity (Unity's default force
// mode), and each fixed step moves the body by velocity * fixedDeltaTime.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;

        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }

        internal override void EngineFixedUpdate()
        {
            transform.position += velocity * Time.fixedDeltaTime;
        }
    }
}
