using UnityEngine;

namespace Common
{
    /// <summary>
    /// Direction tests within Geometry.DirectionComparer's tolerance, whatever the lengths;
    /// opposite directions are parallel.
    /// </summary>
    public static class Vector3Extensions
    {
        public static bool IsParallel(this Vector3 a, Vector3 b)
        {
            var sine = Vector3.Cross(a.normalized, b.normalized).magnitude;
            return Geometry.DirectionComparer.Equals(sine, 0.0f);
        }

        public static bool IsPerpendicular(this Vector3 a, Vector3 b)
        {
            var cosine = Vector3.Dot(a.normalized, b.normalized);
            return Geometry.DirectionComparer.Equals(cosine, 0.0f);
        }
    }
}
