/*
 * Shows a skill warning marker that detaches from its owner while active and returns under it when
 * hidden. One Init overload stores a skill system and id for StartSkill and sets animator level 1;
 * the other sets only the given level and position. OverWarn sets the level to 0 and reparents the
 * marker to the owner recorded in Awake.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelecterShow : MonoBehaviour, IResetable
{
    private CharacterSkillSystem skillSystem;
    private float smooth = 100f;
    
    private Animator anim;
    private int skillId;
    private Transform onwer;
    private EntityStatus onwerStatus;
  
    private void Awake()
    {
        onwer = transform.parent;
        onwerStatus = onwer.GetComponent<EntityStatus>();
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// 初始化选择器
    /// </summary>
    /// <param name="ss">攻击系统</param>
    /// <param name="id">需要使用的技能id</param>
    /// <param name="target">选择器的初始位置</param>
    public void Init(CharacterSkillSystem ss, int id, Transform target)
    {
        skillSystem = ss;
        skillId = id;
        transform.position = target.position;

        anim.SetInteger("SkillLv", 1);

        transform.parent = null;
        this.gameObject.SetActive(true);
    }
    public void Init(int SkillLv, Vector3 position)
    {
        transform.position = position;
        anim.SetInteger("SkillLv", SkillLv);

        transform.parent = null;
        this.gameObject.SetActive(true);
    }
    public void OverWarn()
    {
        anim.SetInteger("SkillLv", 0);
        transform.parent = onwer;
        this.gameObject.SetActive(false);
    }
    public void NoWay()
    {

    }
   
    private void Update()
    {
        // Because the marker may be detached from its owner, it destroys itself once the owner's
        // HP reaches 0 instead of outliving it.
        if(onwerStatus.HP <= 0)
        {
            Destroy(this.gameObject);
        }
    }
    private void StartSkill()
    {
        skillSystem.EnemyUseSkill(skillId);
    }

    public void OnReset()
    {
        skillSystem = null;
    }
}
