/*
 * Directed line segment from Start to End, stored as a value type with private setters, offering
 * length and direction, closest-point and distance queries, tolerance-based containment and
 * equality, intersection and orientation tests, and XML round-tripping. Distance and containment
 * build on GetDistance(Vector3), which splits space into the region before Start, the region past
 * End and the middle. Tests against Ray, Line and Plane are forwarded to those types' own methods.
 * Position and distance tolerances come from Geometry.PositionComparer and
 * Geometry.DistanceComparer.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;
using UnityEngine;

namespace Common
{
    [DebuggerDisplay("Start={Start}, End={End}")]
    public struct Segment
    {
        /// <summary>
        /// Chaining to this() zero-initializes the auto-property backing fields, which a struct
        /// constructor needs before it may call the property setters.
        /// </summary>
        public Segment(Vector3 start, Vector3 end) : this()
        {
            Start = start;
            End = end;
        }

        public override string ToString()
        {
            return String.Format("({0}, {1})", Start, End);
        }

        /// <summary>
        /// Reads the child elements Start and EndUpdate, the same names Save writes; renaming
        /// either side stops saved data from loading.
        /// </summary>
        public Segment(System.Xml.Linq.XElement element) : this()
        {
            Start = element.Element("Start").LoadVector3();
            End = element.Element("EndUpdate").LoadVector3();
        }

        public Vector3 Start { get; private set; }
        public Vector3 End { get; private set; }

        /// <summary>
        /// Index 0 is Start and 1 is End; any other index throws.
        /// </summary>
        public Vector3 this[int index]
        {
            get
            {
                if (index == 0) return Start;
                if (index == 1) return End;
                throw new ArgumentOutOfRangeException();
            }
        }

        public float Length
        {
            get { return (End - Start).magnitude; }
        }

        /// <summary>
        /// Unit vector from Start to End; for a zero-length segment it is the zero vector, so
        /// Project then returns Start and AddLength leaves End unchanged.
        /// </summary>
        public Vector3 Direction
        {
            get { return (End - Start).normalized; }
        }

        public Vector3 Vector
        {
            get { return End - Start; }
        }

        /// <summary>
        /// Mutates this value; because Segment is a struct, calling it on a copy, such as an
        /// element read from a List, leaves the stored segment unchanged.
        /// </summary>
        public void ReverseInPlace()
        {
            Vector3 temp = Start;
            Start = End;
            End = temp;
        }

        /// <summary>
        /// Writes one child element named name, holding Start and EndUpdate children that match the
        /// XElement constructor.
        /// </summary>
        internal void Save(XElement parent, string name)
        {
            var element = parent.AppendElement(name);
            element.AppendElement("Start", Start);
            element.AppendElement("EndUpdate", End);
        }

        /// <summary>
        /// Moves End along the current direction and keeps Start: segment (0,0,0)-(0,2,0) with
        /// length 1 ends at (0,3,0); a negative length shortens it.
        /// </summary>
        public void AddLength(float length)
        {
            End += length * Direction;
        }

        /// <summary>
        /// l is the signed distance from Start to the point's foot along the segment; values
        /// outside 0..Length clamp to the nearer endpoint. For (0,0,0)-(4,0,0), point (6,1,0) gives
        /// l = 6 and returns End, while point (2,3,0) gives (2,0,0).
        /// </summary>
        public Vector3 Project(Vector3 point)
        {
            Vector3 v = point - Start;
            float l = Vector3.Dot(Direction, v);

            if (l < 0.0) return Start;
            if (l > Length) return End;

            return Start + Direction * l;
        }

        /// <summary>
        /// Uses the same three regions as Project: the endpoint distance before Start or past End,
        /// otherwise the perpendicular distance as the magnitude of a cross product with the unit
        /// Direction; for (0,0,0)-(4,0,0) and point (2,3,0) that is |(0,0,-3)| = 3.
        /// </summary>
        public float GetDistance(Vector3 point)
        {
            Vector3 v = point - Start;
            float s = Vector3.Dot(Direction, v);

            if (s < 0)
            {
                return Vector3.Distance(Start, point);
            }
            if (s > Length)
            {
                return Vector3.Distance(point, End);
            }

            return Vector3.Cross(point - Start, Direction).magnitude;
        }

        public float GetDistance(Segment other)
        {
            var line0 = ToLine();
            var line1 = other.ToLine();
            var p = line0.GetClosestPoint(line1);

            //if closest point of the intersection of the two lines is contained in both segments
            //then thats the closest distance; parallel lines have none, and an endpoint is closest
            if (p != null && Contains(p.Value))
            {
                var v = line1.Project(p.Value);
                if (other.Contains(v))
                {
                    return line0.GetDistance(v);
                }
            }

            // Fallback: the shortest of the four endpoint-to-segment distances; float.MaxValue
            // only seeds the Min chain.
            return Math.Min(Math.Min(Math.Min(Math.Min(float.MaxValue, GetDistance(other.Start)), GetDistance(other.End)),
                            other.GetDistance(Start)), other.GetDistance(End));
        }

        public bool Contains(Vector3 point)
        {
            var d = GetDistance(point);
            return Geometry.DistanceComparer.Equals(d, 0.0f);
        }

        /// <summary>
        /// A segment is convex, so when both endpoints lie on this segment, all of other does.
        /// </summary>
        public bool Contains(Segment other)
        {
            if (!Contains(other.Start)) return false;
            return Contains(other.End);
        }

        public bool ContainsAsEndPoint(Vector3 point)
        {
            if (Geometry.PositionComparer.Equals(Start, point)) return true;
            return Geometry.PositionComparer.Equals(End, point);
        }

        /// <summary>
        /// Checks the four endpoint pairings in a fixed order and returns this segment's matching
        /// endpoint, so a segment equal to other or its reverse yields Start.
        /// </summary>
        public Vector3? GetCommonEndPoint(Segment other)
        {
            if (Geometry.PositionComparer.Equals(Start, other.Start)) return Start;
            if (Geometry.PositionComparer.Equals(Start, other.End)) return Start;
            if (Geometry.PositionComparer.Equals(End, other.Start)) return End;
            if (Geometry.PositionComparer.Equals(End, other.End)) return End;
            return null;
        }

        /// <summary>
        /// Requires parallel segments and rejects any case where an endpoint of other coincides
        /// with an endpoint of this one, so segments that only touch end to end do not count;
        /// otherwise an endpoint of other lying on this segment means overlap.
        /// </summary>
        public bool Overlap(Segment other)
        {
            if (!IsParallel(other)) return false;
            if (ContainsAsEndPoint(other.Start) || ContainsAsEndPoint(other.End)) return false;
            return Contains(other.Start) || Contains(other.End);
        }

        public bool IsParallel(Segment other)
        {
            return Vector.IsParallel(other.Vector);
        }

        public bool IsParallel(Ray ray)
        {
            return ray.IsParallel(this);
        }

        public bool IsParallel(Line line)
        {
            return line.IsParallel(this);
        }

        public bool IsParallel(Plane plane)
        {
            return plane.IsParallel(this);
        }

        public bool IsPerpendicular(Segment other)
        {
            return Vector.IsPerpendicular(other.Vector);
        }

        public bool IsPerpendicular(Ray ray)
        {
            return ray.IsPerpendicular(this);
        }

        public bool IsPerpendicular(Line line)
        {
            return line.IsPerpendicular(this);
        }

        public bool IsPerpendicular(Plane plane)
        {
            return plane.IsPerpendicular(this);
        }

        public Vector3? GetIntersection(Line line)
        {
            return line.GetIntersection(this);
        }

        public Vector3? GetIntersection(Ray ray)
        {
            return ray.GetIntersection(this);
        }

        public Vector3? GetIntersection(Segment other)
        {
            if (IsParallel(other))
            {
                return null;
            }

            //not in one plane so they cant intersect
            if (Mathf.Abs(Vector3.Dot(Vector3.Cross(Direction, other.Direction), other.Start - Start)) > 0.01f)
            {
                return null;
            }

            // Writing Start + s * Vector = other.Start + t * other.Vector and crossing both sides
            // with other.Vector gives s * c2 = c1, so s is the ratio of magnitudes with the sign
            // of dot(c1, c2). E.g. for (0,0,0)-(2,0,0) and (1,-1,0)-(1,1,0): c1 = (0,0,2), c2 =
            // (0,0,4), s = 0.5, p = (1,0,0).
            Vector3 c1 = Vector3.Cross(other.Start - Start, other.Vector);
            Vector3 c2 = Vector3.Cross(Vector, other.Vector);
            float scale = c1.magnitude / c2.magnitude;
            scale *= Math.Sign(Vector3.Dot(c1, c2));
            var p = Start + scale * Vector;

            // s comes from the infinite lines, so p may lie beyond either segment; the two
            // Contains checks reject that.
            if (Contains(p) && other.Contains(p))
            {
                return p;
            }
            return null;
        }

        public Ray ToRay()
        {
            return new Ray(Start, End - Start);
        }

        public Line ToLine()
        {
            return new Line(Start, End - Start);
        }

        /// <summary>
        /// Compares the endpoints in order with the PositionComparer tolerance, so a reversed
        /// segment is unequal unless the ignoreDirection overload is used with true.
        /// </summary>
        public bool Equals(Segment other)
        {
            if (!Geometry.PositionComparer.Equals(Start, other.Start)) return false;
            if (!Geometry.PositionComparer.Equals(End, other.End)) return false;
            return true;
        }

        public bool Equals(Segment other, bool ignoreDirection)
        {
            if (Equals(other)) return true;
            if (!ignoreDirection) return false;
            if (!Geometry.PositionComparer.Equals(Start, other.End)) return false;
            if (!Geometry.PositionComparer.Equals(End, other.Start)) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            return obj is Segment && Equals((Segment)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 combination wrap on overflow instead of throwing
            // in a checked build.
            unchecked
            {
                int hash = Start.GetHashCode();
                hash = (hash * 397) ^ End.GetHashCode();
                return hash;
            }
        }

        /// <summary>
        /// Both operators use the tolerance-based Equals(Segment), so direction matters.
        /// </summary>
        public static bool operator ==(Segment left, Segment right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Segment left, Segment right)
        {
            return !left.Equals(right);
        }
    }
}
