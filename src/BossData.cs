/*
 * Shared boss base class. It holds the skill ranges, the cooldown timers and the state flags that
 * the FSM triggers and states read, and it moves the boss along an A* path toward the player.
 * Start finds the player by tag and asks for a new path every 0.5 s. ChaseAtPlayer turns either a
 * given point or the next path waypoint into a Rigidbody2D velocity. Three coroutine countdowns
 * (attack, skill, rage skill) gate IsCanAttack, IsCanSkill and skill two. Subclasses must assign
 * footPoint, thisAnim, bossRigidBody and the skill distances, because this class reads them but
 * never sets them.
 */
using Pathfinding;
using Skill;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// BOSS通用数据类
/// </summary>
public abstract class BossData : EntityStatus
{

    /// <summary>
    /// 当前BOSS的技能
    /// </summary>
    public Skill.SkillData[] skills;
    /// <summary>
    /// 此敌人的Controller
    /// </summary>
    protected BossFSMBase fsm;
    /// <summary>
    /// 定义追踪目标物体
    /// </summary>
    protected GameObject targetObject;
    /// <summary>
    /// 四个技能
    /// </summary>
    protected GameObject skillObject;
    /// <summary>
    /// Boss动画播放器
    /// </summary>
    public Animator thisAnim;
    /// <summary>
    /// BOSS的刚体
    /// </summary>
    protected Rigidbody2D bossRigidBody;
    /// <summary>
    /// BOSS的脚底
    /// </summary>
    protected Transform footPoint;
    /// <summary>
    /// 技能1距离 默认为0
    /// </summary>
    protected float skillOneDistance;
    /// <summary>
    /// 技能2距离 默认为0
    /// </summary>
    protected float skillTwoDistance;
    /// <summary>
    /// 技能3距离 默认为0
    /// </summary>
    protected float skillThrDistance;
    /// <summary>
    /// 技能4距离 默认为0
    /// </summary>
    protected float skillFourDistance;
    /// <summary>
    /// 暴怒前的红血线
    /// </summary>
    public float AngryHp = 100;
    /// <summary>
    /// 是否在攻击中
    /// </summary>
    public bool isAttacking = false;
    /// <summary>
    /// 攻击动作发出之前的冷却时间
    /// </summary>
    protected float AttackCoolTime = 1;
    /// <summary>
    /// 是否进入暴怒状态
    /// </summary>
    public bool isAngry = false;
    /// <summary>
    /// 技能冷却时间
    /// </summary>
    private float SCooling;
    /// <summary>
    /// 冷却时间
    /// </summary>
    private float cooling;
    /// <summary>
    /// 技能2冷却时间
    /// </summary>
    public float AngryCool;
    /// <summary>
    /// 正在进行的冷却协程，再次调用时先停止
    /// </summary>
    private Coroutine angryCoolingCoroutine;
    /// <summary>
    /// Handle of the running BeSCooling countdown, kept so SkillColling can stop it before starting
    /// a new one.
    /// </summary>
    private Coroutine sCoolingCoroutine;

    /// <summary>
    /// Player transform, set in Start and overwritten by PursuitState on each action tick with the
    /// FSM's target.
    /// </summary>
    public Transform target;
    /// <summary>
    /// The player's FootPoint child, found once in Start and used as the path end and for draw
    /// order.
    /// </summary>
    Transform PlayerFootPoint;

    SpriteRenderer spriteRenderer;
    /// <summary>
    /// 下一个目标点的距离
    /// </summary>
    public float nextWaypointDistance = 0.3f;
    /// <summary>
    /// Latest path from the Seeker. It stays null until the first successful search, and
    /// ChaseAtPlayer returns early in path mode while it is null.
    /// </summary>
    Path path;
    /// <summary>
    /// Index into path.vectorPath of the waypoint being walked to; it is reset to 0 when a new path
    /// arrives.
    /// </summary>
    int currentWaypoint = 0;
    bool reachedEndOfPath;
    Seeker seeker;
    public Sprite HandShow = null;

    /// <summary>
    /// Set by StopAttack and cleared by PursuitState on each action tick.
    /// </summary>
    public bool isEndAttack = true;
    /// <summary>
    /// Marks an attack that came from a skill, so StopAttack skips the normal attack cooldown.
    /// </summary>
    public bool isAttackWithSkill;
    public bool IsInvincible = false;//是否开启无敌

    public BossStateID bossState;

    public abstract override void Dead();


    /// <summary>
    /// 寻找和为目标值的索引
    /// </summary>
    public int[] TwoSum(int[] nums, int target)
    {
        // Single pass with a value-to-index map: each element looks up the partner value seen
        // earlier. For {2,7,11} with target 9, index 0 stores 2 and index 1 finds 2, so it returns
        // {0,1}. With no pair it returns {0,0}, and a repeated value keeps its latest index.
        Dictionary<int, int> dic = new Dictionary<int, int>();
        for (int i = 0; i < nums.Length; i++)
        {
            int num = target - nums[i];
            if (dic.ContainsKey(num))//判断当前字典集合里有没有键值对含有num
            {
                return new int[] { dic[num], i };
            }
            else
            {
                dic[nums[i]] = i;
            }
        }
        return new int[2];
    }



    /// <summary>
    /// 默认距离访问，指boss的AI攻击，一般为近战攻击
    /// </summary>
    public float AttackDistance
    {
        get { return attackDistance; }
    }
    /// <summary>
    /// 新技能1距离
    /// </summary>
    public float SkillOneDistance
    {
        get { return skillOneDistance; }
    }

    public float SkillTwoDistance
    {
        get { return skillTwoDistance; }
    }

    public float SkillThrDistance
    {
        get { return skillThrDistance; }
    }

    public float SkillFourDistance
    {
        get { return skillFourDistance; }
    }

    //冷却时间方法

    /// <summary>
    /// 触发二技能
    /// </summary>
    public void AngrySkillCooling(float coolTime)
    {
        // Stores the new time first and then restarts the countdown, so a call during cooling
        // resets it instead of running two countdowns.
        AngryCool = coolTime;
        if (angryCoolingCoroutine != null)
        {
            StopCoroutine(angryCoolingCoroutine);
        }
        angryCoolingCoroutine = StartCoroutine(BeAngryCooling());
    }

    /// <summary>
    /// 触发BOSS普通攻击的方法
    /// </summary>
    /// <param name="coolTime">冷却时间</param>
    public void AttackColling(float coolTime)
    {
        // Attack cooldown. Both IsCanAttack and IsCanSkill stay false until cooling reaches 0.
        cooling = coolTime;
        StartCoroutine(BeCooling());
    }

    /// <summary>
    /// 触发BOSS技能方法
    /// </summary>
    /// <param name="coolTime">冷却时间</param>
    public void SkillColling(float coolTime)
    {
        // Like AngrySkillCooling, a call during cooling restarts the countdown from the new time.
        SCooling = coolTime;
        if (sCoolingCoroutine != null)
        {
            StopCoroutine(sCoolingCoroutine);
        }
        sCoolingCoroutine = StartCoroutine(BeSCooling());
    }

    /// <summary>
    /// 暴怒技能的冷却时间
    /// </summary>
    private IEnumerator BeAngryCooling()
    {
        // Counts down in whole seconds. A time of 2.5 becomes 1.5, then 0.5, then -0.5 after three
        // one-second waits, and the last line snaps it to 0. A time of 0 or less ends at once.
        while (AngryCool > 0)
        {
            yield return new WaitForSeconds(1);
            --AngryCool;
        }
        AngryCool = 0;
    }

    /// <summary>
    /// 普通攻击的冷却时间
    /// </summary>
    private IEnumerator BeCooling()
    {
        // The same whole-second countdown as BeAngryCooling, applied to the attack cooldown.
        while (cooling > 0)
        {
            yield return new WaitForSeconds(1);
            --cooling;
        }
        cooling = 0;
    }

    /// <summary>
    /// 技能的冷却时间
    /// </summary>
    private IEnumerator BeSCooling()
    {
        // The same whole-second countdown, applied to the skill cooldown read by IsCanSkill.
        while (SCooling > 0)
        {
            yield return new WaitForSeconds(1);
            --SCooling;
        }
        SCooling = 0;
    }

    /// <summary>
    /// 是否能放技能
    /// </summary>
    public bool IsCanSkill
    {
        // Skills need both cooldowns spent, so a normal attack also delays skills. Lightning,
        // freeze or vertigo also block skills.
        get { return !IsLightning && !IsFrozen && !IsVertigo && cooling <= 0 && SCooling <= 0; }
    }
    /// <summary>
    /// 是否能攻击
    /// </summary>
    public bool IsCanAttack
    {
        get
        {
            // Ignores SCooling, so the boss can still use its normal attack while skills cool
            // down.
            return !IsLightning && !IsFrozen && !IsVertigo && cooling <= 0;

        }
    }

    /// <summary>
    ///  能否行动
    /// </summary>
    public bool IsCanAction
    {
        get
        {
            // Lightning blocks attacks and skills but not movement.
            return !IsFrozen && !IsVertigo;
        }
    }

    /// <summary>
    /// 获得BOSS脚下的坐标
    /// </summary>
    public Transform GetFootPoint()
    {
        return footPoint;
    }

    /// <summary>
    /// Returns the smallest positive range among the attack and the four skills, starting from
    /// attackDistance. Unused skill slots left at 0 are skipped: attack 1 with skills 0, 4, 0, 0
    /// gives 1, and attack 3 with skill one at 2 gives 2. If attackDistance is 0 or less, nothing
    /// can replace it and that value is returned.
    /// </summary>
    public float GetMiniDistance()
    {
        List<float> distances = new List<float>();
        distances.Add(attackDistance);
        distances.Add(skillOneDistance);
        distances.Add(skillTwoDistance);
        distances.Add(skillThrDistance);
        distances.Add(skillFourDistance);

        float mini = distances[0];
        foreach (var d in distances)
        {

            if (d < mini && d > 0)
            {
                mini = d;
            }
        }
        return mini;
    }

    /// <summary>
    /// 得到最长距离
    /// </summary>
    public float GetMaxDistance()
    {
        // Largest of the five ranges. Zeros from unused slots never win unless every range is 0 or
        // less.
        List<float> distances = new List<float>();
        distances.Add(attackDistance);
        distances.Add(skillOneDistance);
        distances.Add(skillTwoDistance);
        distances.Add(skillThrDistance);
        distances.Add(skillFourDistance);

        float max = distances[0];
        foreach (var d in distances)
        {

            if (d > max)
            {
                max = d;
            }
        }
        return max;
    }

    /// <summary>
    /// 跟随位置
    /// </summary>
    /// <param name="position">移动朝向的位置</param>
    /// <param name="distance">两个物体之前的距离</param>
    /// <param name="isMove">1表示移动 0表示不移动</param>
    /// <param name="moveSpeed">移动速度</param>
    public void ChaseAtPlayer(Vector3 position, float distance = 0.5f, float isMove = 0f, float moveSpeed = 0)
    {
        // While attacking, movement is forced to zero, but the facing below is still updated.
        if (isAttacking)
        {
            isMove = 0;
        }
        float moveSpeedTemp;
        // A moveSpeed of 0 means the inherited runSpeed is used.
        if (moveSpeed != 0)
        {
            moveSpeedTemp = moveSpeed;
        }
        else
        {
            moveSpeedTemp = runSpeed;
        }

        // A position of exactly Vector3.zero selects path following, and the target becomes the
        // current waypoint of the A* path.
        if (position == Vector3.zero)
        {
            if (path == null)
                return;
            // Past the last waypoint the boss stops. A fresh path from OnPathComplete resets the
            // index.
            if (currentWaypoint >= path.vectorPath.Count)
            {
                reachedEndOfPath = true;
                isMove = 0;
            }
            else
            {
                reachedEndOfPath = false;
            }

            if (isMove != 0)
            {
                position = path.vectorPath[currentWaypoint];
                // A waypoint within nextWaypointDistance (0.3) of the feet counts as reached, and
                // the next call aims at the following one.
                if (Vector2.Distance(footPoint.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
                    currentWaypoint++;
            }
        }

        float x2 = position.x;
        float y2 = position.y;
        float x1 = footPoint.position.x;
        float y1 = footPoint.position.y;

        // Each axis is set on its own to +isMove, -isMove or 0, with a 0.1 dead band around the
        // feet. A target at (2, 0.05) from feet at (0, 0) with isMove 1 gives x = 1 and y = 0. A
        // diagonal target sets both to 1, so diagonal speed is about 1.41 times moveSpeedTemp.
        float x;
        if (x2 > x1 + 0.1f)
        {
            x = isMove;
        }
        else if (x2 < x1 - 0.1f)
        {
            x = -isMove;
        }
        else
        {
            x = 0;
        }

        float y;
        if (y2 > y1 + 0.1f)
        {
            y = isMove;
        }
        else if (y2 < y1 - 0.1f)
        {
            y = -isMove;
        }
        else
        {
            y = 0;
        }
        LookAtPlayer();

        bossRigidBody.velocity = new Vector2(x * moveSpeedTemp, y * moveSpeedTemp);
    }


    //朝向改变
    protected void LookAtPlayer()
    {
        // The sprite is flipped when the player is level with or to the right of the boss; this
        // compares transform positions, not foot points.
        if (targetObject.transform.position.x >= transform.position.x)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }
        else
        {
            GetComponent<SpriteRenderer>().flipX = false;
        }
    }

    /// <summary>
    /// Boss死了后执行的动作
    /// </summary>
    public virtual void BeDead()
    {
        掉落物品();
        // LoadScene takes effect at the end of the frame, so the level value and the deactivation
        // below still run in this call.
        SceneManager.LoadScene("Anim2d");
        PlayerPrefs.SetInt("LV", 8);
        gameObject.SetActive(false);
    }

    //------------------------------攻击
    /// <summary>
    /// 结束攻击状态
    /// </summary>
    public virtual void StopAttack(string animName)
    {
        // Ends an attack or skill by resetting the given animator flag and isAttacking. Only a
        // plain attack starts the AttackCoolTime (1 s) cooldown; a skill attack only clears
        // isAttackWithSkill.
        thisAnim.SetBool(animName, false);
        isAttacking = false;
        if (isAttackWithSkill)
        {
            isAttackWithSkill = false;
        }
        else
        {
            AttackColling(AttackCoolTime);
        }
        isEndAttack = true;
    }

    /// <summary>
    /// 攻击事件
    /// </summary>
    public virtual void Attack()
    {

    }
    /// <summary>
    /// 二技能
    /// </summary>
    public virtual void SkillOne()
    {
        // Marks the running attack as a skill so StopAttack skips the attack cooldown.
        isAttackWithSkill = true;
    }

    public virtual void SkillTwo()
    {
        isAttackWithSkill = true;
    }

    /// <summary>
    /// 暴怒技能
    /// </summary>
    public virtual void SkillThr()
    {
        // Ends the invincibility that SkillThrState turns on. It does not set isAttackWithSkill,
        // so a later StopAttack starts the attack cooldown.
        IsInvincible = false;
    }

    public virtual void SkillFour()
    {
        isAttackWithSkill = true;
    }

    /// <summary>
    ///  使用技能的方法
    /// </summary>
    /// <param name="id">技能ID</param>
    protected virtual NowSkill UsingSkill(int id)
    {
        // Instantiates a new copy of the prefab named by skillPrefabName and pairs it with the
        // skill data. Calls with one argument pick this overload.
        SkillData skill = ArrayHelper.Find(skills, s => s.skillID == id);
        GameObject skillPrefab = Object.Instantiate(ResourceManager.Load<GameObject>(skill.skillPrefabName));
        return new NowSkill().setNowSkill(skill, skillPrefab);
    }
    protected virtual NowSkill UsingSkill(int id, int isNext = 0)
    {
        // The two-argument overload returns the loaded prefab asset itself, without instantiating
        // it.
        SkillData skill = ArrayHelper.Find(skills, s => s.skillID == id);
        GameObject skillPrefab = ResourceManager.Load<GameObject>(skill.skillPrefabName);
        return new NowSkill().setNowSkill(skill, skillPrefab);
    }

    /// <summary>
    /// 当前技能
    /// </summary>
    protected class NowSkill
    {
        /// <summary>
        /// 技能数据
        /// </summary>
        private SkillData skill;
        /// <summary>
        /// 技能对应的预制体
        /// </summary>
        private GameObject skillPrefab;

        public SkillData getSkill()
        {
            return skill;
        }

        public GameObject getSkillPrefab()
        {
            return skillPrefab;
        }

        /// <summary>
        /// Fills both fields and returns the same object, so creation and setup fit in one
        /// expression.
        /// </summary>
        public NowSkill setNowSkill(SkillData skill, GameObject skillPrefab)
        {
            this.skill = skill;
            this.skillPrefab = skillPrefab;
            return this;
        }
    }


    #region 重写
    /// <summary>
    /// 伤害处理
    /// </summary>
    /// <param name="damageVal">受到的伤害</param>
    /// <param name="damageType">受到伤害的类型</param>
    /// 返回一个表， 元素1：最终受到的伤害数值   元素2：是否暴击
    /// <param name="aggressor">伤害来源（目前只定义到物体的Transform，若以后进度丰富或可追溯到挂载脚本的GameObject）</param>
    public override (int, bool) OnDamage(int damageVal, Transform aggressor = null, string Attributes = "Physics", int dynamics = 1)
    {
        // Invincibility returns zero damage and no crit without calling the base handler.
        if (IsInvincible)
        {
            return (0, false);
        }
        else
        {
            return base.OnDamage(damageVal, aggressor, Attributes, dynamics);
        }
    }

    protected override void Start()
    {
        base.Start();
        // The player is found by tag and must carry a child named FootPoint for paths and draw
        // order.
        targetObject = GameObject.FindGameObjectWithTag("Player");
        target = targetObject.transform;
        PlayerFootPoint = target.Find("FootPoint");

        spriteRenderer = GetComponent<SpriteRenderer>();
        seeker = GetComponent<Seeker>();
        // Repathing starts at once and repeats every 0.5 s.
        InvokeRepeating("UpdataPath", 0, .5f);

    }

    /// <summary>
    /// Draw order follows depth. Player feet higher than the boss's give sorting order 9, drawing
    /// the boss in front; lower feet give 0. Within 0.01 the previous order is kept.
    /// </summary>
    void Update()
    {
        if (targetObject != null)
        {
            if (PlayerFootPoint.position.y > footPoint.position.y + 0.01)
            {
                spriteRenderer.sortingOrder = 9;
            }
            else if (PlayerFootPoint.position.y < footPoint.position.y - 0.01)
            {
                spriteRenderer.sortingOrder = 0;
            }
        }
    }

    void UpdataPath()
    {
        if (target != null)
        {
            // A new search starts only when the previous one has finished, so searches never
            // overlap.
            if (seeker.IsDone())
            {
                seeker.StartPath(footPoint.position, PlayerFootPoint.position, OnPathComplete);
            }
        }
    }

    void OnPathComplete(Path p)
    {
        // A failed search keeps the previous path. A good one restarts walking from its first
        // waypoint.
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }

    }
    #endregion
}
