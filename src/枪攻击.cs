/*
 * Gun variant of BaseAttack whose 开始攻击 spawns the current step's projectile without the base
 * version's run-speed slowdown or end timer.
 */
using UnityEngine;
/// <summary>
/// 枪的攻击
/// </summary>
public class 枪攻击 : BaseAttack
{
    public override void 开始攻击(float time)
    {
        // With damage fixed at 0, InitTemJust always receives 10.
        int damage = 0;
        GameObject tem = Instantiate(ResourceManager.Load<GameObject>(攻击预制体名称[攻击段数[0] - 1]));
        // The spawn point is always 攻击位点[0], while InitTemJust gets the current step's point.
        tem.transform.position = 攻击位点[0].position;
        //子弹在角色右侧时翻转图像
        if (transform.position.x < tem.transform.position.x)
        {
            tem.GetComponent<SpriteRenderer>().flipX = true;
        }
        tem.GetComponent<Skill.TemJustSkillDeployer>().InitTemJust(玩家信息.transform, 攻击位点[攻击段数[0] - 1], this, damage > 0 ? damage : 10, 攻击权重[攻击段数[0] - 1]);
        tem.SetActive(true);
    }

    void Update()
    {
    }
}
