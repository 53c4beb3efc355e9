using UnityEngine;

namespace Common
{
    public static class Geometry
    {
        public static readonly ToleranceComparer DistanceComparer = new ToleranceComparer(1e-4f);
        public static readonly ToleranceComparer PositionComparer = new ToleranceComparer(1e-4f);
        public static readonly ToleranceComparer DirectionComparer = new ToleranceComparer(1e-4f);

        /// <summary>
        /// Degrees between the two directions, 0 to 180.
        /// </summary>
        public static float GetAngle180(Vector3 a, Vector3 b)
        {
            return Vector3.Angle(a, b);
        }

        /// <summary>
        /// The counter-clockwise angle from one direction to the other, seen from the side the
        /// normal points to, in [0, 360).
        /// </summary>
        public static float GetAngle360(Vector3 from, Vector3 to, Vector3 normal)
        {
            var angle = Vector3.Angle(from, to);
            if (Vector3.Dot(normal, Vector3.Cross(from, to)) < 0)
                angle = 360.0f - angle;
            return angle;
        }

        /// <summary>
        /// Values within the tolerance of each other are equal; vectors when their difference is
        /// that short.
        /// </summary>
        public class ToleranceComparer
        {
            readonly float tolerance;

            public ToleranceComparer(float tolerance)
            {
                this.tolerance = tolerance;
            }

            public bool Equals(float a, float b)
            {
                return Mathf.Abs(a - b) <= tolerance;
            }

            public bool Equals(Vector3 a, Vector3 b)
            {
                return (a - b).magnitude <= tolerance;
            }
        }
    }
}
