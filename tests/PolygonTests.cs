/*
 * Tests Polygon<T> with two surface types. They cover XML round trips, measurement (plane, area,
 * validity, containment, segments), editing (clone and flip, transform, vertex sorting), slicing
 * by a plane, and surface naming, equality and ordering. The helpers V and Square build a unit
 * square in the z = 0 plane whose normals all point along Up. SaveAndLoad rebuilds a polygon from
 * the saved XML text alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Common;
using UnityEngine;
using Xunit;

public class PolygonTests
{
    static readonly Vector3 Up = new Vector3(0, 0, 1);

    static Vertex V(float x, float y, float z = 0)
    {
        // UV and colour come from x and y, so two vertices built at the same coordinates compare
        // equal. A vertex created by slicing must therefore interpolate them: V(0.5f, 0) expects
        // UV (0.5, 0) and colour (0.5, 0, 0.5, 1).
        return new Vertex(new Vector3(x, y, z), Up, new Vector2(x, y), new Color(x, y, 0.5f, 1));
    }

    static Polygon<T> Square<T>(T surface) where T : struct, ISurface
    {
        // Counterclockwise when seen from +z, which is why the plane normal asserted below equals
        // Up.
        return new Polygon<T>(new[] { V(0, 0), V(1, 0), V(1, 1), V(0, 1) }, surface);
    }

    static Polygon<T> SaveAndLoad<T>(Polygon<T> polygon) where T : struct, ISurface
    {
        var saved = polygon.Save(new XElement("Root"));
        // Parsing the string output means the loaded polygon can depend only on what was written
        // to text.
        return new Polygon<T>(XElement.Parse(saved.ToString()));
    }

    [Fact]
    public void PolygonWithSurfaceSavesAndLoads()
    {
        var square = Square(Surface.Stone);
        var loaded = SaveAndLoad(square);

        Assert.Equal(Surface.Stone, loaded.Surface);
        Assert.Equal(square.Vertices, loaded.Vertices);
    }

    [Fact]
    public void PolygonWithColorSurfaceSavesAndLoads()
    {
        var square = Square(new ColorSurface("red"));
        var loaded = SaveAndLoad(square);

        Assert.Equal(new ColorSurface("red"), loaded.Surface);
        // The loaded surface must resolve to the very same Material instance, not an equal copy.
        Assert.Same(square.Surface.Material, loaded.Surface.Material);
        Assert.Equal(square.Vertices, loaded.Vertices);
    }

    [Fact]
    public void PolygonMeasures()
    {
        var square = Square(Surface.Stone);
        Assert.Equal(Up, square.Plane.normal);
        Assert.Equal(1f, square.GetArea(), 5);
        Assert.True(square.IsValid);
        Assert.True(square.Contains(new Vector3(0.5f, 0.5f, 0)));
        // (1, 0.5, 0) lies on the right edge, so points on the boundary count as inside.
        Assert.True(square.Contains(new Vector3(1, 0.5f, 0)));
        Assert.False(square.Contains(new Vector3(2, 0, 0)));
        // With the normal reversed to -Up, the same interior point is not reported, so the check
        // depends on winding relative to the normal.
        Assert.False(square.PolygonContainsPoint(square.Vertices.Select(v => v.Point).ToArray(), -Up, new Vector3(0.5f, 0.5f, 0)));
        Assert.Equal(new[] { new Segment(Vector3.zero, new Vector3(1, 0, 0)), new Segment(new Vector3(1, 0, 0), new Vector3(1, 1, 0)),
            new Segment(new Vector3(1, 1, 0), new Vector3(0, 1, 0)), new Segment(new Vector3(0, 1, 0), Vector3.zero) }, square.Segments);
    }

    [Fact]
    public void IsValidRejectsAVertexOffThePlaneAndAReflexCorner()
    {
        // The first case lifts one vertex to z = 0.5, off the plane. The second has V(1, 0.5)
        // pushed inward, which makes a reflex corner.
        Assert.False(new Polygon<Surface>(new[] { V(0, 0), V(1, 0), V(1, 1), V(0, 1, 0.5f) }, Surface.Stone).IsValid);
        Assert.False(new Polygon<Surface>(new[] { V(0, 0), V(2, 0), V(2, 2), V(1, 0.5f), V(0, 2) }, Surface.Stone).IsValid);
    }

    [Fact]
    public void PolygonEdits()
    {
        var square = Square(Surface.Stone);
        var clone = square.Clone();
        clone.Flip();
        // Flip reverses the order, so (0,1) comes first, and it negates each normal. The next two
        // asserts show that Clone left the original untouched.
        Assert.Equal(new Vector3(0, 1, 0), clone.Vertices[0].Point);
        Assert.Equal(-Up, clone.Vertices[0].Normal);
        Assert.Equal(Vector3.zero, square.Vertices[0].Point);
        Assert.Equal(Up, square.Vertices[0].Normal);

        // Vertex (1,1,0) rotated 90° about x becomes (1,0,1). Scaling by 2 gives (2,0,2), and
        // adding Up gives (2,0,3). The normal Up only rotates, to (0,-1,0).
        square.Transform(Up, Quaternion.AngleAxis(90, new Vector3(1, 0, 0)), new Vector3(2, 2, 2));
        GeometryTests.Near(new Vector3(2, 0, 3), square.Vertices[2].Point);
        GeometryTests.Near(new Vector3(0, -1, 0), square.Vertices[2].Normal);

        var shuffled = new Polygon<Surface>(new[] { V(1, 1), V(0, 0), V(0, 1), V(1, 0) }, Surface.Stone);
        // The result runs counterclockwise about Up, starting from the original first vertex
        // (1,1).
        shuffled.SortVertices(Up);
        Assert.Equal(new[] { V(1, 1), V(0, 1), V(0, 0), V(1, 0) }, shuffled.Vertices);
    }

    [Fact]
    public void SliceCutsASquareInHalves()
    {
        Polygon<Surface> above, below;
        // A Unity plane holds the points where dot(n, p) + d = 0, so this one is x = 0.5 and
        // "above" means x > 0.5.
        Square(Surface.Stone).Slice(new Plane(new Vector3(1, 0, 0), -0.5f), out above, out below);

        // Both halves start at an intersection vertex.
        Assert.Equal(new[] { V(0.5f, 0), V(1, 0), V(1, 1), V(0.5f, 1) }, above.Vertices);
        Assert.Equal(new[] { V(0.5f, 0), V(0.5f, 1), V(0, 1), V(0, 0) }, below.Vertices);
        Assert.Equal(Surface.Stone, below.Surface);
    }

    [Fact]
    public void SliceKeepsAPolygonOnOneSideOrInThePlaneAndRejectsANonConvexOne()
    {
        var square = Square(Surface.Stone);
        Polygon<Surface> above, below;
        // Plane x = 2 leaves the whole square on the negative side, so the same instance is
        // returned as below. The next plane is x = 2 with its normal flipped, so the square is
        // above.
        square.Slice(new Plane(new Vector3(1, 0, 0), -2f), out above, out below);
        Assert.Null(above);
        Assert.Same(square, below);
        square.Slice(new Plane(new Vector3(-1, 0, 0), 2f), out above, out below);
        Assert.Same(square, above);
        Assert.Null(below);

        // A polygon lying in the plane is returned as below.
        square.Slice(new Plane(Up, 0f), out above, out below);
        Assert.Null(above);
        Assert.Same(square, below);

        var notConvex = new Polygon<Surface>(new[] { V(0, 0), V(1, 0), V(0, 1), V(0, 2), V(-1, 2) }, Surface.Stone);
        var error = Assert.Throws<InvalidOperationException>(() => notConvex.Slice(new Plane(new Vector3(1, 0, 0), 0f), out above, out below));
        Assert.Equal("Non-convex polygon", error.Message);
    }

    [Fact]
    public void SurfacesAreNamedMaterials()
    {
        var stone = new Surface("Stone");
        Assert.Equal(Surface.Stone, stone);
        Assert.True(stone == Surface.Stone && stone != Surface.Marble);
        Assert.Same(Surface.Stone.Material, stone.Material);
        Assert.Equal("Stone", stone.Name);
        Assert.Equal("WoodCaps", Surface.Caps.Name);
        Assert.Equal("[Surface: Stone]", stone.ToString());
        // Default sorts before Stone.
        Assert.True(Surface.Default.CompareTo(Surface.Stone) < 0 && Surface.Stone.CompareTo(Surface.Default) > 0);

        var red = new ColorSurface("red");
        Assert.Equal("red", red.Name);
        Assert.Equal("red", red.Material.name);
        Assert.Equal(red, red.Clone());
        Assert.NotEqual(red, new ColorSurface("blue"));
    }

    [Fact]
    public void ColorSurfaceDefaultIsAKey()
    {
        var names = new Dictionary<ColorSurface, string> { { ColorSurface.Default, "default" } };
        // A ColorSurface built from "Default" must hash and compare equal to ColorSurface.Default.
        Assert.Equal("default", names[new ColorSurface("Default")]);
        Assert.Equal("Default", ColorSurface.Default.Material.name);
    }
}
