/*
 * Shared stats and damage handling for units that can be hit. OnDamage subtracts Defence, queues a
 * damage number, lowers HP, marks a stagger and calls Dead at 0 HP. Subclasses supply Dead and the
 * drop method, and they must call this Start so SR is set before any flash or dissolve runs. The
 * hit flash and the death dissolve share one coroutine slot, so a newer effect cancels an older
 * one. Damage numbers from quick successive hits are summed into one label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public abstract class EntityStatus : Entity, IOnDamager
{
    public int faceWith=-1;
    public float attackDistance;//如何确定敌人攻击的范围呢，这个特殊值要根据ID去创造实例了
    public float skillDamage;//物理伤害
    [Header("角色名")]
    public string RoleName;
    public int Damage;
    public int Defence;
    public int Shield;
    public int MaxShield;
    public float ShieldPower;
    /// <summary>
    /// MaxShield scaled by 1 + ShieldPower: 100 at 0.5 gives 150.
    /// </summary>
    public float realShield => MaxShield + MaxShield * ShieldPower;
    public float Ice;
    public float Fire;
    public float Wind;
    public float Electricity;
    /// <summary>
    /// A hit marks a stagger only when its dynamics exceeds this, so the default 1 ignores
    /// dynamics-1 hits.
    /// </summary>
    public int TetanicResistance=1;//抗击打
    public int HP;
    public int MaxHP;
    public int MaxSP;
    public int SP;
    public int attackSpeed;
    public float runSpeed;
    public bool IsVertigo;
    public bool IsFrozen;
    public bool IsLightning;
    public Transform Aggressor;
    protected SpriteRenderer SR;
    protected Coroutine _coroutine;
    /// <summary>
    /// Set by ShaderD when the dissolve starts.
    /// </summary>
    protected bool isDead;
    public bool IsTetanic = false;
    private Coroutine _tetanic;
    /// <summary>
    /// Restarts a 1 s timer that clears IsTetanic; it does not set the flag itself, because
    /// OnDamage does that.
    /// </summary>
    public void BeTetanic()//专门执行被击中动作
    {
        if (_tetanic != null)
        {
            StopCoroutine(_tetanic);
        }
        _tetanic = StartCoroutine(StartTetance());
    }
    IEnumerator StartTetance()
    {
        yield return new WaitForSeconds(1);
        IsTetanic = false;
    }
    public bool IsDead()
    {
        return isDead;
    }

    public abstract void Dead();

    /// <summary> 击杀敌人时要做的事情 </summary>
    /// <param name="victim"></param>
    /// <param name="es"></param>
    public virtual void KillTheEnemy(Transform victim, EntityStatus es)
    {
        // Sends a KillEnemyEvent through the EventManager singleton, with this transform as the
        // killer and victim as the target.
        MonoSingleton<EventManager>.instance.ReleaseSuitEvent(SuitEventType.KillEnemyEvent, transform, victim);
    }
    #region 攻击处理
    /// <summary>所有有攻击接口的物体都应遵循的行为</summary>
    public virtual (int,bool) OnDamage(int damageVal, Transform aggressor = null, string Attributes = "Physics", int dynamics = 1)
    {
        // Defence is subtracted before the number is shown, so a blocked hit shows 0. HP only
        // drops when the result is positive.
        damageVal -= Defence;//在一开始减去防御才可以，应当跟战斗计算一样
        
        CreateHurmNumber(damageVal > 0 ? damageVal : 0);
        //个人注释：对伤害数值进行创建
        Aggressor = aggressor;

        ////可能会有扣伤害值的动作
        if (damageVal > 0)
        {
            // With damage 10 and Defence 4, HP drops by 6; with damage 3 the result is -1, HP is
            // unchanged and (-1, false) is returned.
            HP -= damageVal;
        }

        //个人注释： 让敌人防连击.优先级要高于死亡判断
        if (dynamics > TetanicResistance)
        {
            // The stagger flag is set before the death check, so a killing blow still marks it.
            IsTetanic = true;
        }

        // Returns the damage after Defence and whether this hit brought HP to 0 or below.
        if (HP <= 0)
        {
            Dead();
            return (damageVal,true);
        }
        return (damageVal,false);
    }

    /// <summary>让物体被击退</summary>
    //这个方法的设置一定要是和自身移动产生关联，而不是被设计为会让物体动起来的独立方法
    protected void 被击退(Transform trans)
    {
        // Moves the unit 0.01 units straight away from trans by setting its position, not its
        // velocity; a null trans does nothing.
        if (trans == null) return;
        Vector2 a = (transform.position - trans.position).normalized * 0.01f;//a是被击退的量,记录的方向是主角指向敌人的方向
        transform.position = (Vector2)transform.position + a;//被击退
    }

    /// <summary>受伤特效</summary>
    protected void 受伤特效()
    {
        // Swaps in the shared hit material; the flash coroutine resets only _FlashAmount, so that
        // material stays on.
        SR.material = MonoSingleton<ShadersManager>.instance.受伤;
        if (_coroutine != null)//如果不为空
        {
            StopCoroutine(_coroutine);//只能停止协程的方法
        }
        // Restarting puts the flash back to its full length; it also cancels a running dissolve
        // that shares this slot.
        _coroutine = StartCoroutine(ShaderC(0.1f));
    }
    /// <summary>死亡特效</summary>
    protected void 死亡特效()
    {
        // Swaps in the shared dissolve material and replaces any running flash or dissolve.
        SR.material = MonoSingleton<ShadersManager>.instance.消融;
        if (_coroutine != null)//如果不为空
        {
            StopCoroutine(_coroutine);//只能停止协程的方法
        }
        _coroutine = StartCoroutine(ShaderD(0.1f));
    }
    /// <summary>
    /// 实现shader渐变删除的协程
    /// </summary>
    /// <returns></returns>
    protected IEnumerator ShaderD(float time)
    {
        isDead = true; ;
        // Adds 0.1 every time seconds, so with 0.1 a dissolve from 0 takes about ten steps,
        // roughly 1 s.
        while (SR.material.GetFloat("_DissolveAmount") < 1)
        {
            SR.material.SetFloat("_DissolveAmount", SR.material.GetFloat("_DissolveAmount") + 0.1f);
            yield return new WaitForSeconds(time);
        }
        #region 死亡掉落
        // Drops come after the dissolve ends and before the object is deactivated.
        掉落物品();
        #endregion
        gameObject.SetActive(false);//游戏物体统一
        // Runs in the same step as SetActive, so the dissolve value is left at 0.
        SR.material.SetFloat("_DissolveAmount", 0);
    }
    protected abstract void 掉落物品();



    /// <summary>使用协程实现受击的特效</summary>
    protected IEnumerator ShaderC(float time)
    {
        //修改的是物体的变换对象（SpriteRenderer）的材质对象，在脚本中
        //用的是SpriteRenderer
        SR.material.SetFloat("_FlashAmount", 0.5f);
        // Holds the flash at 0.5 for time seconds and then clears it.
        yield return new WaitForSeconds(time);
        SR.material.SetFloat("_FlashAmount", 0);
    }

    #endregion

    #region 伤害数字
    /// <summary>
    /// Damage gathered since the last label was made.
    /// </summary>
    private int damageNum;
    private Coroutine _DamageNum;

    /// <summary>创建伤害数值</summary>
    /// <param name="number">伤害数值</param>
    protected void CreateHurmNumber(int number)
    {
        // Each hit adds to the total and restarts the 0.2 s wait, so hits of 5 and 7 close
        // together give one label for 12.
        if (_DamageNum != null)
        {
            damageNum += number;//让伤害数值累加达到合理的结果
            StopCoroutine(_DamageNum);
            _DamageNum = StartCoroutine(伤害数字生成());
        }
        else
        {
            damageNum += number;
            _DamageNum = StartCoroutine(伤害数字生成());
        }
    }
    IEnumerator 伤害数字生成()
    {
        // The label is made only after 0.2 s pass with no further hit.
        yield return new WaitForSeconds(0.2f);

        //创建一个方法去创建伤害数值
        GameObject harmObj = GameObject.Instantiate(ResourceManager.Load<GameObject>("HurmNumberUI"));
        // Parenting at local zero puts the label on the unit; moving it under 伤害数字 keeps that
        // world position.
        harmObj.transform.SetParent(transform);
        harmObj.transform.localPosition = Vector3.zero;
        harmObj.transform.SetParent(GameObject.Find("伤害数字").transform);//把伤害数值的预设体的父物体设置为同一个父物体以保证所有伤害数字ui都在同一个位置
        EntityHurmNumber harmNumber = harmObj.GetComponent<EntityHurmNumber>();
        if (harmNumber == null)//如果没有
        {
            harmNumber = harmObj.AddComponent<EntityHurmNumber>();
        }
        // The total is shown negated, so 12 damage appears as -12; it then resets for the next
        // batch.
        harmNumber.InitHarmNumber(damageNum * -1);
        damageNum = 0;
    }

    #endregion

    /// <summary>
    /// Subclasses that override this must call it, since SR and HitFxPos are set only here.
    /// </summary>
    protected virtual void Start()
    {
        // Looks up the child named HitFxPos through TransformHelper.
        HitFxPos = TransformHelper.FindChild(transform, "HitFxPos");
        SR = GetComponent<SpriteRenderer>();
    }
    public Transform HitFxPos;
}
