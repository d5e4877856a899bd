/*
 * Separation steering: sums unit vectors pointing away from each radar neighbour closer than
 * nearDistance, skipping itself, and steers at full speed along that sum.
 */
using UnityEngine;
namespace AI.Steering
{
    public class SterringForDisperse : Steering
    {
        public Radar radar = new Radar();
        //危险距离判定
        public float nearDistance = 0;
        public override Vector3 GetForce()
        {
            GameObject[] neighbors = radar.SanNeighbors(transform.position);
            expectForce = Vector3.zero;
            for (int i = 0; i < neighbors.Length; i++)
            {
                Vector3 dir = transform.position - neighbors[i].transform.position;
                // Each close neighbour counts equally regardless of distance; neighbours offset by
                // (1,0,0) and (0,1,0) sum to the direction (-1,-1,0) before normalizing.
                if (dir.magnitude < nearDistance && gameObject != neighbors[i].gameObject)
                {
                    //计算总体的速度值
                    expectForce += dir.normalized;
                }
            }
            //远离速度达到静止状态
            if (expectForce == Vector3.zero)
            {
                return Vector3.zero;
            }
            expectForce = expectForce.normalized * speed;
            return (expectForce - vehicle.currentForce) * weight;
        }
    }

}
