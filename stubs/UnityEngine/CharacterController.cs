// Stand-in for the Unity engine's CharacterController: Move shifts the transform by the given motion (no
// collisions).
namespace UnityEngine
{
    public class CharacterController : Component
    {
        public void Move(Vector3 motion)
        {
            transform.position += motion;
        }
    }
}
