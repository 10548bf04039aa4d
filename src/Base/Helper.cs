using UnityEngine;

namespace Assets.Scripts.Base
{
    public static class Helper
    {
        /// <summary>
        /// Bounds of every renderer under root, in the local space of relativeTo.
        /// </summary>
        public static Bounds GetRendererBoundsInChildren(Transform root, Transform relativeTo)
        {
            var bounds = new Bounds(Vector3.zero, Vector3.zero);
            bool first = true;
            foreach (var renderer in root.gameObject.GetComponentsInChildren<Renderer>())
            {
                Bounds world = renderer.bounds;
                Vector3 min = world.min;
                Vector3 max = world.max;
                // All eight corners, since relativeTo may be rotated or scaled.
                for (int i = 0; i < 8; i++)
                {
                    var corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
                    Vector3 local = relativeTo.InverseTransformPoint(corner);
                    if (first)
                    {
                        bounds = new Bounds(local, Vector3.zero);
                        first = false;
                    }
                    else
                    {
                        bounds.Encapsulate(local);
                    }
                }
            }
            return bounds;
        }
    }
}
