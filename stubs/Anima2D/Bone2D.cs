// Stand-in for the Anima2D package: Bone2D, a bone that points along its transform's right axis.
using UnityEngine;

namespace Anima2D
{
    public class Bone2D : MonoBehaviour
    {
        public Color color = Color.white;
        public float length = 1f;

        /// <summary>World position of the bone's tip.</summary>
        public Vector3 endPosition => transform.position + transform.right * length;
    }
}
