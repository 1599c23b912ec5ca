// Stand-in for Unity's UnityEngine.Physics and QueryTriggerInteraction (engine), written from the game's calls.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { Ignore = 1, Collide = 2 }

    /// <summary>Rays against every enabled collider's box on an active object, when the mask has layer 0 (every object's layer here).</summary>
    public static class Physics
    {
        /// <summary>The hits along the ray, nearest first, into the given array; answers how many were stored.</summary>
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || !c.gameObject.activeInHierarchy || (layerMask & 1) == 0)
                    continue;
                if (c.isTrigger && queryTriggerInteraction == QueryTriggerInteraction.Ignore)
                    continue;
                if (c.Raycast(ray, out RaycastHit hit, maxDistance))
                    hits.Add(hit);
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int count = System.Math.Min(hits.Count, results.Length);
            hits.CopyTo(0, results, 0, count);
            return count;
        }
    }
}
