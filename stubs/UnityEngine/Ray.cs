// Stands in for the Unity engine's Ray: only the members this project calls.
namespace UnityEngine
{
    public struct Ray
    {
        public readonly Vector3 origin;
        /// <summary>
        /// Unit length: the constructor normalizes it.
        /// </summary>
        public readonly Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 GetPoint(float distance)
        {
            return origin + direction * distance;
        }
    }
}
