// Stands in for the Unity engine: 2D colliders and bodies, written from what src/ calls. Every
// collider is taken as an axis-aligned box around its object's position; Engine moves the bodies.
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse
    }

    public enum RigidbodyConstraints2D
    {
        None,
        FreezeRotation
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public RigidbodyConstraints2D constraints;

        /// <summary>
        /// Only impulses: the body's mass is 1, so the force adds to the velocity as it is.
        /// </summary>
        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector2 HalfSize { get; }

        internal float Top
        {
            get { return transform.position.y + HalfSize.y; }
        }

        internal float Bottom
        {
            get { return transform.position.y - HalfSize.y; }
        }

        /// <summary>
        /// Boxes that only touch count, so a body resting on another stays in contact.
        /// </summary>
        internal bool Touches(Collider2D other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            return System.Math.Abs(a.x - b.x) <= HalfSize.x + other.HalfSize.x + 0.001f
                && System.Math.Abs(a.y - b.y) <= HalfSize.y + other.HalfSize.y + 0.001f;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        internal override Vector2 HalfSize
        {
            get { return new Vector2(size.x / 2, size.y / 2); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 HalfSize
        {
            get { return new Vector2(radius, radius); }
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; }

        public Transform transform
        {
            get { return collider.transform; }
        }
    }
}
