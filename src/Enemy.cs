/*
 * Drives one enemy: it paths toward the object tagged Player, moves and faces it, hits it in
 * melee, casts skills, and drops loot when it dies. Start caches components and requests a Seeker
 * (A* Pathfinding) route from foot point to the player's foot point every 0.5 s. One second later,
 * InitEnemy puts a random scroll skill in slot 1 and any race skill in slot 2, then works out a
 * reach for each skill slot. Cooldowns count down in whole seconds in coroutines, and IsCanAttack
 * and IsCanSkill read them. StopAttack ends each attack and starts the matching cooldown.
 */
using System;
using Pathfinding;
using Skill;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Enemy : EntityStatus
{
    /// <summary>
    /// Runs the cast for the skill id set by SkillOne or SkillTwo.
    /// </summary>
    CharacterSkillSystem skillSystem;
    public float sightDistance = 2.7f;
    public float hatredDistance=4;
    public float probability=50;
    //策划表的skill
    private CharacterSkillManager skillManager;
    private Vector2[] movePoints;
    private float stayTime;
    /// <summary>
    /// Holds the scroll chosen by the parameterless InitEnemy; if it is non-empty, the first entry
    /// is dropped on death.
    /// </summary>
    private List<Scroll> SkillScroll = new List<Scroll>();
    public Transform target;
    public string rank;
    private Transform PlayerFootPoint;
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Latest route without errors from the Seeker; ChaseAtPlayer walks its vectorPath one waypoint
    /// at a time.
    /// </summary>
    Path path;
    public float nextWaypointDistance = 0.3f;
    int currentWaypoint = 0;
    bool reachedEndOfPath = false;
    Seeker seeker;
    public float AngryHp = 100;
    public SkillData[] skills;
    protected Rigidbody2D rigidBody;
    protected Transform footPoint;
    protected GameObject targetObject;
    protected GameObject skillObject;

    //之后拿到的是技能的有效距离
    protected float skillOneDistance=0;
    public float AttackDistance { get => attackDistance; }
    public float SkillOneDistance { get => skillOneDistance; }
    protected float skillTwoDistance = 0;
    public float SkillTwoDistance { get => skillTwoDistance; }
    protected float skillThrDistance = 0;
    public float SkillThrDistance { get => skillThrDistance; }
    protected float skillFourDistance = 0;
    public float SkillFourDistance { get => skillFourDistance; }
    //是否正在攻击中
    public bool isAttacking;
    public bool isAngry;
    /// <summary>
    /// Seconds left before a basic attack; BeCooling lowers it by one each second.
    /// </summary>
    private float cooling=0;
    /// <summary>
    /// Seconds left before a skill; IsCanSkill also needs the attack cooldown to be zero.
    /// </summary>
    private float SCooling=0;
    /// <summary>
    /// Kept so SkillColling can stop a running countdown first, leaving only one coroutine lowering
    /// SCooling.
    /// </summary>
    private Coroutine sCoolingCoroutine;
    public float AngryCool=0;

    public bool isEndAttack;
    public bool isAttackWithSkill;

    /// <summary>
    /// Sets the anger cooldown and starts a countdown; a countdown already running is not stopped.
    /// </summary>
    public void AngrySkillCooling(float coolTime)
    {
        AngryCool = coolTime;
        StartCoroutine(BeAngryCooling());
    }

    /// <summary>
    /// Sets the attack cooldown and starts a countdown; a countdown already running is not stopped.
    /// </summary>
    public void AttackColling(float coolTime)
    {
        cooling = coolTime;
        StartCoroutine(BeCooling());
    }

    public void SkillColling(float coolTime)
    {
        SCooling = coolTime;
        if (sCoolingCoroutine != null)
        {
            StopCoroutine(sCoolingCoroutine);
        }
        sCoolingCoroutine = StartCoroutine(BeSCooling());
    }
    /// <summary>
    /// Lowers the value by one each second and stops once it reaches zero or below, so fractions
    /// round up: 0.2 clears after 1 s.
    /// </summary>
    IEnumerator BeAngryCooling()
    {
        while (AngryCool > 0)
        {
            yield return new WaitForSeconds(1);
            AngryCool--;
        }
        AngryCool = 0;
    }
    /// <summary>
    /// Whole-second countdown: 1.5 becomes 0.5 after 1 s and -0.5 after 2 s, then is clamped to 0,
    /// so the attack waits 2 s.
    /// </summary>
    IEnumerator BeCooling()
    {
        while (cooling > 0)
        {
            yield return new WaitForSeconds(1);
            cooling--;
        }
        cooling = 0;
    }
    /// <summary>
    /// Same whole-second countdown as BeCooling, applied to the skill cooldown.
    /// </summary>
    IEnumerator BeSCooling()
    {
        while (SCooling > 0)
        {
            yield return new WaitForSeconds(1);
            SCooling--;
        }
        SCooling = 0;
    }

    /// <summary>
    /// Lightning, frozen or vertigo states block attacks; skills also need the skill cooldown
    /// cleared.
    /// </summary>
    public bool IsCanAttack => !IsLightning && !IsFrozen && !IsVertigo && cooling <= 0;
    public bool IsCanSkill => !IsLightning && !IsFrozen && !IsVertigo && cooling <= 0 && SCooling <= 0;
    public bool IsCanAction => !IsFrozen && !IsVertigo;

    public Transform GetFootPoint()
    {
        return footPoint;
    }

    /// <summary>
    /// Smallest positive reach among attack and skill slots, starting from attackDistance; with
    /// 0.8, 10, 0.8, 999, 0 it returns 0.8. If attackDistance is 0, no value can go lower and it
    /// returns 0.
    /// </summary>
    public float GetMiniDistance()
    {
        List<float> nums = new List<float>();
        nums.Add(attackDistance);
        nums.Add(skillOneDistance);
        nums.Add(skillTwoDistance);
        nums.Add(skillThrDistance);
        nums.Add(skillFourDistance);
        float miniNum = nums[0];//最小值默认为第一个数字
        foreach (var num in nums)
        {
            if (num < miniNum&&num>0)
            {
                miniNum = num;
            }
        }
        return miniNum;
    }
    /// <summary>
    /// Largest reach among the five distances; once SkillDistanceInit has seen three or more slots,
    /// this is at least 999.
    /// </summary>
    public float GetMaxDistance()
    {
        List<float> nums = new List<float>();
        nums.Add(attackDistance);
        nums.Add(skillOneDistance);
        nums.Add(skillTwoDistance);
        nums.Add(skillThrDistance);
        nums.Add(skillFourDistance);
        float maxNum = nums[0];//最大值默认为第一个数字
        foreach (var num in nums)
        {
            if (num > maxNum)
            {
                maxNum = num;
            }
        }
        return maxNum;
    }

    /// <summary>
    /// Runs from StartInitEnemy after Start has set skills from CharacterSkillManager.
    /// </summary>
    public void InitEnemy()
    {
        if (skillManager==null)
        {
            skillManager = GetComponent<CharacterSkillManager>();
        }
        // Integer overload, so stayTime is a whole number from 0 to 9.
        stayTime = UnityEngine.Random.Range(0, 10);//使用随机数给与实现最初失活的状态，所以这是个无影响的方案
        //让物体一开始可以攻击，但不会移动

        var scrolls = GameObject.Find("ItemManager").GetComponent<ItemManager>().ScrollList;
        // With no scrolls registered, slot 1 stays empty and no scroll drops on death.
        if (scrolls.Count > 0)
        {
            int randomIndex = UnityEngine.Random.Range(0, scrolls.Count);
            Scroll scroll = (Scroll)ItemManager.Instance.GetItemByID(scrolls[randomIndex]);
            // Scope-type scrolls can hit Player, Enemy, Boss and Elite tags; every other type
            // targets only Player.
            skillManager.Init(1, scroll.skillAnimationName, scroll.skillAttackAngle, scroll.skillAttackDistance, scroll.skillDamage, scroll.skillDamageInterval, scroll.skillDurationTime, 
                scroll.skillPrefabName,scroll.attackType,scroll.damageMode, scroll.attackType.ToString().Equals(SkillAttackType.Scope.ToString())?
                new string[] {"Player","Enemy","Boss","Elite"}:new string[] {"Player" }, scroll.aimPoint, scroll.summonCount, scroll.summonNum, scroll.SummonType,
                scroll.summonInterval,scroll.Attribute);
            SkillScroll.Add(scroll);
        }

        // A RaceSkill component, if present, fills skill slot 2 with its skill and damage mode.
        if (GetComponent<RaceSkill>()!=null)
        {
            //初始化种族技能
            RaceSkill raceSkill = GetComponent<RaceSkill>();
            skillManager.Init(2, raceSkill.TheRaceSkill,raceSkill.DamageMode);
        }


        // One reach per skill slot, in slot order; SkillDistanceInit reads the entries by index.
        List<float> skillDistance = new List<float>();
        foreach (var skill in skills)
        {
            // A slot with no animation name counts as empty and gets reach 0, which
            // GetMiniDistance skips.
            if (!string.IsNullOrEmpty(skill.skillAnimationName))
            {
                //说明已经装备技能
                if (skill.attackType == SkillAttackType.Corps|| skill.attackType == SkillAttackType.Attack)
                {
                    //说明已经装备技能,但是是近战技能
                    skillDistance.Add(AttackDistance);
                }
                else
                {
                    // Any skill that is not Corps or Attack is given a fixed reach of 10.
                    skillDistance.Add(10);
                }
            }
            else
            {
                skillDistance.Add(0);
            }
        }

        SkillDistanceInit(skillDistance);
    }
    /// <summary>
    /// Variant that also sets patrol points and target and fills skill slot 0; unlike the
    /// parameterless one, it does not look up skillManager, so skillManager must already be set.
    /// </summary>
    public void InitEnemy(Vector2[] points, Transform player)
    {
        movePoints = points;
        target = player;
        stayTime = UnityEngine.Random.Range(0, 10);//使用随机数给与实现最初失活的状态，所以这是个无影响的方案
        //让物体一开始可以攻击，但不会移动
        var scrolls = GameObject.Find("ItemManager").GetComponent<ItemManager>().ScrollList;
        // The scroll is not added to SkillScroll, so this path leads to no scroll drop.
        if (scrolls.Count>0)
        {
            int randomIndex = UnityEngine.Random.Range(0, scrolls.Count);
            Scroll scroll = (Scroll)ItemManager.Instance.GetItemByID(scrolls[randomIndex]);
            skillManager.Init(0, scroll.skillAnimationName, scroll.skillAttackAngle,scroll.skillAttackDistance,
                scroll.skillDamage, scroll.skillDamageInterval, scroll.skillDurationTime, scroll.skillPrefabName, scroll.attackType,scroll.damageMode, scroll.attackType.ToString().Equals(SkillAttackType.Scope.ToString()) ? 
                new string[] { "Player", "Enemy", "Boss", "Elite" } : new string[] { "Player" },scroll.aimPoint,scroll.summonCount,scroll.summonNum, scroll.SummonType,
                scroll.summonInterval,scroll.Attribute);
            // Takes the chosen entry out of the list returned by ScrollList, so the next caller
            // using that list cannot pick it.
            scrolls.RemoveAt(randomIndex);
        }

    }
    /// <summary>
    /// base.Start runs first to set SR and HitFxPos, which the hit and death effects need.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        footPoint = transform.Find("FootPoint");
        //看你是否有相应标签的游戏物体
        targetObject = GameObject.FindGameObjectWithTag("Player");
        // Needs an object tagged Player with a FootPoint child; path requests and depth sorting
        // both use that foot point.
        target = targetObject.transform;
        PlayerFootPoint = target.Find("FootPoint");
        spriteRenderer = GetComponent<SpriteRenderer>();
        rigidBody = GetComponent<Rigidbody2D>();
        skillManager = GetComponent<CharacterSkillManager>();
        skillSystem = GetComponent<CharacterSkillSystem>();
        skills = skillManager.skills;
        seeker = GetComponent<Seeker>();

        // Starts at once and repeats every half second; UpdataPath skips a tick while the previous
        // search is still running.
        InvokeRepeating(nameof(UpdataPath), 0f, .5f);

        // A zero attackDistance falls back to 0.8 so melee checks and GetMiniDistance get a usable
        // reach.
        if (attackDistance == 0)
        {
            attackDistance = .8f;
        }
       // The delay lets the skill manager and the item manager finish their own setup before
       // InitEnemy reads from them.
       StartCoroutine(StartInitEnemy());
    }

    IEnumerator StartInitEnemy()
    {
        yield return new WaitForSeconds(1);
        InitEnemy();
    }

    /// <summary>
    /// Searches from this enemy's foot point to the player's foot point.
    /// </summary>
    void UpdataPath()
    {
        if (target != null && seeker.IsDone())
        {
            seeker.StartPath(footPoint.position, PlayerFootPoint.position, OnPathComplete);
        }
    }

    /// <summary>
    /// A failed search leaves the previous path in use; a good one restarts at waypoint 0.
    /// </summary>
    void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            currentWaypoint = 0;
        }

    }
    /// <summary>
    /// Index 0 is the basic attack slot, so skill one reads index 1. With reaches [0.8, 10, 0.8,
    /// 10], skill one is 10, skill two 0.8, skill three 999, and skill four 10.
    /// </summary>
    private void SkillDistanceInit(List<float> skillDistance)
    {
        if (skillDistance.Count > 1)
        {
            skillOneDistance = skillDistance[1];
        }
        if (skillDistance.Count > 2)
        {
            skillTwoDistance = skillDistance[2];
        }
        if (skillDistance.Count > 2)
        {
            // Skill three is the anger action in SkillThr and not a ranged cast, so its reach is
            // set to 999 rather than read from the list.
            skillThrDistance = 999;
        }
        if (skillDistance.Count > 3)
        {
            skillFourDistance = skillDistance[3];
        }
    }

    private void Update()
    {
        // Once dead, calling with a zero position and isMove 0 sets velocity to zero, as long as a
        // path exists.
        if (isDead)
        {
            ChaseAtPlayer(Vector3.zero);
            return;
        }
        // Dead starts the dissolve coroutine, which sets isDead at once, so this runs only on the
        // first frame.
        if (HP<=0)
        {
            Dead();
        }


        // Depth sorting by foot height: order 9 when the player's foot is higher, 0 when lower,
        // and no change within 0.01, so the order does not flicker at equal height.
        if (targetObject != null)     //判断目标是否为空
        {
            //判断我们目标的脚部位置的y轴是否大于我们敌人脚部+误差值的位置，如果大于，则实体将位于我们前面
            if (PlayerFootPoint.position.y > footPoint.position.y + 0.01)
            {
                spriteRenderer.sortingOrder = 9;    //修改实体显示的优先级以变化图片的高低
            }
            else if (PlayerFootPoint.position.y < footPoint.position.y - 0.01)
            {
                //如果否，则实体将位于目标的后面
                spriteRenderer.sortingOrder = 0;
            }
        }
    }
    /// <summary>
    /// Vector3.zero means follow the current path; any other position is steered toward directly.
    /// isMove scales the direction, and 0 means stand still while still facing the player.
    /// </summary>
    public void ChaseAtPlayer(Vector3 position, float distance = .5f, float isMove = 0, float moveSpeed = 0)
    {
        // An attack in progress zeroes movement, so velocity becomes zero.
        if (isAttacking)
        {
            isMove = 0; //这一句代码确保的是只要移动开关为零则必然无法移动
        }
        float deadZone = .01f;
        
        // A moveSpeed of 0 falls back to runSpeed.
        float trueMoveSpeed = moveSpeed == 0 ? runSpeed : moveSpeed;
        if (position == Vector3.zero)
        {
            if (path == null)
            {
                return;
            }
            //判断我们的实体是否已经移动到终点，如果到达终点我们停止移动
            if (currentWaypoint >= path.vectorPath.Count)
            {
                // Past the last waypoint the enemy stops until the next path search resets
                // currentWaypoint.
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
                // Moves on to the next waypoint once the foot point is within nextWaypointDistance
                // (0.3) of the current one.
                if (Vector2.Distance(footPoint.position, path.vectorPath[currentWaypoint]) < nextWaypointDistance)
                {
                    currentWaypoint++;
                }
            }
        }
        // Each axis gets +isMove, -isMove or 0 on its own, with no normalising. With target (2,
        // 1), foot (0, 1.005), isMove 1 and speed 3, velocity is (3, 0); a diagonal move reaches 3
        // on both axes.
        float positionX = position.x;
        float positionY = position.y;
        float footX = footPoint.position.x;
        float footY = footPoint.position.y;
        float directionX;

        //判断纵坐标以及水平坐标是否大于或小于某个值。如果大于一个值，则认为它是一个确定性的值；如果小于则认为它是一个负值；如果都不算则认为它不会移动。
        if (positionX > footX + deadZone)
            directionX = isMove;
        else if (positionX < footX - deadZone)
            directionX = -isMove;
        else
            directionX = 0;
        float directionY;
        if (positionY > footY + deadZone)
            directionY = isMove;
        else if (positionY < footY - deadZone)
            directionY = -isMove;
        else
            directionY = 0;
        //最后计算一个方向,比如说,我们的位置大于了一个determine，那么我们会让这个方向变为1，那么当这个方向最后乘以速度结果就向正方向移动了
        LookAtPlayer();
        // Velocity is replaced every call, so a caller has to keep calling to keep the enemy
        // moving.
        rigidBody.velocity = new Vector2(directionX * trueMoveSpeed, directionY * trueMoveSpeed);
    }

    protected  void LookAtPlayer()
    {
        // flipX is true when the player is level with or to the right of this transform.
        if (PlayerFootPoint.position.x >= transform.position.x)
        {
            GetComponent<SpriteRenderer>().flipX = true;
        }
        else
        {
            GetComponent<SpriteRenderer>().flipX = false;//它并不会实现动画的翻转
        }
    }
    public void Attack()
    {
        LookAtPlayer();
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // Distance is measured between the two transforms, not the foot points, and a player with
        // HP 0 or less is not hit.
        if (player != null && Vector2.Distance(player.transform.position, transform.position) <= AttackDistance && player.transform.GetComponent<EntityStatus>().HP > 0)
        {
            player.transform.GetComponent<EntityStatus>().OnDamage(Damage, transform, "Physics", 1);
        }
    }
    /// <summary>
    /// -1 until SkillOne or SkillTwo sets it.
    /// </summary>
    private int nowSkillId = -1;
    /// <summary>
    /// Marks the attack as a skill so StopAttack applies the 3 s skill cooldown rather than the
    /// attack cooldown.
    /// </summary>
    public virtual void RandomSkill()
    {
        isAttackWithSkill = true;
        skillSystem.EnemyUseSkill(nowSkillId);
    }
    public virtual void SkillOne()
    {
        //技能一
        nowSkillId = 1;
        LookAtPlayer();
        RandomSkill();
    }
    public virtual void SkillTwo()
    {
        //技能二
        nowSkillId = 2;
        LookAtPlayer();
        RandomSkill();
    }
    //技能三用来表示角色愤怒状态
    public virtual void SkillThr()
    {
        // Casts nothing: it sets an anger countdown (0.2 lasts 1 s) and blocks skills for 3 s.
        AngrySkillCooling(0.2f);
        SkillColling(3f);
    }

    /// <summary>
    /// Starts the dissolve from the base class; its coroutine sets isDead, drops items and then
    /// deactivates the object.
    /// </summary>
    public override void Dead()
    {
        死亡特效();
    }

    protected override void 掉落物品()
    {
        Vector2 scale = new Vector2(0.00472f, 0.00472f);   //全身衣服的物体的缩放值
        Vector2 scale1 = new Vector2(0.0047f *1, 0.0047f * 1);//个人注释：自身为射手时对应的缩放值
        Vector2 scale2 = new Vector2(0.0068f *1, 0.0068f * 1);//个人注释：手持为剑时所以对应的缩放值
        // Only an enemy that got a scroll in the parameterless InitEnemy drops one, with a stack
        // count from 2 to 8.
        if (SkillScroll.Count>0)
        {
            GameObject go = Instantiate(ResourceManager.Load<GameObject>("Item"));//全身衣服的物体
            // Subtracting a negative offset puts the scroll drop 0.1 above the enemy.
            go.GetComponent<RectTransform>().position = transform.position - new Vector3(0, -0.1f, 0);
            go.transform.parent = GameObject.Find("ItemCanvas").transform;
            go.GetComponent<ItemUI>().SetItem(SkillScroll[0]);
            go.GetComponent<RectTransform>().localScale = scale;
            go.GetComponent<ItemUI>().num = UnityEngine.Random.Range(2, 9);
        }

        // Integer range gives 1 or 2, so equipment drops half the time.
        if (UnityEngine.Random.Range(1,3)==1)
        {
            var Equipements = GameObject.Find("ItemManager").GetComponent<ItemManager>().EquipmentList;
            if (Equipements.Count > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, Equipements.Count);
                Equipment equipment = (Equipment)Equipements[randomIndex];
                GameObject go = Instantiate(ResourceManager.Load<GameObject>("Item"));
                go.GetComponent<RectTransform>().position = transform.position - new Vector3(0, 0.1f, 0);
                go.transform.parent = GameObject.Find("ItemCanvas").transform;
                go.GetComponent<ItemUI>().SetItem(equipment);
                // Weapons use the larger scale; all other equipment uses the same scale as
                // clothing.
                go.GetComponent<RectTransform>().localScale = equipment.EquipType == Equipment.EquipmentType.weapon ? scale2 : scale1;
            }    
        }
    }

    #region 攻击状态的动画监听与实现效果
    /// <summary>
    /// 停止攻击，参数为一个动画的字库名称
    /// </summary>
    /// <param name="animName"></param>
    public virtual void StopAttack(string animName)
    {
        //知道是攻击的是怎么样一个动画，并且把此动画设为false
        animator.SetBool(animName, false);
        // Clears the attack flag that ChaseAtPlayer checks, so movement can start again.
        isAttacking = false;
        if (isAttackWithSkill)
        {
            isAttackWithSkill = false;
            SkillColling(3);
        }
        else
        {
            // A 1.5 cooldown lasts 2 s under the whole-second countdown in BeCooling.
            AttackColling(1.5f);
        }
        // Set here and not cleared in this class.
        isEndAttack = true;
    }

    #endregion

    #region 攻击处理
    /// <summary>所有有攻击接口的物体都应遵循的行为</summary>
    public override (int, bool) OnDamage(int damageVal, Transform aggressor = null, string Attributes = "Physics", int dynamics = 1)
    {
        // A dead enemy takes no damage, shows no number and does not flash.
        if (isDead)
        {
            return (0, false);
        }
        // The flash runs before base damage handling, so a killing blow flashes and then its
        // dissolve replaces the flash.
        受伤特效();
        return base.OnDamage(damageVal, aggressor, Attributes, dynamics);
    }

    #endregion

}
