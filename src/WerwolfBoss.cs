/*
 * Werewolf boss built on BossData. Start caches the foot point, player, animator and body, then
 * derives skill ranges. Update turns the boss toward the player. The overrides implement a melee
 * hit, a chase, a bite that causes bleeding or, when angry, spends HP to spawn a pooled Werwolf,
 * and an enrage that speeds up and reshapes attacks. The drop routine spawns one fixed item under
 * ItemCanvas.
 */
using Skill;
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

//狼人Boss
public class WerwolfBoss : BossData
{
    #region 继承的方法
    
    protected override void Start()
    {
        base.Start();

        footPoint = transform.Find("FootPoint"); //设置脚底为特定位点
        targetObject= GameObject.FindGameObjectWithTag("Player");
        thisAnim = GetComponent<Animator>();
        bossRigidBody = GetComponent<Rigidbody2D>();

        List<int> skillDistance = new List<int>();
        foreach(SkillData skill in skills)
        {
            // Ranges are truncated to int, so a range of 2.7 becomes 2.
            skillDistance.Add((int)skill.skillAttackDistance);
        }
        // Set before SkillDistanceInit because the second skill's range is copied from it.
        attackDistance = 0.8f;
        SkillDistanceInit(skillDistance);
    }

    void SkillDistanceInit(List<int> skillDistance)
    {
        if(skillDistance.Count > 0)
        {
            // Each range is assigned only if that many skills exist. Only the first and fourth
            // ranges come from skill data; the second uses attackDistance (0.8) and the third a
            // fixed 999.
            skillOneDistance = skillDistance[0];
        }
        if(skillDistance.Count > 1)
        {
            skillTwoDistance = attackDistance;
        }
        if(skillDistance.Count > 2)
        {
            skillThrDistance = 999;
        }
        if(skillDistance.Count > 3)
        {
            skillFourDistance = skillDistance[3];
        }

    }   

    private void Update()
    {
        //判断目标位置是否在移动
        if (targetObject != null)
        {
            Vector3 targetPos = targetObject.transform.position;

            //如果足低位置改变，则角色也改变位置
            if(Vector2.Distance(footPoint.position, targetPos) > 0 && IsCanAction)
            {
                LookAtPlayer();
            }
        }

    }

    #endregion

    #region 覆盖技能方法

    public override void Attack()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        //如果玩家存活且玩家脚底点接近施法点则进行施法，并对玩家施加伤害
        if (player != null && Vector2.Distance(player.transform.Find("FootPoint").position,
            footPoint.position) <= AttackDistance && player.transform.GetComponent<EntityStatus>().HP > 0)
        {
            player.transform.GetComponent<EntityStatus>().OnDamage(25, transform, "Physics", 1);
        }
    }

    public override void SkillOne()
    {
        isAttacking = false;//关闭正在攻击中的信道
        GameObject targetGameObject = GameObject.FindGameObjectWithTag("Player");//获取追踪目标
        // Uses the player's position at the moment of the call.
        ChaseAtPlayer(targetGameObject.transform.position , 0 , 1, 3 );
    }

    public override void SkillTwo()
    {
       
        base.SkillTwo();

        if (!isAngry)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if(player != null && Vector2.Distance(player.transform.position, transform.position) <= SkillTwoDistance &&
                player.transform.GetComponent<EntityStatus>().HP > 0)
            {
                player.transform.GetComponent<EntityStatus>().OnDamage(15, transform, "Physics", 1);
                // Bleed is added only if the 15 damage left the player alive.
                if(player.GetComponent<EntityStatus>().HP > 0)
                {
                    player.GetComponent<BuffManager>().AddBuff(new BleedBuff(BuffContinuousType.Common), player.transform, 0, 5);
                }
            }
        }
        else
        {
            // Angry cast: HP and MaxHP both drop by 30 to spawn a Werwolf from the pool, offset
            // randomly by up to 1 unit on each axis.
            HP -= 30;
            MaxHP -= 30;
            Vector3 offsetPos = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
            MonoSingleton<GameObjectPool>.instance.CreateObject("Werwolf", ResourceManager.Load<GameObject>("Werwolf"),
                transform.position + offsetPos, transform.rotation);
        }

        // These cooldowns start after either branch.
        AngrySkillCooling(5f);
        SkillColling(1f);
    }

    public override void SkillThr()
    {
        // Enrage sets skillTwoDistance to 999, the attack interval to 0.5 s, the attack range to
        // 0.5 and run speed to 1.3, all before base.SkillThr runs.
        skillTwoDistance = 999f;
        AttackCoolTime = 0.5f;
        attackDistance = 0.5f;
        runSpeed = 1.3f;
        isAttacking = false;
        base.SkillThr();
        AngrySkillCooling(1f);
        SkillColling(2);
    }

    #endregion

    #region 死亡方法
    public override void Dead()
    {
    }
    #endregion

    #region 掉落物品
    protected override void 掉落物品()
    {
        GameObject itemObject;//需要掉落的物品对象
        // Spawns a fresh instance instead of taking one from the pool, sized to 0.2 × 0.2.
        itemObject = Instantiate(ResourceManager.Load<GameObject>("Item"));
        itemObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0.2f, 0.2f);


        itemObject.GetComponent<RectTransform>().position = transform.position;

        itemObject.GetComponent<RectTransform>().position = transform.position;
        itemObject.GetComponent<RectTransform>().localPosition = transform.position;
        itemObject.transform.position = transform.position;




        // Positions are set before parenting; assigning transform.parent keeps the world position,
        // so the item stays where the boss is.
        itemObject.transform.parent = GameObject.Find("ItemCanvas").transform;//设置画布为物品的父类

        // The dropped item is always ID 1009 with count 1.
        itemObject.GetComponent<ItemUI>().SetItem(ItemManager.Instance.GetItemByID(1009), 1);

        Debug.Log(itemObject.GetComponent<ItemUI>().Item.Image);

        int i = 0;
        while (i <3)
        {
            // Rolls rarity three times from this tag and the saved "LV".
            GameProbabilityHelper.GetProbability(transform.tag,PlayerPrefs.GetInt("LV"));
            
            ++i;
        }

    }
    #endregion

    public void Attacking()
    {

    }
}
