/*
 * xUnit checks of the plane, ray, segment and line helpers against points worked out by hand. Near
 * takes nullable results, so an intersection that wrongly comes back null fails instead of
 * throwing. Floor, the plane y = 2, is shared by the plane tests, and X, Y and Z are the unit
 * axes.
 */
using System.Xml.Linq;
using Common;
using UnityEngine;
using Xunit;

public class GeometryTests
{
    internal static void Near(Vector3 expected, Vector3? actual)
    {
        Assert.True(actual.HasValue && (expected - actual.Value).magnitude < 1e-4f, expected + " != " + actual);
    }

    static readonly Vector3 X = new Vector3(1, 0, 0), Y = new Vector3(0, 1, 0), Z = new Vector3(0, 0, 1);
    // y = 2
    static readonly Plane Floor = new Plane(Y, -2f);

    [Fact]
    public void PlaneMeasures()
    {
        Near(new Vector3(1, 2, 0), Floor.Project(new Vector3(1, 5, 0)));
        var segment = Floor.Project(new Segment(new Vector3(1, 5, 0), new Vector3(3, -1, 0)));
        Assert.Equal(new Segment(new Vector3(1, 2, 0), new Vector3(3, 2, 0)), segment);
        var ray = Floor.Project(new Ray(Vector3.zero, new Vector3(1, 1, 0)));
        Near(new Vector3(0, 2, 0), ray.origin);
        // The ray direction (1, 1, 0) loses its y part, and the new ray's direction is unit
        // length, so it equals X.
        Near(X, ray.direction);
        var line = Floor.Project(new Line(Vector3.zero, new Vector3(1, 1, 0)));
        Near(new Vector3(0, 2, 0), line.Origin);
        // Line keeps directions unnormalized, but (1, 1, 0) without its y part is (1, 0, 0), which
        // is already X.
        Near(X, line.Direction);

        // Signed: Dot((0, 1, 0), (0, -1, 0)) - 2 = -3 below the floor, and GetDistanceAbs drops
        // the sign.
        Assert.Equal(-3f, Floor.GetDistanceToPoint(new Vector3(0, -1, 0)), 4);
        Assert.Equal(3f, Floor.GetDistanceAbs(new Vector3(0, -1, 0)), 4);

        // Rotating Y by 120 degrees about Z gives (-0.866, -0.5, 0), which is 120 degrees from
        // Floor's normal; GetAngle90 folds that to 180 - 120 = 60.
        var tilted = new Plane(Quaternion.AngleAxis(120, Z) * Y, 0f);
        Assert.Equal(60f, Floor.GetAngle90(tilted), 3);
        Assert.Equal(120f, Floor.GetAngle180(tilted), 3);
    }

    [Fact]
    public void PlaneIntersectionsAreBounded()
    {
        Near(new Vector3(0, 2, 0), Floor.GetIntersection(new Segment(Vector3.zero, new Vector3(0, 3, 0))));
        Assert.Null(Floor.GetIntersection(new Segment(Vector3.zero, Y)));
        Near(new Vector3(0, 2, 0), Floor.GetIntersection(new Ray(Vector3.zero, Y)));
        // Pointing down, the ray moves away from y = 2, and along X it never meets it.
        Assert.Null(Floor.GetIntersection(new Ray(Vector3.zero, -Y)));
        Assert.Null(Floor.GetIntersection(new Ray(Vector3.zero, X)));
        Near(new Vector3(0, 2, 0), Floor.GetIntersection(new Line(Vector3.zero, new Vector3(0, 2, 0))));
        Assert.Null(Floor.GetIntersection(new Line(Vector3.zero, X)));

        // x = 1 meets y = 2 along the z axis through (1, 2, 0).
        var line = Floor.GetIntersection(new Plane(X, -1f)).Value;
        Assert.True(line.Direction.IsParallel(Z));
        Assert.Equal(0f, line.GetDistance(new Vector3(1, 2, 7)), 4);
        // Plane(-Y, 5) is -y + 5 = 0, that is y = 5, which is parallel to the floor, so there is
        // no line.
        Assert.Null(Floor.GetIntersection(new Plane(-Y, 5f)));
    }

    [Fact]
    public void PlaneTestsAndLoading()
    {
        // The stored normal (0, 4, 0) comes back unit length while d stays -2, as the ToStringFull
        // check below shows.
        var loaded = XElement.Parse("<Plane distance='-2' x='0' y='4' z='0'/>").LoadPlane();
        Assert.True(PlaneExtensions.Equals(Floor, loaded));
        // A change of 1e-5 in d already counts as different, so this test is stricter than
        // Geometry's 1e-4 comparers.
        Assert.False(PlaneExtensions.Equals(Floor, new Plane(Y, -2.00001f)));
        Assert.Equal("(n: (0, 1, 0), d: -2)", loaded.ToStringFull());

        Assert.True(Floor.Contains(Floor.ExtractPoint()));
        Assert.True(Floor.Contains(new Segment(new Vector3(0, 2, 0), new Vector3(5, 2, 5))));
        Assert.True(Floor.Contains(new Ray(new Vector3(1, 2, 0), Z)));
        Assert.False(Floor.Contains(new Line(new Vector3(1, 2, 0), Y)));
        // Plane(-Y, 2) is again y = 2 with the normal flipped, while Plane(Y, 0) is the parallel
        // plane y = 0.
        Assert.True(Floor.Contains(new Plane(-Y, 2f)));
        Assert.False(Floor.Contains(new Plane(Y, 0f)));

        // A direction is parallel to the plane when it lies in it, and planes with opposite
        // normals still count as parallel.
        Assert.True(Floor.IsParallel(X) && Floor.IsParallel(new Plane(-Y, 0f)));
        Assert.False(Floor.IsParallel(new Ray(Vector3.zero, Y)));
        Assert.True(Floor.IsPerpendicular(new Line(Vector3.zero, new Vector3(0, -3, 0))));
        Assert.True(Floor.IsPerpendicular(new Plane(X, 0f)));
    }

    [Fact]
    public void RayGeometry()
    {
        var ray = new Ray(Vector3.zero, new Vector3(2, 0, 0));
        // (-1, 1, 0) lies behind the origin, so the nearest point on the ray is the origin itself.
        Near(Vector3.zero, ray.Project(new Vector3(-1, 1, 0)));
        Near(new Vector3(2, 0, 0), ray.Project(new Vector3(2, 3, 0)));
        // Behind the origin the distance is measured to the origin, giving 5; beside the ray it is
        // the perpendicular 3.
        Assert.Equal(5f, ray.GetDistance(new Vector3(-3, 4, 0)), 4);
        Assert.Equal(3f, ray.GetDistance(new Vector3(2, 3, 0)), 4);

        Assert.True(ray.Contains(new Ray(X, X)));
        Assert.False(ray.Contains(new Ray(X, -X)));
        Assert.True(ray.Contains(new Segment(X, new Vector3(4, 0, 0))));
        Assert.False(ray.Contains(new Segment(-X, X)));

        Near(X, ray.GetIntersection(new Ray(new Vector3(1, -1, 0), Y)));
        Assert.Null(ray.GetIntersection(new Ray(new Vector3(1, 1, 0), Y)));
        // The vertical ray crosses the x axis at (-1, 0, 0), which is behind the first ray's
        // origin.
        Assert.Null(ray.GetIntersection(new Ray(new Vector3(-1, -1, 0), Y)));
        Near(X, ray.GetIntersection(new Line(new Vector3(1, 1, 0), Y)));
        Assert.Null(ray.GetIntersection(new Line(new Vector3(1, 1, 1), Y)));
        Near(X, ray.GetIntersection(new Segment(new Vector3(1, -1, 0), new Vector3(1, 1, 0))));
        Assert.Null(ray.GetIntersection(new Segment(new Vector3(1, 1, 0), new Vector3(1, 2, 0))));

        Assert.True(ray.IsParallel(new Segment(Y, new Vector3(-3, 1, 0))) && ray.IsParallel(new Line(Y, X)));
        Assert.True(ray.IsPerpendicular(new Ray(X, Z)) && ray.IsPerpendicular(new Plane(X, 0f)));
        Assert.False(ray.IsPerpendicular(new Line(Y, new Vector3(1, 1, 0))));
        // The line runs back through (-5, 0, 0), a point the ray itself stops short of.
        Assert.Equal(0f, ray.ToLine().GetDistance(new Vector3(-5, 0, 0)), 4);
    }

    [Fact]
    public void SegmentGeometry()
    {
        var s = new Segment(Vector3.zero, new Vector3(4, 0, 0));
        Assert.Equal(4f, s.Length, 4);
        Near(X, s.Direction);
        Near(new Vector3(2, 0, 0), s.Project(new Vector3(2, 3, 0)));
        // (6, 1, 0) lies past End, so the projection clamps to End.
        Near(s.End, s.Project(new Vector3(6, 1, 0)));
        Assert.Equal(3f, s.GetDistance(new Vector3(2, 3, 0)), 4);
        Assert.Equal(5f, s.GetDistance(new Vector3(-3, 4, 0)), 4);
        // This segment passes through (1, 1, 0), one unit above s.
        Assert.Equal(1f, s.GetDistance(new Segment(new Vector3(1, 1, 1), new Vector3(1, 1, -1))), 4);
        Assert.Equal(2f, s.GetDistance(new Segment(new Vector3(6, 0, -1), new Vector3(6, 0, 1))), 4);
        Assert.Equal(1f, s.GetDistance(new Segment(new Vector3(1, 1, 0), new Vector3(3, 1, 0))), 4);
        // The nearest points are (10, 1, 0) and End (4, 0, 0), so the distance is the length of
        // (6, 1, 0).
        Assert.Equal(new Vector3(6, 1, 0).magnitude, s.GetDistance(new Segment(new Vector3(10, 1, 0), new Vector3(12, 1, 0))), 4);

        Assert.True(s.Contains(new Segment(X, new Vector3(3, 0, 0))));
        Assert.False(s.Contains(new Segment(X, new Vector3(5, 0, 0))));
        Assert.True(s.ContainsAsEndPoint(new Vector3(4, 0, 0.00001f)));
        Assert.False(s.ContainsAsEndPoint(new Vector3(2, 0, 0)));
        Assert.Equal(s.End, new Segment(new Vector3(4, 0, 0), Y).GetCommonEndPoint(s));
        // (1, 0, 0) lies on s but is not one of its ends.
        Assert.Null(s.GetCommonEndPoint(new Segment(X, Y)));
    }

    [Fact]
    public void SegmentOverlapAndIntersections()
    {
        var s = new Segment(Vector3.zero, new Vector3(2, 0, 0));
        Assert.True(s.Overlap(new Segment(X, new Vector3(3, 0, 0))));
        // Segments that meet only at (2, 0, 0), or cross only at (1, 0, 0), share no length, so
        // they do not overlap.
        Assert.False(s.Overlap(new Segment(new Vector3(2, 0, 0), new Vector3(3, 0, 0))));
        Assert.False(s.Overlap(new Segment(X, new Vector3(1, 1, 0))));

        Near(X, s.GetIntersection(new Segment(new Vector3(1, -1, 0), new Vector3(1, 1, 0))));
        Assert.Null(s.GetIntersection(new Segment(new Vector3(3, -1, 0), new Vector3(3, 1, 0))));
        Assert.Null(s.GetIntersection(new Segment(new Vector3(1, -1, 1), new Vector3(1, 1, 1))));
        Assert.Null(s.GetIntersection(new Segment(Y, new Vector3(2, 1, 0))));
        Near(X, s.GetIntersection(new Line(new Vector3(1, 5, 0), Y)));
        Assert.Null(s.GetIntersection(new Line(new Vector3(3, 5, 0), Y)));
        Near(X, s.GetIntersection(new Ray(new Vector3(1, -5, 0), Y)));
        Assert.Null(s.GetIntersection(new Ray(new Vector3(1, 5, 0), Y)));
    }

    [Fact]
    public void SegmentEqualityAndEdits()
    {
        var s = new Segment(Vector3.zero, new Vector3(2, 0, 0));
        var reversed = new Segment(new Vector3(2, 0, 0), Vector3.zero);
        // == tolerates the 1e-5 shift but depends on direction, while Equals with true also
        // accepts the reversed ends.
        Assert.True(s == new Segment(new Vector3(0, 0.00001f, 0), new Vector3(2, 0, 0)));
        Assert.True(s != reversed);
        Assert.True(s.Equals(reversed, true));
        Assert.False(s.Equals(reversed, false));

        reversed.ReverseInPlace();
        Assert.Equal(s, reversed);
        // Extends past End along the direction: 2 + 3 = 5.
        reversed.AddLength(3);
        Near(new Vector3(5, 0, 0), reversed.End);
        Assert.Equal(X, s.ToRay().direction);
        Assert.Equal(new Vector3(2, 0, 0), s.ToLine().Direction);
    }

    [Fact]
    public void SegmentSavesAndLoads()
    {
        var s = new Segment(new Vector3(0.1f, -2, 3), new Vector3(4, 5.5f, -6));
        var root = new XElement("Root");
        s.Save(root, "Edge");

        var loaded = new Segment(root.Element("Edge"));
        // Vector3's Equals is exact, so the saved floats must read back bit for bit.
        Assert.Equal(s.Start, loaded.Start);
        Assert.Equal(s.End, loaded.End);
    }
}
