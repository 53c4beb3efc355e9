/*
 * xUnit checks of the player script, camera lock sources, the dependency registry, statistics
 * counters, camera clip planes and object copying. Each test builds its own GameObjects, but
 * Player.Instance points at whichever Player was added last.
 */
using System.Collections.Generic;
using System.Text;
using Common;
using UnityEngine;
using Xunit;

// Dependencies, DevStatistics, MaterialManager and Player.Instance are static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    class LockSource : ICameraLockSource
    {
        public bool Locked;
        public bool RequireCameraLock() { return Locked; }
    }

    [Fact]
    public void PlayerStartsWithItsChildCameraAndLayer()
    {
        var player = new GameObject("Player") { layer = 8 };
        var camera = new GameObject("Camera").AddComponent<Camera>();
        // The camera becomes a child before the Player is added, and the Player's Awake and Start
        // run inside AddComponent.
        camera.transform.parent = player.transform;
        var script = player.AddComponent<Player>();

        Assert.Same(script, Player.Instance);
        Assert.Same(camera, Player.Instance.Camera);
        Assert.Equal(8, Player.Instance.Layer);
    }

    [Fact]
    public void CameraLockAsksEachRegisteredSource()
    {
        var player = new GameObject("Player").AddComponent<Player>();
        var source = new LockSource { Locked = true };
        Assert.False(player.IsCameraLocked());

        player.RegisterCameraLockSource(source);
        Assert.True(player.IsCameraLocked());
        source.Locked = false;
        Assert.False(player.IsCameraLocked());
        // Set back to True first, so the False below can only come from unregistering.
        source.Locked = true;

        player.UnregisterCameraLockSource(source);
        Assert.False(player.IsCameraLocked());
    }

    [Fact]
    public void DependenciesRegisterGetAndUnregister()
    {
        var service = new StringBuilder();
        Dependencies.Register(service);
        Assert.Same(service, Dependencies.Get<StringBuilder>());
        // A second object of the same type is refused with ArgumentException.
        Assert.Throws<System.ArgumentException>(() => Dependencies.Register(new StringBuilder()));

        Dependencies.Unregister(service);
        // Unregistering removes the entry, so Get throws and a later test can register a
        // StringBuilder again.
        Assert.Throws<KeyNotFoundException>(() => Dependencies.Get<StringBuilder>());
    }

    [Fact]
    public void DevStatisticsCountsNamedEvents()
    {
        // Counters left by other tests or runs are cleared first, holding the dictionary's own
        // lock while doing it.
        lock (DevStatistics.counters)
            DevStatistics.counters.Clear();
        Assert.Empty(DevStatistics.GetCounters());

        DevStatistics.IncrementCounter("frames");
        DevStatistics.IncrementCounter("frames", 4);
        DevStatistics.IncrementCounter("loads");
        // frames is 1 + 4 = 5 and loads is 1, and the pairs are compared as an ordered sequence.
        Assert.Equal(new[] { new KeyValuePair<string, int>("frames", 5), new KeyValuePair<string, int>("loads", 1) },
            DevStatistics.GetCounters());
    }

    [Fact]
    public void HeapSizeComesFromTheMonoRuntime()
    {
        Assert.True(DevStatistics.GetHeapSize() > 0);
    }

    [Fact]
    public void CameraClipPlanesFaceAwayFromTheCamera()
    {
        var camera = new GameObject("Camera").AddComponent<Camera>();
        var near = camera.GetNearPlane();
        var far = camera.GetFarPlane();

        Assert.Equal(new Vector3(0, 0, 1), near.normal);
        // A plane through (0, 0, 0.3) with normal (0, 0, 1) has distance -Dot(normal, point) =
        // -0.3; the far plane gives -1000 the same way.
        Assert.Equal(-0.3f, near.distance, 5);
        Assert.Equal(new Vector3(0, 0, 1), far.normal);
        Assert.Equal(-1000f, far.distance, 3);
    }

    [Fact]
    public void InstantiateCopiesTheObject()
    {
        var material = new Material { name = "Stone" };
        var copy = material.Instantiate();

        Assert.NotSame(material, copy);
        Assert.Equal("Stone", copy.name);
    }
}
