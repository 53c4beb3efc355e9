/*
 * Singleton player exposing its child camera and layer, with camera locking decided by registered
 * lock sources.
 */
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

public class Player : Singleton<Player>
{
    public Camera Camera { get; private set; }
    public int Layer { get { return gameObject.layer; } }

    void Start()
    {
        // Camera stays null until Start runs.
        Camera = GetComponentInChildren<Camera>();
    }

    public bool IsCameraLocked()
    {
        // Asks sources on every call, so their answers may change freely; none registered means
        // unlocked.
        return _lockSources.Any(s => s.RequireCameraLock());
    }

    public void RegisterCameraLockSource(ICameraLockSource source)
    {
        _lockSources.Add(source);
    }

    public void UnregisterCameraLockSource(ICameraLockSource source)
    {
        _lockSources.Remove(source);
    }

    private readonly List<ICameraLockSource> _lockSources = new List<ICameraLockSource>();
}
