/*
 * Attaches a Bullet component to the deployer's object, which then flies toward the mouse point.
 */
using UnityEngine;
namespace Skill
{
    /// <summary>
    /// 实现给予飞行能力的自身效果
    /// </summary>
    public class FlyISelfImpact : ISelfImpact
    {

        public void SelfImpact( SkillDeployer deployer, SkillData skillData, GameObject goSelf)
        {
            deployer.gameObject.AddComponent<Bullet>();
        }
    }
}
