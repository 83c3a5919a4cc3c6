// Stand-in for the Lean Touch asset and its touch device: TwistDegrees is the fingers' twist this
// frame, set by the host in place of a touch screen.
using UnityEngine;

namespace Lean
{
    public static class LeanTouch
    {
        public static float TwistDegrees { get; set; }

        /// <summary>Turns the transform about the camera's forward axis, or world forward without a camera.</summary>
        public static void RotateObject(Transform transform, float deltaRotation, Camera camera = null)
        {
            Vector3 axis = camera != null ? camera.transform.forward : Vector3.forward;
            transform.rotation = Quaternion.AngleAxis(deltaRotation, axis) * transform.rotation;
        }
    }
}
