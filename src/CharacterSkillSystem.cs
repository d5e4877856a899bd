/*
 * Turns a skill id into prepared skill data and a pair of positions, starts the skill's animation,
 * and summons the skill later when an animation event fires. AttackUseSkill aims at the mouse in
 * world space; EnemyUseSkill aims at the object tagged Player and may show a SkillSelector marker.
 * Both leave skillData, thisPosition and targetPosition in fields that DeploySkill reads through
 * the attackHandler event, so a summon uses whatever the latest call stored. SkillSummonType picks
 * between the BeganSummon overload with positions and the one without.
 */
using UnityEngine;
using Skill;

[RequireComponent(typeof(CharacterSkillManager))]
[RequireComponent(typeof(SkillSummonManager))]
[RequireComponent(typeof(AnimationgEventBehaviour))]
public class CharacterSkillSystem : MonoBehaviour
{
    // 角色技能管理器
    private CharacterSkillManager skillManager;
    
    // 技能召唤器
    private SkillSummonManager summonManager;
    
    // 角色动画
    private Animator anim;
    
    // 当前要使用的技能
    private SkillData skillData;
    
    // 技能选择器的初次选择位置
    private Vector3 selectorPosition;

    private Vector3 thisPosition;

    private Vector3 targetPosition;

	private Transform PlayerTransform;
    
    // 技能的召唤类型
    // 远程召唤类型 0
    // 近战召唤类型 1
    private int SkillSummonType;

    void Start()
    {
         skillManager = GetComponent<CharacterSkillManager>();

         anim = GetComponentInChildren<Animator>();

         summonManager = GetComponent<SkillSummonManager>();

         // DeploySkill runs whenever AnimationgEventBehaviour raises attackHandler.
         GetComponent<AnimationgEventBehaviour>().attackHandler += DeploySkill;

		GameObject temPlayer = GameObject.FindGameObjectWithTag("Player");
		if (temPlayer != null)
		{
			// PlayerTransform stays null when nothing is tagged Player; EnemyUseSkill reads it for
			// Remote and Scope skills.
			PlayerTransform = temPlayer.transform;
		}
    }

    /// <summary>
    /// 召唤技能攻击
    /// 由动画关键帧结点触发调用，也可手动调用
    /// </summary>
    private void DeploySkill()
    {
        // Type 0 passes the stored start and target points, type 1 uses the overload without
        // positions, and any other value summons nothing.
        if (SkillSummonType == 0)
        {
            summonManager.BeganSummon(skillData, thisPosition, targetPosition);
        }
        else
            if (SkillSummonType == 1)
            {
                summonManager.BeganSummon(skillData);
            }
    }
    /// <summary>
    /// 攻击者方使用技能
    /// </summary>
    /// <param name="skillId">技能Id</param>
    public void AttackUseSkill(int skillId)
    {
        // 获取技能数据
        skillData = skillManager.PrepareSkill(skillId);

        if (skillData == null)
        {
            return;
        }

        // Self-centred types start at the caster, Remote and Scope start at the mouse, and any
        // other type keeps thisPosition from an earlier call.
        if (skillData.attackType == SkillAttackType.Attack||
            skillData.attackType == SkillAttackType.Bullet || skillData.attackType == SkillAttackType.Melee ||
			skillData.attackType == SkillAttackType.Corps||
            skillData.attackType == SkillAttackType.Ntimes||
            skillData.attackType == SkillAttackType.RBullet ||
			skillData.attackType == SkillAttackType.Buff)
        {
            thisPosition = transform.position;
        }
		else if (skillData.attackType == SkillAttackType.Remote || 
			     skillData.attackType == SkillAttackType.Scope)
		{
            thisPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // z is forced to 0 so the point lies on the gameplay plane rather than at the camera's
            // depth.
            thisPosition.z = 0;
        }
	
        targetPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        targetPosition.z = 0;

        skillData.targetPosition = targetPosition;

        // 播放技能准备动画
        anim.SetBool(skillData.skillAnimationName,true);
    }

    /// <summary>
    /// 敌方使用技能
    /// </summary>
    /// <param name="skillId">技能id</param>
    public void EnemyUseSkill(int skillId)
    {
        // 获取技能数据
        skillData = skillManager.PrepareSkill(skillId);

        if (skillData == null)
        {
            return;
        }

        // Remote and Scope use summon type 0 with both positions taken from the player; every
        // other type uses type 1 and leaves the position fields untouched.
        if (skillData.attackType == SkillAttackType.Remote ||
            skillData.attackType == SkillAttackType.Scope)
        {
            SkillSummonType = 0;
            if (skillData.attackType == SkillAttackType.Attack ||
				skillData.attackType == SkillAttackType.Corps ||
				skillData.attackType == SkillAttackType.Ntimes ||
                skillData.attackType == SkillAttackType.Buff)
            {
                thisPosition = transform.position;
            }
            else
            if (skillData.attackType == SkillAttackType.Remote ||
                skillData.attackType == SkillAttackType.Scope)
            {
                thisPosition = PlayerTransform.position;
                thisPosition.z = 0;
            }

            targetPosition = PlayerTransform.position;
            targetPosition.z = 0;

            skillData.targetPosition = targetPosition;

            // The marker shows only if this object has a child named SkillSelector, and its
            // animator level comes from skillLevel.
            if(transform.Find("SkillSelector") != null)
            {
                SelecterShow marker = transform.Find("SkillSelector").gameObject.GetComponent<SelecterShow>();
                marker.Init(skillData.skillLevel, targetPosition);
            }
        }
        else
        {
            SkillSummonType = 1;
        }

        anim.SetBool(skillData.skillAnimationName, true);
    }

    // 怪物需要选择攻击目标
    private Transform SelectTarget()
    {
        // Only the first object the sector selector returns is used; null when it returns none.
        GameObject[] gos = new SectorAttackSelector().SelectTarget(skillData, transform);

        if (gos.Length > 0)
        { 
            return gos[0].transform;
        }

        return null;
    }

    // 随机使用技能
    public void UseRandomSkill()
    {
        SkillData[] skills = skillManager.skills;

        // With int bounds the upper bound is excluded, so r is a valid index; an empty skills
        // array gives r = 0 and the access throws.
        int r = UnityEngine.Random.Range(0, skills.Length);

        AttackUseSkill(skills[r].skillID);
    }
}
