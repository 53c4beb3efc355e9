using UnityEngine;
using System.Xml.Linq;

namespace Common
{
	public struct Vertex
	{
		public Vector3 Point;
		public Vector3 Normal;
		public Vector2 Uv;
		public Color Color;

		public Vertex(Vector3 point, Vector3 normal, Vector2 uv, Color color)
		{
			Point = point;
			Normal = normal;
			Uv = uv;
			Color = color;
		}

		/// <summary>
		/// Reads the element that Save writes.
		/// </summary>
		public Vertex(XElement element)
		{
			Point = element.Element("Point").LoadVector3();
			Normal = element.Element("Normal").LoadVector3();
			var uv = element.Element("Uv");
			Uv = new Vector2((float)uv.Attribute("x"), (float)uv.Attribute("y"));
			var color = element.Element("Color");
			Color = new Color((float)color.Attribute("r"), (float)color.Attribute("g"), (float)color.Attribute("b"), (float)color.Attribute("a"));
		}

		public void Save(XElement parent, int index)
		{
			var element = parent.AppendElement("Vertex", null, "index", index);
			element.AppendElement("Point", Point);
			element.AppendElement("Normal", Normal);
			element.AppendElement("Uv", null, "x", Uv.x, "y", Uv.y);
			element.AppendElement("Color", null, "r", Color.r, "g", Color.g, "b", Color.b, "a", Color.a);
		}

		/// <summary>
		/// Interpolates all four parts, from a at t = 0 to b at t = 1.
		/// </summary>
		public static Vertex Lerp(ref Vertex a, ref Vertex b, float t)
		{
			return new Vertex(
				Vector3.Lerp(a.Point, b.Point, t),
				Vector3.Lerp(a.Normal, b.Normal, t),
				Vector2.Lerp(a.Uv, b.Uv, t),
				Color.Lerp(a.Color, b.Color, t));
		}

		/// <summary>
		/// Changes this vertex in place: the point is scaled, rotated, then moved; the normal is
		/// rotated.
		/// </summary>
		public void Transform(Vector3 position, Quaternion rotation, Vector3 scale)
		{
			Point = rotation * Vector3.Scale(Point, scale) + position;
			Normal = rotation * Normal;
		}
	}
}
