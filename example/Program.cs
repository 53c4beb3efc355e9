/*
 * Plays the engine's part for a demo: builds a Player object with a child camera, lets the Player
 * script wake, then prints what the player reports. It then registers a pause menu as a camera
 * lock source and as a dependency, bumps named statistics counters, and builds a square polygon.
 * Finally it slices the square by a plane and prints both halves and the saved XML.
 */
using System;
using System.Xml.Linq;
using Common;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds a scene with a Player, then uses the library as a game script would.
/// </summary>
static class Program
{
    /// <summary>
    /// Answers the lock query from IsOpen at the moment it is asked, so flipping the flag changes
    /// the player's answer without registering again.
    /// </summary>
    class PauseMenu : ICameraLockSource
    {
        public bool IsOpen;
        public bool RequireCameraLock() { return IsOpen; }
    }

    static void Main()
    {
        var playerObject = new GameObject("Player") { layer = 8 };
        var cameraObject = new GameObject("Main Camera");
        cameraObject.transform.parent = playerObject.transform;
        cameraObject.AddComponent<Camera>();
        // AddComponent runs Awake and Start at once, so the parent link and layer are set up
        // before this call.
        playerObject.AddComponent<Player>();

        var player = Player.Instance;
        Console.WriteLine("Player camera: {0}, layer: {1}", player.Camera.gameObject.name, player.Layer);
        Console.WriteLine("Near plane: {0}", player.Camera.GetNearPlane().ToStringFull());
        Console.WriteLine("Far plane: {0}", player.Camera.GetFarPlane().ToStringFull());

        var menu = new PauseMenu { IsOpen = true };
        // Nothing is registered yet, so this reports False.
        Console.WriteLine("Camera locked: {0}", player.IsCameraLocked());
        player.RegisterCameraLockSource(menu);
        Console.WriteLine("Camera locked with the pause menu open: {0}", player.IsCameraLocked());

        Dependencies.Register(menu);
        Console.WriteLine("Pause menu found through Dependencies: {0}", Dependencies.Get<PauseMenu>() == menu);
        DevStatistics.IncrementCounter("frames");
        DevStatistics.IncrementCounter("frames");
        DevStatistics.IncrementCounter("polygons", 2);
        foreach (var counter in DevStatistics.GetCounters())
            Console.WriteLine("Counter {0}: {1}", counter.Key, counter.Value);
        Console.WriteLine("Heap size: {0} bytes", DevStatistics.GetHeapSize());

        var normal = new Vector3(0, 0, 1);
        var square = new Polygon<Surface>(new[]
        {
            new Vertex(new Vector3(0, 0, 0), normal, new Vector2(0, 0), new Color(1, 1, 1, 1)),
            new Vertex(new Vector3(1, 0, 0), normal, new Vector2(1, 0), new Color(1, 1, 1, 1)),
            new Vertex(new Vector3(1, 1, 0), normal, new Vector2(1, 1), new Color(1, 1, 1, 1)),
            new Vertex(new Vector3(0, 1, 0), normal, new Vector2(0, 1), new Color(1, 1, 1, 1)),
        }, Surface.Stone);
        Console.WriteLine("Square: area {0}, valid {1}", square.GetArea(), square.IsValid);

        Polygon<Surface> above, below;
        // This is the plane x = 0.5, with normal (1, 0, 0) and distance -0.5, so corners at x = 0
        // measure -0.5 and those at x = 1 measure +0.5.
        square.Slice(new Plane(new Vector3(1, 0, 0), new Vector3(0.5f, 0, 0)), out above, out below);
        Print("Above", above);
        Print("Below", below);

        Console.WriteLine(square.Save(new XElement("Level")));
    }

    static void Print(string label, Polygon<Surface> polygon)
    {
        Console.Write(label + ":");
        foreach (var vertex in polygon.Vertices)
            Console.Write(" " + vertex.Point);
        Console.WriteLine();
    }
}
