/*
 * Flees from a target, steering away from its predicted position when the target moves across the
 * flee line.
 */
using UnityEngine;
namespace AI.Steering
{
    public class SteeringForEscape : Steering
    {
        public override Vector3 GetForce()
        {
            // Prediction applies only at 20 to 160 degrees between the target's facing and this
            // object; at 12 units apart with speeds 4 and 2, t = 2, which puts the predicted point
            // 8 units ahead of the target.
            Vector3 dir = transform.position - target.position;
            //目标朝向与逃离方向之间的夹角
            float angle = Vector3.Angle(target.forward, dir);
            //排除掉正前方和正背后的情况
            if (angle > 20 && angle < 160)
            {
                //目标的速度
                float targetSpeed = target.GetComponent<Vehicle>().currentForce.magnitude;
                //预计时间
                float t = dir.magnitude / ( targetSpeed + vehicle.currentForce.magnitude);
                //时间相同
                float covereddistance = targetSpeed * t;
                //预测目标位置
                Vector3 predictionPos = target.position + covereddistance * target.forward;
                //远离预测位置
                expectForce = (transform.position - predictionPos).normalized * speed;
            }
            else
            {
                //全速逃离
                expectForce = dir.normalized * speed;
            }
            return (expectForce - vehicle.currentForce) * weight;
        }
    }

}
