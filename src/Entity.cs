/*
 * Base for game units: Awake caches the Animator and NavMeshAgent from the same object, InitEntity
 * places the unit and enters idle, and each OnEnter method records an EntityState and plays a
 * state by name. Only the Idle and Run entries pass a name; every other entry passes an empty
 * string, which PlayAnimation logs and skips.
 */
using UnityEngine;
using UnityEngine.AI;

// 当前是为了记录什么状态
public enum EntityState
{
    Invalid = 0,
    Idle,
    Run,
    Hit,
    Skill_J,
    Skill_S,
    Shanbi,
    Death,
}

/// <summary>
/// mState holds only the last OnEnter call; nothing here reads it back.
/// </summary>
public class Entity : MonoBehaviour
{
    public Animator animator;
    public Transform mRoot; // 自己的位置
    public EntityState mState;
    public NavMeshAgent mNav;
    public GameDefine.LookWith lookWith; // 朝什么方向

    public void Awake()
    {
        mRoot = transform;
        animator = mRoot.GetComponent<Animator>();
        mNav = mRoot.GetComponent<NavMeshAgent>();
    }

    /// <summary>实体对象的初始化方法</summary>
    public virtual void InitEntity(Vector2 pos)
    {
        // Needs Awake to have run first so mRoot and animator are set.
        mRoot.position = pos;
        OnEnterIdle();
    }
    /// <summary> 用一个动画名播放一段动画 </summary>
    /// <param name="animName"></param>
    public void PlayAnimation(string animName)
    {
        // Empty names are logged and ignored, so Hit, skill, dodge and death states change mState
        // without playing anything.
        if (animName == string.Empty)
        {
            Debug.Log("传入动作为空" + animName);
            return;
        }
        animator.Play(animName);//一个播放animatior动画的方法，animator自身具备播放的功能性
    }

    protected void OnEnterIdle()
    {
        mState = EntityState.Idle;
        PlayAnimation("Idle");
    }

    protected void OnEnterRun()
    {
        mState = EntityState.Run;
        PlayAnimation("Run");
    }
    protected void OnEnterHit()
    {
        mState = EntityState.Hit;
        PlayAnimation("");
    }
    protected void OnEnterSkillJ()
    {
        mState = EntityState.Skill_J;
        PlayAnimation("");
    }
    protected void OnEnterSkillS()
    {
        mState = EntityState.Skill_S;
        PlayAnimation("");
    }
    protected void OnEnterShanbi()
    {
        mState = EntityState.Shanbi;
        PlayAnimation("");
    }
    protected void OnEnterDeath()
    {
        mState = EntityState.Death;
        PlayAnimation("");
    }

    private void Update()
    {

    }
}
