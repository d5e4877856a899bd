/*
 * Pushes directly away from the target at full speed while it is closer than maxDistance; at or
 * beyond that range, or with no target, it applies no force.
 */
using UnityEngine;
namespace AI.Steering
{
    //驱动操控类
    public class SteeringForFlee : Steering
    {
        //最大逃跑距离判定
        public float maxDistance=10;
        //获取转向力
        public override Vector3 GetForce()
        {
            if (target==null)
            {
                return Vector3.zero;
            }
            //目标对象
            Vector3 dir = transform.position - target.position;
            if (dir.magnitude < maxDistance)
            {
                    expectForce = dir.normalized * speed;
                    return ( expectForce - vehicle.currentForce) * weight;
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

}
