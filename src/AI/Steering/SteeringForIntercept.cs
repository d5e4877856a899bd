/*
 * Chases a target, aiming at a point ahead of it when the target moves across the chase line,
 * instead of at its current position.
 */
using UnityEngine;
namespace AI.Steering
{
    public class SteeringForIntercept : Steering
    {
        public override Vector3 GetForce()
        {
            // The lead applies only at 20 to 160 degrees between the target's facing and the line
            // to it; at 10 units apart with speeds 3 and 2, t = 2, which puts the aim point 6
            // units ahead.
            Vector3 dir = target.position - transform.position;
            //敌人面向目标施加作用力之间的夹角
            float angle = Vector3.Angle(target.forward, dir);
            //排除掉正前方和正背后的情况
            if (angle > 20 && angle < 160)
            {
                //目标的速度
                float targetSpeed = target.GetComponent<Vehicle>().currentForce.magnitude;
                //预计时间
                float t = dir.magnitude / (targetSpeed + vehicle.currentForce.magnitude);
                //时间相同
                float coveredDistance = targetSpeed * t;
                //预测拦截点
                Vector3 predictionPos = target.position + coveredDistance * target.forward;
                //朝向拦截点
                expectForce = (predictionPos - transform.position).normalized * speed;
            }
            else
            {
                //追击全速行驶
                expectForce = dir.normalized * speed;
            }
            return (expectForce - vehicle.currentForce) * weight;
        }
    }

}
