/*
 * Applies a vehicle's steering force each frame: finalForce accelerates currentForce, which is
 * capped at maxSpeed and then moves the transform, while the facing turns toward the current
 * velocity.
 */
using UnityEngine;
namespace AI.Steering
{
    public abstract class LocomotionController : Vehicle
    {
        public void Rotation()
        {
            //方向被整置为0，本对象没有旋转任何角度
            if (currentForce != Vector3.zero)
            {
                Quaternion rotation = Quaternion.LookRotation(currentForce);
                // rotationSpeed is a per-frame Lerp fraction, so 0.1 closes ten percent of the
                // remaining rotation each frame, regardless of frame time.
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, rotationSpeed);
            }
        }
        //模拟AI运动
        public void Movement()
        {
            //1施加一个外力，获得作用力
            //针对目标施加外力，逐渐达到目标速度，并且能够平滑加速
            currentForce += finalForce * Time.deltaTime;
            //2限制速度
            currentForce = Vector3.ClampMagnitude(currentForce, maxSpeed);
            //3更新Vehicle的位置
            transform.position = transform.position + currentForce * Time.deltaTime;
        }
        //播放动画
        public void PlayAnimation()
        {

        }
        //模拟AI运动
        void Update()
        {
            Rotation();
            Movement();
            PlayAnimation();
        }
    }

}
