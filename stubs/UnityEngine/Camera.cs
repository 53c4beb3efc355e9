// Stands in for the Unity engine's Camera: its clip distances, and nothing rendered.
namespace UnityEngine
{
    public class Camera : Component
    {
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
    }
}
