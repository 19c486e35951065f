// A plain stand-in for the Unity engine, not the engine itself: colliders as axis-aligned boxes,
// with no real physics, and only the members that the scripts in src/ call.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        /// <summary>Half the box's size; the box stands centred on the object.</summary>
        internal virtual Vector3 extents => Vector3.zero;

        internal bool Overlaps(Collider other)
        {
            Vector3 d = transform.position - other.transform.position, e = extents + other.extents;
            return Math.Abs(d.x) < e.x && Math.Abs(d.y) < e.y && Math.Abs(d.z) < e.z;
        }

        internal float Distance(Vector3 point)
        {
            Vector3 d = point - transform.position, e = extents;
            return new Vector3(Math.Max(Math.Abs(d.x) - e.x, 0f), Math.Max(Math.Abs(d.y) - e.y, 0f), Math.Max(Math.Abs(d.z) - e.z, 0f)).magnitude;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 extents => size / 2f;
    }

    public class CharacterController : Collider
    {
        public float height = 2f;
        public float radius = 0.5f;
        internal override Vector3 extents => new Vector3(radius, height / 2f, radius);

        /// <summary>Moves, and comes to rest on top of a solid box that it would sink into from above.</summary>
        public void Move(Vector3 motion)
        {
            float bottom = transform.position.y - height / 2f;
            transform.position += motion;
            foreach (var ground in Engine.Colliders().Where(c => !c.isTrigger && c.gameObject != gameObject && Overlaps(c)).ToList())
            {
                float top = ground.transform.position.y + ground.extents.y;
                if (bottom >= top)
                {
                    Vector3 p = transform.position;
                    transform.position = new Vector3(p.x, top + height / 2f, p.z);
                }
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics
    {
        /// <summary>Whether a sphere touches any collider on the mask's layers.</summary>
        public static bool CheckSphere(Vector3 position, float radius, LayerMask layerMask) =>
            Engine.Colliders().Any(c => (layerMask.value & (1 << c.gameObject.layer)) != 0 && c.Distance(position) <= radius);
    }
}
