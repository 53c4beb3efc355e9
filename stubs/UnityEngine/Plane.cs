// Stands in for the Unity engine's Plane: only the members this project calls.
namespace UnityEngine
{
    /// <summary>
    /// The points p with Dot(normal, p) + distance = 0; the normal is kept at unit length.
    /// </summary>
    public struct Plane
    {
        public Vector3 normal;
        public float distance;

        public Plane(Vector3 inNormal, Vector3 inPoint)
        {
            normal = inNormal.normalized;
            distance = -Vector3.Dot(normal, inPoint);
        }

        public Plane(Vector3 inNormal, float d)
        {
            normal = inNormal.normalized;
            distance = d;
        }

        /// <summary>
        /// The normal is Cross(b - a, c - a), so a counter-clockwise a, b, c faces it.
        /// </summary>
        public Plane(Vector3 a, Vector3 b, Vector3 c)
            : this(Vector3.Cross(b - a, c - a), a)
        {
        }

        public float GetDistanceToPoint(Vector3 point)
        {
            return Vector3.Dot(normal, point) + distance;
        }

        /// <summary>
        /// False for a ray parallel to the plane and for a hit behind its origin.
        /// </summary>
        public bool Raycast(Ray ray, out float enter)
        {
            var dot = Vector3.Dot(ray.direction, normal);
            if (Mathf.Approximately(dot, 0))
            {
                enter = 0;
                return false;
            }
            enter = -GetDistanceToPoint(ray.origin) / dot;
            return enter > 0;
        }
    }
}
