using UnityEngine;

namespace Common {
    public static class CameraExtensions {
        /// <summary>
        /// Returns the projection plane for the near clip distance
        /// </summary>
        public static Plane GetNearPlane(this Camera camera) {
            var transform = camera.transform;
            var dir = transform.forward;
            // A camera at the origin facing +Z with near 0.3 gives the plane z = 0.3, normal +Z.
            var position = transform.position + dir * camera.nearClipPlane;
            // The normal points away from the camera, so points beyond this plane have a positive
            // distance.
            return new Plane(dir, position);
        }
        /// <summary>
        /// Returns the projection plane for the far clip distance
        /// </summary>
        public static Plane GetFarPlane(this Camera camera) {
            var transform = camera.transform;
            var dir = transform.forward;
            var position = transform.position + dir * camera.farClipPlane;
            return new Plane(dir, position);
        }
    }

    public static class ComponentExtensions {
        /// <summary>
        /// Generic version of Instantiate
        /// </summary>
        public static T Instantiate<T>(this T obj) where T : Object {
            // Object here is UnityEngine.Object; the clone comes back as T without a cast.
            return Object.Instantiate(obj);
        }
    }
}
