// Stand-in for the Unity engine's 2D physics: box colliders and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A set of layers, one bit a layer.
    /// </summary>
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    /// <summary>
    /// A box collider of the given size, centred on its object.
    /// </summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        public bool OverlapPoint(Vector2 point)
        {
            Vector2 centre = transform.position;
            return Math.Abs(point.x - centre.x) <= size.x / 2 && Math.Abs(point.y - centre.y) <= size.y / 2;
        }
    }

    /// <summary>
    /// What a raycast hit.
    /// </summary>
    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float distance;
    }

    /// <summary>
    /// Which colliders a query takes.
    /// </summary>
    public struct ContactFilter2D
    {
        public LayerMask layerMask;
        public bool useLayerMask;
        public bool useTriggers;
    }

    /// <summary>
    /// 2D physics queries.
    /// </summary>
    public static class Physics2D
    {
        /// <summary>
        /// Writes the hits within distance along a unit direction into results, nearest first; returns how many.
        /// </summary>
        public static int Raycast(Vector2 origin, Vector2 direction, ContactFilter2D contactFilter, RaycastHit2D[] results, float distance)
        {
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D collider in Component.FindObjectsOfType<Collider2D>())
            {
                bool masked = contactFilter.useLayerMask && (contactFilter.layerMask & 1 << collider.gameObject.layer) == 0;
                if (masked || (collider.isTrigger && !contactFilter.useTriggers))
                {
                    continue;
                }
                Vector2 centre = collider.transform.position;
                float near = 0, far = distance;
                if (Slab(origin.x, direction.x, centre.x, collider.size.x / 2, ref near, ref far)
                    && Slab(origin.y, direction.y, centre.y, collider.size.y / 2, ref near, ref far))
                {
                    hits.Add(new RaycastHit2D { collider = collider, distance = near });
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int count = Math.Min(hits.Count, results.Length);
            hits.CopyTo(0, results, 0, count);
            return count;
        }

        // Narrows [near, far] to where the ray lies within the box along one axis.
        private static bool Slab(float origin, float direction, float centre, float half, ref float near, ref float far)
        {
            if (direction == 0)
            {
                return Math.Abs(origin - centre) <= half;
            }
            float a = (centre - half - origin) / direction, b = (centre + half - origin) / direction;
            near = Math.Max(near, Math.Min(a, b));
            far = Math.Min(far, Math.Max(a, b));
            return near <= far;
        }
    }
}
