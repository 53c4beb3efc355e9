/*
 * Extension methods that treat a Unity Plane as the set of points p with dot(normal, p) + distance
 * = 0, and build on that for projection, intersection, containment, angle and orientation tests
 * against points, Segment, Ray, Line and other planes. ExtractPoint supplies the point on the
 * plane nearest the origin, which the plane-plane intersection and plane containment use.
 * Containment goes through Geometry.DistanceComparer's tolerance, while Equals compares the fields
 * exactly. Every parallel and perpendicular check is reduced to a test on the plane's normal.
 */
using System;
using UnityEngine;

namespace Common
{
    public static class PlaneExtensions
    {
        public static bool Equals(this Plane a, Plane b)
        {
            return a.distance == b.distance && a.normal == b.normal;
        }

        public static string ToStringFull(this Plane plane)
        {
            return String.Format("(n: {0}, d: {1})", plane.normal, plane.distance);
        }

        /// <summary>
        /// Reads the attributes distance, x, y and z; each float cast throws if its attribute is
        /// missing or is not a number. The Plane constructor normalizes the x, y, z normal but
        /// keeps distance as stored.
        /// </summary>
        public static Plane LoadPlane(this System.Xml.Linq.XElement element)
        {
            float distance = (float)element.Attribute("distance");

            float x = (float)element.Attribute("x");
            float y = (float)element.Attribute("y");
            float z = (float)element.Attribute("z");
            var normal = new Vector3(x, y, z);
            return new Plane(normal, distance);
        }

        /// <summary>
        /// Subtracts the signed distance along the unit normal, giving the foot of the
        /// perpendicular; e.g. with normal (0,1,0) and distance -2 (the plane y = 2), point (1,5,0)
        /// has distance 3 and projects to (1,2,0).
        /// </summary>
        public static Vector3 Project(this Plane plane, Vector3 point)
        {
            float distance = plane.GetDistanceToPoint(point);
            return point - distance * plane.normal.normalized;
        }

        public static Segment Project(this Plane plane, Segment segment)
        {
            Vector3 s = plane.Project(segment.Start);
            Vector3 e = plane.Project(segment.End);
            return new Segment(s, e);
        }

        /// <summary>
        /// The origin is projected as a point and the direction is flattened onto the plane; a
        /// direction along the normal flattens to zero.
        /// </summary>
        public static Ray Project(this Plane plane, Ray ray)
        {
            Vector3 dir = Vector3.ProjectOnPlane(ray.direction, plane.normal);
            return new Ray(plane.Project(ray.origin), dir);
        }

        public static Line Project(this Plane plane, Line line)
        {
            Vector3 dir = Vector3.ProjectOnPlane(line.Direction, plane.normal);
            return new Line(plane.Project(line.Origin), dir);
        }

        /// <summary>
        /// Folds the angle from Geometry.GetAngle180 so that a and 180 - a give the same value: an
        /// angle of 120 gives |90 - 120| = 30 and returns 60.
        /// </summary>
        public static float GetAngle90(this Plane plane, Plane other)
        {
            Vector3 d1 = plane.normal;
            Vector3 d2 = other.normal;

            var value = Math.Abs(90.0f - Geometry.GetAngle180(d1, d2));
            return 90.0f - value;
        }

        public static float GetAngle180(this Plane plane, Plane other)
        {
            return Geometry.GetAngle180(plane.normal, other.normal);
        }		
        public static float GetDistanceAbs(this Plane plane, Vector3 point)
        {
            return Mathf.Abs(plane.GetDistanceToPoint(point));
        }

        /// <summary>
        /// Casts a ray from Start along the segment; Plane.Raycast fails when the ray is parallel
        /// to the plane or the plane lies behind Start, and hits farther than Length lie past End.
        /// E.g. segment (0,0,0)-(0,4,0) meets the plane y = 2 at distance 2, within length 4,
        /// giving (0,2,0), but misses y = 5.
        /// </summary>
        public static Vector3? GetIntersection(this Plane plane, Segment segment)
        {
            var ray = new Ray(segment.Start, segment.Direction);
            float distance;
            if (plane.Raycast(ray, out distance))
            {
                var point = ray.GetPoint(distance);
                if (distance <= segment.Length)
                    return point;
            }
            return null;
        }

        public static Vector3? GetIntersection(this Plane plane, Ray ray)
        {
            float distance;
            if (plane.Raycast(ray, out distance))
            {
                return ray.GetPoint(distance);
            }
            return null;
        }

        /// <summary>
        /// Solves dot(normal, Origin + t * Direction) + distance = 0 for t = range / dot; a
        /// near-zero dot means the line runs parallel and yields null, even when it lies in the
        /// plane. E.g. origin (0,0,0), direction (0,1,0), plane y = 2: dot = 1, range = 2, result
        /// (0,2,0).
        /// </summary>
        public static Vector3? GetIntersection(this Plane plane, Line line)
        {
            float dot = Vector3.Dot(line.Direction, plane.normal);
            float range = -Vector3.Dot(line.Origin, plane.normal) - plane.distance;
            if (Mathf.Approximately(dot, 0))
            {
                return null;
            }
            return line.Origin + line.Direction * (range / dot);
        }

        public static Line? GetIntersection(this Plane plane, Plane other)
        {
            Vector3 a = plane.ExtractPoint();
            Vector3 b = other.ExtractPoint();

            Vector3 nA = plane.normal;
            Vector3 nB = other.normal;
            // v is the direction of the common line, unnormalized and zero for parallel planes; x
            // = nB x v lies in plane B at right angles to v, so b + ip * x stays in plane B for
            // any ip.
            var v = Vector3.Cross(nA, nB);
            var x = Vector3.Cross(nB, v);

            float d = Vector3.Dot(nA, x);

            // d shrinks toward zero as the planes approach parallel, and dividing by it would blow
            // up, hence the cutoff.
            if (Mathf.Abs(d) < 0.0001f) return null;

            Vector3 c = a - b;
            // ip moves the point along x until it also satisfies plane A, using dot(nA, a) =
            // -distance of A, which holds for a unit normal.
            float ip = Vector3.Dot(nA, c) / d;

            return new Line(b + ip * x, v);
        }

        /// <summary>
        /// Two planes coincide when a point of other lies on this plane and their normals are
        /// parallel.
        /// </summary>
        public static bool Contains(this Plane plane, Plane other)
        {
            Vector3 otherPoint = other.ExtractPoint();

            return plane.Contains(otherPoint) && plane.normal.IsParallel(other.normal);
        }

        public static bool Contains(this Plane plane, Ray ray)
        {
            return plane.Contains(ray.ToLine());
        }

        public static bool Contains(this Plane plane, Segment segment)
        {
            return plane.Contains(segment.Start) && plane.Contains(segment.End);
        }

        public static bool Contains(this Plane plane, Line line)
        {
            //gerade schon so lange in plane fuer jeden Punkt,
            //ansonsten gibt es min. 1 punkt, der nicht im plane ist
            return plane.Contains(line.Origin) && IsParallel(plane, line);
        }

        /// <summary>
        /// The absolute distance treats both sides of the plane alike before the zero test.
        /// </summary>
        public static bool Contains(this Plane plane, Vector3 point)
        {
            float distance = plane.GetDistanceAbs(point);
            return Geometry.DistanceComparer.Equals(distance, 0.0f);
        }

        /// <summary>
        /// Point on the plane nearest the origin: with a unit normal, dot(n, -n * d) + d = 0; e.g.
        /// normal (0,1,0) and distance -2 give (0,2,0).
        /// </summary>
        public static Vector3 ExtractPoint(this Plane plane)
        {
            return -plane.normal * plane.distance;
        }

        /// <summary>
        /// A plane is perpendicular to a direction when its normal is parallel to it; the
        /// IsPerpendicular overloads differ only in where the direction comes from.
        /// </summary>
        public static bool IsPerpendicular(this Plane plane, Vector3 direction)
        {
            return plane.normal.IsParallel(direction);
        }

        public static bool IsPerpendicular(this Plane plane, Segment segment)
        {
            return plane.normal.IsParallel(segment.Direction);
        }

        public static bool IsPerpendicular(this Plane plane, Ray ray)
        {
            return plane.normal.IsParallel(ray.direction);
        }

        public static bool IsPerpendicular(this Plane plane, Line line)
        {
            return plane.normal.IsParallel(line.Direction);
        }

        public static bool IsPerpendicular(this Plane plane, Plane other)
        {
            return plane.normal.IsPerpendicular(other.normal);
        }

        /// <summary>
        /// A plane is parallel to a direction when its normal is perpendicular to it, which is why
        /// these overloads call the opposite vector test.
        /// </summary>
        public static bool IsParallel(this Plane plane, Vector3 direction)
        {
            return plane.normal.IsPerpendicular(direction);
        }

        public static bool IsParallel(this Plane plane, Segment segment)
        {
            return plane.normal.IsPerpendicular(segment.Direction);
        }

        public static bool IsParallel(this Plane plane, Ray ray)
        {
            return plane.normal.IsPerpendicular(ray.direction);
        }

        public static bool IsParallel(this Plane plane, Line line)
        {
            return plane.normal.IsPerpendicular(line.Direction);
        }

        public static bool IsParallel(this Plane plane, Plane other)
        {
            return plane.normal.IsParallel(other.normal);
        }
    }
}
