// Stand-in for the Unity engine (UnityEngine): Rigidbody2D, a 2D body moved by the engine each fixed step.
namespace UnityEngine
{
    /// <summary>A 2D body (of unit mass): it falls with Physics2D.gravity × gravityScale, takes forces and bounces off colliders.</summary>
    public sealed class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>Degrees per second about z.</summary>
        public float angularVelocity;
        public float gravityScale = 1f;

        /// <summary>Velocity gains force × fixed step.</summary>
        public void AddForce(Vector2 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }

        /// <summary>AddForce, plus the torque of the force about the object's position.</summary>
        public void AddForceAtPosition(Vector2 force, Vector2 position)
        {
            AddForce(force);
            Vector2 arm = position - (Vector2)transform.position;
            AddTorque(arm.x * force.y - arm.y * force.x);
        }

        /// <summary>Turns the body as a unit ring would turn.</summary>
        public void AddTorque(float torque)
        {
            angularVelocity += torque * Time.fixedDeltaTime * Mathf.Rad2Deg;
        }

        /// <summary>Moves the object by velocity and gravity over dt seconds.</summary>
        internal void Integrate(float dt)
        {
            velocity += Physics2D.gravity * (gravityScale * dt);
            Transform t = transform;
            if (velocity != Vector2.zero) t.position += (Vector3)(velocity * dt);
            if (angularVelocity != 0) t.rotation = Quaternion.AngleAxis(angularVelocity * dt, Vector3.forward) * t.rotation;
        }
    }
}
