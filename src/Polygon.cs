/*
 * Holds a polygon as an ordered vertex array plus a surface value of type T. Instances are built
 * from an array, from an empty array of fixed capacity, or from XML, and Save writes the same form
 * back. Flip, Transform and SortVertices change the vertices in place. Plane is rebuilt from the
 * first three points on every access, and the area, containment, validity and slicing code all
 * assume those three points span the polygon's plane.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Xml.Linq;

namespace Common
{
	public class Polygon<T> where T : struct, ISurface
	{
		public Vertex[] Vertices { get; }
		public T Surface { get; }

		/// <summary>
		/// The order of the first three points decides which side the normal faces, so changing
		/// vertex order changes every result that depends on Plane.
		/// </summary>
		public Plane Plane { get { return new Plane(Vertices[0].Point, Vertices[1].Point, Vertices[2].Point); } }
		public int VertexCount { get { return Vertices.Length; } }

		public Polygon(Vertex[] vertices, T surface)
		{
			Vertices = vertices;
			this.Surface = surface;
		}

		public Polygon(int capacity, T surface)
		{
			Vertices = new Vertex[capacity];
			this.Surface = surface;
		}

		public Polygon(XElement polygonElement)
		{
			var surfaceValue = polygonElement.Attribute("surface")?.Value;
			// T must have a public constructor taking the attribute text, as ColorSurface(string)
			// and Surface(string) do.
			Surface = (T)Activator.CreateInstance(typeof(T), new object[] { surfaceValue });

			// Every child element becomes a vertex, in document order; the "vertices" attribute
			// that Save writes is not read back here.
			var size = polygonElement.Elements().Count();

			Vertices = new Vertex[size];

			int i = 0;
			foreach (var vertexElement in polygonElement.Elements())
			{
				Vertices[i] = new Vertex(vertexElement);
				i++;
			}
		}

		public XElement Save(XElement parent)
		{
			var polygonElement = parent.AppendElement("Polygon", null,
				"surface", Surface.Name,
				"vertices", VertexCount.ToString());

			for (int i = 0; i < Vertices.Length; i++)
			{
				Vertices[i].Save(polygonElement, i);
			}

			return polygonElement;
		}

		public void Flip()
		{
			// Reversing the order inverts the winding, and each normal is negated to match the new
			// facing.
			Array.Reverse(Vertices);

			for (int i = 0; i < Vertices.Length; i++)
			{
				var vertex = Vertices[i];
				Vertices[i] = new Vertex(vertex.Point, -vertex.Normal, vertex.Uv, vertex.Color);
			}
		}

		public float GetArea()
		{
			// Summing the cross products of consecutive points and halving the length gives the
			// area of a planar polygon; for the unit square (0,0,0),(1,0,0),(1,1,0),(0,1,0) the
			// total is (0,0,2), so the area is 1.
			var total = Vector3.zero;

			for (int i = 0; i < VertexCount; i++)
			{
				var j = (i + 1) % VertexCount;
				total += Vector3.Cross(Vertices[i].Point, Vertices[j].Point);
			}

			return total.magnitude / 2;
		}

		/// <summary>
		/// Checks if the polygon is planar and has its edges turning counter-clockwise.
		/// </summary>
		/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
		public bool IsValid
		{
			get
			{
				var p = Plane;

				// The first three points define the plane, so only later points need checking.
				for (int i = 3; i < VertexCount; i++)
				{
					if (!p.Contains(Vertices[i].Point))
						return false;
				}

				// Each edge's angle is measured from the closing edge (last to first) around the
				// plane normal, and the angles must strictly increase; an equal or smaller angle
				// returns false.
				var v1 = Vertices[0].Point - Vertices[VertexCount - 1].Point;
				var prevAngle = 0f;

				for (int i = 0; i < VertexCount - 1; i++)
				{
					var v2 = Vertices[i + 1].Point - Vertices[i].Point;

					var angle = Geometry.GetAngle360(v1, v2, p.normal);

					if (angle <= prevAngle)
						return false;

					prevAngle = angle;
				}

				return true;
			}
		}

		public Polygon<T> Clone()
		{
			// The clone gets its own array, so reversing or sorting it leaves this polygon's order
			// intact.
			var clone = new Polygon<T>(VertexCount, Surface);

			for (int i = 0; i < clone.Vertices.Length; i++)
			{
				clone.Vertices[i] = Vertices[i];
			}

			return clone;
		}

		public bool Contains(Vector3 point)
		{
			// For a point inside a convex polygon, the cross product of the vectors to consecutive
			// vertices never points against the normal. A tolerance of 1e-6 lets points lying on
			// an edge count as inside.
			var v1 = Vertices[Vertices.Length - 1].Point - point;

			for (int i = 0; i < Vertices.Length; i++)
			{
				var v2 = Vertices[i].Point - point;

				var c = Vector3.Cross(v1, v2);
				v1 = v2;

				if (Vector3.Dot(Plane.normal, c) < -1e-06f)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// This is the same edge test as Contains, run on a bare point array with a caller-supplied
		/// normal, and it reads no instance state.
		/// </summary>
		public bool PolygonContainsPoint(Vector3[] vertices, Vector3 normal, Vector3 point)
		{
			var v1 = vertices[vertices.Length - 1] - point;

			for (int i = 0; i < vertices.Length; i++)
			{
				var v2 = vertices[i] - point;

				var c = Vector3.Cross(v1, v2);

				if (Vector3.Dot(normal, c) < -1e-06f)
				{
					return false;
				}

				v1 = v2;
			}

			return true;
		}

		public void Transform(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			for (int i = 0; i < Vertices.Length; i++)
			{
				Vertices[i].Transform(position, rotation, scale);
			}
		}

		public System.Collections.Generic.IEnumerable<Segment> Segments
		{
			get
			{
				for (int i = 0; i < Vertices.Length; i++)
				{
					// The modulo makes the last segment close from the final vertex back to the
					// first.
					yield return new Segment(Vertices[i].Point, Vertices[(i + 1) % Vertices.Length].Point);
				}
			}
		}

		public void SortVertices(Vector3 normal)
		{
			// The centroid is the plain average of the points, and each vertex's angle is measured
			// from the direction of vertex 0 around the given normal.
			var center = Vertices[0].Point;

			for (int i = 1; i < Vertices.Length; i++)
			{
				center += Vertices[i].Point;
			}

			center /= VertexCount;

			var angles = new float[VertexCount];

			for (int i = 0; i < angles.Length; i++)
			{
				angles[i] = Geometry.GetAngle360(Vertices[0].Point - center, Vertices[i].Point - center, normal);
			}

			// The angles serve as sort keys, so Vertices is reordered in place to match them.
			Array.Sort(angles, Vertices);
		}

		public void Slice(Plane plane, out Polygon<T> above, out Polygon<T> below)
		{
			var pointSigns = new int[VertexCount];
			int numAbove = 0, numBelow = 0, numCoplanar = 0;
			for (int i = 0; i < VertexCount; i++)
			{
				var vertex = Vertices[i].Point;
				var dist = plane.GetDistanceToPoint(vertex);

				// A distance within the comparer's tolerance counts as lying on the plane and gets
				// sign 0.
				if (Geometry.DistanceComparer.Equals(dist, 0))
				{
					pointSigns[i] = 0;
					numCoplanar++;
				}
				else
				{
					var sign = Math.Sign(dist);
					pointSigns[i] = sign;

					if (sign > 0)
						numAbove++;
					else if (sign < 0)
						numBelow++;
				}
			}

			// More than two vertices on the plane, but not all of them, can only mean the polygon was
			// not convex, or the cut runs along an edge.
			if (numCoplanar > 2 && numCoplanar < VertexCount)
				throw new InvalidOperationException("Non-convex polygon");

			// If no vertex is above, which includes a fully coplanar polygon, this same instance
			// is returned as the lower half and no copy is made.
			if (numAbove == 0)
			{
				above = null;
				below = this;
				return;
			}
			else if (numBelow == 0)
			{
				above = this;
				below = null;
				return;
			}

			var aboveList = new System.Collections.Generic.List<Vertex>();
			var belowList = new System.Collections.Generic.List<Vertex>();

			int prevSign = pointSigns[0];

			// loop back around to the first vertex to detect any intersection between it and the last vertex
			for (int i = 1; i <= VertexCount; i++)
			{
				// Index j wraps, so vertex 0 is handled last, and i - 1 is always the previous
				// vertex.
				var j = i % VertexCount;

				if (pointSigns[j] == 0) // coplanar
				{
					// add the vertex to both
					aboveList.Add(Vertices[j]);
					belowList.Add(Vertices[j]);
					prevSign = 0;
				}
				else if (pointSigns[j] * prevSign != -1) // same sign
				{
					if (pointSigns[j] > 0)
					{
						aboveList.Add(Vertices[j]);
					}
					else
					{
						belowList.Add(Vertices[j]);
					}

					prevSign = pointSigns[j];
				}
				else
				{
					// get intersection with plane
					var prevVertex = Vertices[i - 1].Point;
					var vertex = Vertices[j].Point;
					var intersection = plane.GetIntersection(new Segment(prevVertex, vertex));

					if (!intersection.HasValue)
						throw new InvalidOperationException("Plane must intersect the segment");

					// The fraction along the edge comes from the distances; an edge from (0,-1,0)
					// to (0,3,0) cut by y = 0 meets it at the origin, so t = 1/4.
					var t = (intersection.Value - prevVertex).magnitude / (vertex - prevVertex).magnitude;
					var interpolatedPoint = Vertex.Lerp(ref Vertices[i - 1], ref Vertices[j], t);

					// add it to both
					aboveList.Add(interpolatedPoint);
					belowList.Add(interpolatedPoint);

					// add vertex to whichever is greater than 0
					if (pointSigns[j] > 0)
					{
						aboveList.Add(Vertices[j]);
					}
					else
					{
						belowList.Add(Vertices[j]);
					}

					prevSign = pointSigns[j];
				}
			}

			// Both halves keep this polygon's surface.
			above = new Polygon<T>(aboveList.ToArray(), Surface);
			below = new Polygon<T>(belowList.ToArray(), Surface);
		}
	}
}
