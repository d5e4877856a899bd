/*
 * Steers straight at the target at the configured speed and returns the weighted gap between that
 * desired velocity and the current one; with no target, no force is applied.
 */
using UnityEngine;
namespace AI.Steering
{
    public class SteeringForSeek : Steering
    {
        public override Vector3 GetForce()
        {
            if (target == null)
            {
                return Vector3.zero;
            }
            //期望施加的外力(实际速度和目标速度之间的方向)
            expectForce = (target.position - transform.position).normalized * speed;//目标方向速度
            return (expectForce - vehicle.currentForce)*weight ;//实际速度和目标速度之间的偏差
        }
    }

}
