/*
 * Treats a Unity Ray as a half-line starting at its origin. Projection and distance clamp to the
 * origin for points behind it, and the containment tests take a zero distance within Geometry's
 * tolerance. The intersection methods first intersect with an infinite line, then keep the point
 * only if it also lies on the other ray or segment.
 */
using UnityEngine;

namespace Common
{
	public static class RayExtensions
	{
		public static Vector3 Project(this Ray ray, Vector3 point)
		{
			var diff = point - ray.origin;
			// Unity normalizes a Ray's direction, so the dot product is the signed length along
			// the ray; with origin 0 and direction (1,0,0), the point (3,2,0) projects to (3,0,0),
			// while (-2,1,0) gives -2 and returns the origin.
			var dir = Vector3.Dot(ray.direction, diff);

			if (dir > 0) // in front of ray
			{
				// project on ray
				return ray.origin + ray.direction * dir;
			}

			// behind ray
			return ray.origin;
		}

		public static float GetDistance(this Ray ray, Vector3 point)
		{
			var diffToPoint = (point - ray.origin);
			var dot = Vector3.Dot(ray.direction, diffToPoint);

			if (dot <= 0) // behind ray
			{
				// distance to origin
				return diffToPoint.magnitude;
			}
			else
			{
				// distance to ray
				return Vector3.Cross(point - ray.origin, ray.direction).magnitude;
			}
		}

		public static bool Contains(this Ray ray, Vector3 point)
		{
			var distance = GetDistance(ray, point);
			return Geometry.DistanceComparer.Equals(distance, 0);
		}

		public static bool Contains(this Ray ray, Ray other)
		{
			// Both the origin test and the direction comparison must pass.
			if (!Contains(ray, other.origin))
				return false;

			return Geometry.DirectionComparer.Equals(ray.direction, other.direction);
		}

		/// <summary>
		/// A ray is convex, so when both endpoints lie on it, the whole segment does too.
		/// </summary>
		public static bool Contains(this Ray ray, Segment segment)
		{
			if (!Contains(ray, segment.Start))
				return false;

			return Contains(ray, segment.End);
		}

		public static bool IsParallel(this Ray ray, Segment segment)
		{
			return ray.direction.IsParallel(segment.Vector);
		}

		public static bool IsParallel(this Ray ray, Ray other)
		{
			return ray.direction.IsParallel(other.direction);
		}

		public static bool IsParallel(this Ray ray, Line line)
		{
			return line.IsParallel(ray);
		}

		public static bool IsParallel(this Ray ray, Plane plane)
		{
			return plane.IsParallel(ray);
		}

		public static bool IsPerpendicular(this Ray ray, Segment segment)
		{
			return ray.direction.IsPerpendicular(segment.Vector);
		}

		public static bool IsPerpendicular(this Ray ray, Ray other)
		{
			return ray.direction.IsPerpendicular(other.direction);
		}

		public static bool IsPerpendicular(this Ray ray, Line line)
		{
			return line.IsPerpendicular(ray);
		}

		public static bool IsPerpendicular(this Ray ray, Plane plane)
		{
			return plane.IsPerpendicular(ray);
		}

		public static Vector3? GetIntersection(this Ray ray, Ray other)
		{
			// Other's infinite line yields this ray's intersection point, which is kept only if it
			// also lies on other.
			var intersection = GetIntersection(ray, ToLine(other));

			if (intersection != null && Contains(other, intersection.Value))
				return intersection;

			return null;
		}

		public static Vector3? GetIntersection(this Ray ray, Line line)
		{
			return line.GetIntersection(ray);
		}

		public static Vector3? GetIntersection(this Ray ray, Segment segment)
		{
			// The segment's infinite line gives the candidate point, which is discarded if it
			// falls outside the segment.
			var intersection = GetIntersection(ray, segment.ToLine());
			if (intersection != null && segment.Contains(intersection.Value))
				return intersection;
			return null;
		}

		public static Line ToLine(this Ray ray)
		{
			return new Line(ray.origin, ray.direction);
		}
	}
}
