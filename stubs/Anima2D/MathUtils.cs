// Stand-in for the Anima2D package: MathUtils, the signed angle between two vectors about an axis.
using UnityEngine;

namespace Anima2D
{
    public static class MathUtils
    {
        /// <summary>The angle in degrees from a to b, negative when the cross product of a and b points against axis.</summary>
        public static float SignedAngle(Vector3 a, Vector3 b, Vector3 axis)
        {
            float angle = Vector3.Angle(a, b);
            return Vector3.Dot(axis, Vector3.Cross(a, b)) < 0 ? -angle : angle;
        }
    }
}
