using UnityEngine;

namespace Common
{
    /// <summary>
    /// An infinite line. Direction is kept as given, not normalized, so Origin + t * Direction
    /// walks it in steps of the direction's length.
    /// </summary>
    public struct Line
    {
        public Line(Vector3 origin, Vector3 direction) : this()
        {
            Origin = origin;
            Direction = direction;
        }

        public Vector3 Origin { get; private set; }
        public Vector3 Direction { get; private set; }

        public Vector3 Project(Vector3 point)
        {
            float t = Vector3.Dot(point - Origin, Direction) / Vector3.Dot(Direction, Direction);
            return Origin + Direction * t;
        }

        public float GetDistance(Vector3 point)
        {
            return Vector3.Distance(point, Project(point));
        }

        /// <summary>
        /// The point on this line nearest the other line, found by making the vector between the
        /// two nearest points perpendicular to both directions. Parallel lines give null.
        /// </summary>
        public Vector3? GetClosestPoint(Line other)
        {
            if (Direction.IsParallel(other.Direction))
            {
                return null;
            }

            Vector3 w = Origin - other.Origin;
            float a = Vector3.Dot(Direction, Direction);
            float b = Vector3.Dot(Direction, other.Direction);
            float c = Vector3.Dot(other.Direction, other.Direction);
            float d = Vector3.Dot(Direction, w);
            float e = Vector3.Dot(other.Direction, w);

            float s = (b * e - c * d) / (a * c - b * b);
            return Origin + Direction * s;
        }

        /// <summary>
        /// The common point of the two lines, kept only if it lies on the ray; null for parallel
        /// or skew lines.
        /// </summary>
        public Vector3? GetIntersection(Ray ray)
        {
            var p = GetClosestPoint(ray.ToLine());
            if (p != null && ray.Contains(p.Value))
                return p;
            return null;
        }

        public Vector3? GetIntersection(Segment segment)
        {
            var p = GetClosestPoint(segment.ToLine());
            if (p != null && segment.Contains(p.Value))
                return p;
            return null;
        }

        public bool IsParallel(Ray ray)
        {
            return Direction.IsParallel(ray.direction);
        }

        public bool IsParallel(Segment segment)
        {
            return Direction.IsParallel(segment.Vector);
        }

        public bool IsPerpendicular(Ray ray)
        {
            return Direction.IsPerpendicular(ray.direction);
        }

        public bool IsPerpendicular(Segment segment)
        {
            return Direction.IsPerpendicular(segment.Vector);
        }
    }
}
