/*
 * Base for steering behaviours: each subclass returns a weighted force from GetForce, usually the
 * desired velocity minus the vehicle's current one, using the Vehicle cached on Start.
 */
using UnityEngine;
namespace AI.Steering
{
    //转向
    public abstract class Steering : MonoBehaviour
    {
        //速度
        public float speed = 15;
        //权重
        public int weight = 1;
        //期望力
        [HideInInspector]
        public Vector3 expectForce;
        //对象
        [HideInInspector]
        public Vehicle vehicle;

        public Transform target;
        public abstract Vector3 GetForce();
       
        protected void Start()
        {
            //缓存Vehicle
            vehicle = GetComponent<Vehicle>();
        }

    }
}
