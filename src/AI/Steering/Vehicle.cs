using UnityEngine;
namespace AI.Steering
{
    /// <summary>
    /// 运动体: the moving body. Each FixedUpdate it adds up the forces of its enabled Steering
    /// components into finalForce; a LocomotionController moves by it in Update.
    /// </summary>
    public abstract class Vehicle : MonoBehaviour
    {
        //最大速度
        public float maxSpeed = 10;

        /// <summary>
        /// Fraction (0..1) of the remaining angle turned each frame toward the velocity.
        /// </summary>
        public float rotationSpeed = 0.1f;

        //当前速度
        [HideInInspector]
        public Vector3 currentForce;

        //合力
        [HideInInspector]
        public Vector3 finalForce;

        private Steering[] steerings;

        /// <summary>
        /// Caches the Steering components on this object once, so ones added later are not used.
        /// </summary>
        protected void Start()
        {
            steerings = GetComponents<Steering>();
        }

        /// <summary>
        /// FixedUpdate rather than Update, because LocomotionController's Update would hide an Update
        /// here. Each GetForce already applies its weight.
        /// </summary>
        protected void FixedUpdate()
        {
            finalForce = Vector3.zero;
            for (int i = 0; i < steerings.Length; i++)
            {
                if (steerings[i].enabled)
                {
                    finalForce += steerings[i].GetForce();
                }
            }
        }
    }

}
