using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 攻击有段数，有节点，有不同攻击速度
/// </summary>
public class BaseAttack : MonoBehaviour
{
    /// <summary>
    /// 绑定玩家属性基础数据
    /// </summary>
    [SerializeField]
    protected Player 玩家信息;
    /// <summary>
    /// 绑定摄像机
    /// </summary>
    [SerializeField]
    protected Camera Cam;
    /// <summary>
    /// 攻击段数
    /// </summary>
    [SerializeField]
    protected List<int> 攻击段数 = new List<int>();
    /// <summary>
    /// 攻击过程中的节点
    /// </summary>
    [SerializeField]
    protected List<Transform> 攻击位点 = new List<Transform>();
    /// <summary>
    /// 对应位置上攻击速度，会影响攻击动画速度
    /// </summary>
    [SerializeField]
    protected List<float> 攻击速度 = new List<float>();
    /// <summary>
    /// 攻击最终命中预制体名称
    /// </summary>
    [SerializeField]
    protected List<string> 攻击预制体名称 = new List<string>();
    /// <summary>
    /// 各轮次攻击权重
    /// </summary>
    [SerializeField]
    protected List<int> 攻击权重 = new List<int>();
    /// <summary>
    /// 活动动画器
    /// </summary>
    protected Animator anim;
    protected float 攻速 = 1;

    /// <summary>
    /// 是否处于攻击间隔
    /// </summary>
    protected bool 是否处于攻击间隔;

    protected float 攻击冷却;

    protected float 临时速度备份;

    protected bool 初闪;
    /// <summary>
    /// The prefab, point, speed and weight lists are indexed by combo step minus one, so each needs
    /// an entry for every step.
    /// </summary>
    void Start()
    {
        anim = GetComponent<Animator>();
        if (Cam == null)
        {
            Cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        }
        //保证有最小结点，当数量不够是采用前一项的补全后续缺省列表
        填充缺省列表<Transform>((t) => { return t == null; }, 攻击位点);

        填充缺省列表<string>((s) => { return string.IsNullOrEmpty(s); }, 攻击预制体名称);

        // A speed of 0 counts as unset and is replaced by the previous entry.
        填充缺省列表<float>((f) => { return f == 0; }, 攻击速度);

        填充缺省列表<int>((i) => { return i == 0; }, 攻击权重);
        重置攻击段数();
    }

    private void OnEnable()
    {
        是否处于攻击间隔 = false;
    }

    private void OnDisable()
    {
        // An attack cut short by a weapon switch gives back the speed it took.
        玩家信息.runSpeed += 临时速度备份;
        临时速度备份 = 0;
    }
    /// <summary>
    /// 判断列表项是否为空
    /// </summary>
    protected delegate bool 为空判断委托<T>(T 参数);
    /// <summary>
    /// 用前一项补全列表中的空项
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="pd"></param>
    /// <param name="trans"></param>
    private void 填充缺省列表<T>(为空判断委托<T> pd, params List<T>[] trans)
    {
        // Only empty entries after the first are filled; an empty first entry stays empty.
        if (trans.Length == 0) return;
        foreach (var tran in trans)
        {
            for (int i = 0; i < tran.Count; i++)
            {
                if (i != 0)
                {
                    if (pd(tran[i]))
                    {
                        // Entries are filled in order, so a run of empty entries all take the last
                        // filled value.
                        tran[i] = tran[i - 1];
                    }
                }
            }
        }
    }
    /// <summary>
    /// 攻击冷却计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator 开始攻击冷却()
    {
        是否处于攻击间隔 = true;
        // Cooldown is 1 - 0.1 × speed of the current step, but never below 0.3 s; speed 3 gives
        // 0.7 s, and speed 8 gives 0.3 s.
        float 等待时间 = 1 - 0.1f * 攻击速度[攻击段数[0]-1];
        yield return new WaitForSeconds(等待时间 > 0.3f ? 等待时间 : 0.3f);
        是否处于攻击间隔 = false;
    }
    /// <summary>
    /// 重置攻击轮次顺序
    /// </summary>
    public void 重置攻击段数()
    {
        // Sets up the rotation so that [n,1,2,...,n-1]; after one shift the first entry is 1, so the
        // first attack is step 1.
        for (int i = 0; i < 攻击段数.Count; i++)
        {
            if (i == 0)
            {
                攻击段数[i] = 攻击段数.Count;
            }
            else
            {
                攻击段数[i] = i;
            }
        }
    }
    /// <summary>
    /// 攻击轮次状态控制，确保每一次攻击都是顺序进行，不会中间系统直接跳过中间轮次
    /// </summary>
    private void 切换攻击段数()
    {
        int temp = 0;
        // Shifts left by one and moves the first entry to the end; [2,3,1] becomes [3,1,2]; the
        // first entry is the step to play now.
        for (int i = 0; i < 攻击段数.Count - 1; i++)
        {
            if (i == 0)
            {
                temp = 攻击段数[i];
            }
            攻击段数[i] = 攻击段数[i + 1];
        }
        攻击段数[攻击段数.Count - 1] = temp;
    }
    /// <summary>
    /// 根据情况进行攻击
    /// </summary>
    public void 进行攻击()
    {
        //进行条件判断，只要玩家不确定当前是在攻击，允许玩家进行攻击操作
        if (!是否处于攻击间隔)
        {
            // With a single step the list never changes and the same step repeats.
            if (攻击段数.Count > 1)
            {
                切换攻击段数();
            }
            StartCoroutine(开始攻击冷却());
            anim.SetInteger("attack", 攻击段数[0]);
        }
    }
    /// <summary>
    /// 生成攻击预制体，并在指定时间后停止攻击
    /// </summary>
    public virtual void 开始攻击(float time = 0)
    {
		// Slows the player by 60% while attacking; the same amount is added back once the attack
		// ends. 临时速度备份 holds what the attacks still running have taken.
		float 减速 = 玩家信息.runSpeed * 0.6f;
		临时速度备份 += 减速;
		玩家信息.runSpeed -= 减速;
        int damage = 玩家信息.Damage;
        GameObject tem = Instantiate(ResourceManager.Load<GameObject>(攻击预制体名称[攻击段数[0] - 1]));
        tem.transform.position = 攻击位点[攻击段数[0] - 1].position;
        // Damage of zero or below falls back to 10.
        tem.GetComponent<Skill.TemJustSkillDeployer>().InitTemJust(玩家信息.transform, 攻击位点[攻击段数[0] - 1], this, damage > 0 ? damage : 10, 攻击权重[攻击段数[0]-1]);
        tem.SetActive(true);

        StartCoroutine(攻击终止计时(time, 减速));
    }
    /// <summary>
    /// 摄像机左右震动
    /// </summary>
    public virtual void ShackCama()
    {

        if (初闪)
        {
            Cam.transform.position += new Vector3(-0.025f, 0, 0);
        }
        else
        {
            Cam.transform.position += new Vector3(0.025f, 0, 0);
        }

        // Alternates the direction each call, so calls in pairs leave the camera where it started.
        初闪 = !初闪;
    }
    private IEnumerator 攻击终止计时(float time, float 减速)
    {
        yield return new WaitForSeconds(time);
        停止攻击();
        yield return new WaitForSeconds(0.2f);
        // The speed is restored 0.2 s after the animation stops, so movement stays slowed slightly
        // past the attack.
        玩家信息.runSpeed += 减速;
        临时速度备份 -= 减速;
    }
    /// <summary>
    /// 停止攻击动画
    /// </summary>
    public void 停止攻击()
    {
        anim.SetInteger("attack", 0);
    }
    void Update()
    {

    }
}
