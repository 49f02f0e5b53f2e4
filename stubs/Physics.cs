// A plain stand-in for the Unity engine, not Unity itself: 2D bodies and colliders that keep their
// settings. No gravity or collisions are simulated; OverlapPoint finds a collider under a point.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezeAll = 7
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum CapsuleDirection2D
    {
        Vertical,
        Horizontal
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
        public float friction;
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
        public RigidbodyType2D bodyType;
        public bool freezeRotation;
        public Vector2 velocity;
        public float gravityScale = 1f;
        public bool sleeping;

        public void Sleep()
        {
            sleeping = true;
        }

        public void MovePosition(Vector2 position)
        {
            transform.position = position;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public PhysicsMaterial2D sharedMaterial;

        internal Vector2 center => new Vector2(transform.position.x + offset.x, transform.position.y + offset.y);

        internal abstract bool Contains(Vector2 point);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override bool Contains(Vector2 point) => Vector3.Distance(point, center) <= radius;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
        public CapsuleDirection2D direction;

        internal override bool Contains(Vector2 point) => Math.Abs(point.x - center.x) <= size.x / 2 && Math.Abs(point.y - center.y) <= size.y / 2;
    }

    public static class Physics2D
    {
        /// <summary>An enabled collider, active in the hierarchy, that contains the point, or null.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).FirstOrDefault(c => c.enabled && c.Contains(point));
        }
    }
}
