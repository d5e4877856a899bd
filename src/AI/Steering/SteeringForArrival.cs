/*
 * Steers toward the target, slows inside slowdownDistance, and applies no force once within
 * arrivalDistance.
 */
using UnityEngine;
namespace AI.Steering
{
    public class SteeringForArrival : Steering
    {
        //减速时的距离指定
        public float slowdownDistance = 5;
        //目标点附近的到达效果，固定数值
        public float arrivalDistance = 2;
        public override Vector3 GetForce()
        {
            float distance = Vector3.Distance(target.position, transform.position) - arrivalDistance;
            float expectSpeed = speed;
            //1不需要到达
            if (distance <= 0)
            {
                return Vector3.zero;
            }
            //2在我们的制动距离范围之间，开始制动
            if (distance < slowdownDistance - arrivalDistance)
            {
                // Speed scales with the remaining gap: with slowdownDistance 5, arrivalDistance 2
                // and speed 15, a target 3.5 units away gives distance 1.5, so 1.5/3*15 = 7.5,
                // floored at 1.
                expectSpeed = (distance / (slowdownDistance - arrivalDistance)) * speed;
                expectSpeed = expectSpeed < 1 ? 1 : expectSpeed;
            }
            expectForce = (target.position - transform.position).normalized * expectSpeed;
            return (expectForce - vehicle.currentForce) * weight;
        }
    }

}
