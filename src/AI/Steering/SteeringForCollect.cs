/*
 * Cohesion steering: pulls the object toward the average position of its radar neighbours, unless
 * it is already within nearDistance of that average.
 */
using UnityEngine;
namespace AI.Steering
{
    public class SteeringForCollect : Steering
    {
        public Radar radar = new Radar();
        //最近移动间的距离
        public float nearDistance = 0;
        public override Vector3 GetForce()
        {
            //找到所有的哦相关对象
            GameObject[] neighbors = radar.SanNeighbors(transform.position);
            Vector3 center = Vector3.zero;
            //循环计算总和
            for (int i = 0; i < neighbors.Length; i++)
            {
                center += neighbors[i].transform.position;
            }
            //求平均位置
            center = center / neighbors.Length;
            // The average includes this object when it carries the neighbour tag; neighbours at
            // (0,0,0) and (4,0,0) average to (2,0,0).
            if (Vector3.Distance(center, transform.position) > nearDistance)
            {
                expectForce = (center - transform.position).normalized * speed;
                return (expectForce - vehicle.currentForce) * weight;
            }
            else
            {
                return Vector3.zero;
            }
        }
    }

}
