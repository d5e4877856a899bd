/*
 * Drives the player from keyboard and mouse. Update reads input each frame: it toggles the quest
 * panel, bag and box, starts dashes, basic attacks and skill slots, and turns the body toward the
 * cursor. FixedUpdate then applies the resulting moveDir and any pending dash to the Rigidbody2D.
 * Flags shared between these paths decide what runs: isDead, isSkilled, canBlink, canSkill,
 * BagIsWork and isWork, with coroutines resetting canBlink and canSkill after fixed delays. Public
 * methods spawn attack effects at anchor transforms and mark skills as started or ended, and the
 * separate ceshi component swaps armour sprites and mirrors child renderers from horizontal input.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;

public class PlayerInputController : MonoBehaviour
{
    [SerializeField] private AttackManager AM;
    [SerializeField] Transform bag;
    [SerializeField] Transform box;
    [SerializeField] ItemManager IME;
    [SerializeField] ToolTip toolTip;
    /// <summary>
    /// While true, a left click does not call AM.攻击.
    /// </summary>
    public bool IsSkillWithSelector = false;
    [SerializeField] 冲刺缓冲 冲刺缓冲;
    /// <summary>
    /// Seconds between dashes. BlinkColling keeps canBlink false this long, and the same value is
    /// passed to 冲刺缓冲.开始缓冲.
    /// </summary>
    [SerializeField] public float 冲刺缓冲时间 = 2f;
    WaitForSeconds 冲刺缓冲刷新间隔;
    [SerializeField] GameObject 玩家任务栏;
    [SerializeField] GameObject 任务面板;
    /// <summary>
    /// Public and not written in the shown code; it exists for other components to read or set.
    /// </summary>
    public float 冲刺缓冲倒计时;


    /// <summary>
    /// True while the bag is closed. BagOpen stores the first child's active state before toggling
    /// every child to the opposite state, so after each call this reflects the new closed state.
    /// </summary>
    private bool BagIsWork = true;

    /// <summary>
    /// Filled in Start with every child of Canvas/SkillPanal in hierarchy order. Tab shows one half
    /// and hides the other, and the count is passed to SkillSlot.Senditem.
    /// </summary>
    private List<GameObject> skillSlots = new List<GameObject>();


    /// <summary>
    /// Holds whether the skill panel's first child was active at the last Tab press, and so picks
    /// which child of 内置技能栏 the number keys read.
    /// </summary>
    private bool isWork=true;
    private  string befor = "1";

    private CollisionDetection CDI;
    private Rigidbody2D rb;

    private CharacterSkillSystem skillSystem;
    private Skill.CharacterSkillManager skillManager;
    Player player;
    /// <summary>
    /// Every read toggles attacktype between 1 and 2 and returns the new value. Starting from 2,
    /// reads yield 1, 2, 1, and so on, so each get has a side effect.
    /// </summary>
    private int attackType
    {
        get
        {
            if (attacktype == 1)
            {
                attacktype++;
                return attacktype;
            }
            attacktype--;
            return attacktype;
        }
    }
    GameObject skillPanal;

    [SerializeField]
    Transform 内置技能栏;

    Transform 技能栏;

    public Transform 刺位置;
    public Transform 拳位置;
    public Transform 挥位置;
    public Transform 轮位置;
    public GameObject 右武;
    public GameObject 左武;
    public Animator anim;

    private bool canCombo = false;
    private bool isSkilled = false;

    private bool isDead = false;

    private bool isDashButtonDown = false;                     // 衝刺按鈕按下

    private Vector2 moveDir;                                   // 移動方向
    private Vector2 lastMoveDir;                               // 前一次移動方向

    public LayerMask dashLayerMask;
    /// <summary>
    /// Spawns the move effect at the child named Move and hands moveType to its playerMove, which
    /// sets the animator's MoveType integer; 0 is treated as 1. The effect is flipped when it
    /// appears to the right of the player, and FixedUpdate passes 2 for dashes.
    /// </summary>
    public void ShowIsMove(int moveType = 1)
    {
        if (moveType == 0)
        {
            moveType = 1;
        }
        GameObject moveEffect=GameObject.Instantiate(ResourceManager.Load<GameObject>("move"));
        moveEffect.transform.position = transform.Find("Move").position;
        moveEffect.GetComponent<playerMove>().SetMoveType(moveType);
        if (moveEffect.transform.position.x > transform.position.x)
        {
            moveEffect.GetComponent<SpriteRenderer>().flipX = true;
        }

    }
    private Vector3 m_Point;

    Transform thisTransform;
    SkillSlot.weizhi Weizhi;

    Transform 外置技能栏;

    Sprite 默认技能栏外貌;

    public GameObject Boss;

    GameObject[] item;

    /// <summary>
    /// Stores the item with this id in the knapsack, equipment through Wupinchuangjian and all
    /// other types through StoreItem. Update destroys the world pickup only when this returns true.
    /// </summary>
    bool Getwupin(int id)
    {
        Item Item =ItemManager.Instance.GetItemByID(id);
        if (Item.itemType == Item.ItemType.Equipment)
        {
            return knapsack.Instence.Wupinchuangjian(Item);
        }
        else
        {
            return knapsack.Instence.StoreItem(Item);
        }
    }
    /// <summary>
    /// Caches components and finds the skill panel by scene path. Start reads skillPanal, so
    /// Canvas/SkillPanal must exist when this object wakes.
    /// </summary>
    private void Awake()
    {

        skillSystem = this.GetComponent<CharacterSkillSystem>();
        skillPanal = GameObject.Find("Canvas/SkillPanal");
        skillManager = GetComponent<Skill.CharacterSkillManager>();
        CDI = GetComponent<CollisionDetection>();
        if (IME == null)
        {
            IME = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        }

    }

    private int attacktype = 2;

    // Start is called before the first frame update
    void Start()
    {
        冲刺缓冲刷新间隔 = new WaitForSeconds(0.1f);
        player = this.GetComponent<Player>();
        // Only bag gets a scene-path fallback; box, toolTip, AM and the quest panels are
        // serialized fields and are not looked up here.
        if (bag == null)
        {
            bag = GameObject.Find("Canvas/KnaspickPanal").transform;
        }

        // skillSlots starts empty, so this collects the panel's children once, in the order the
        // Tab halves depend on.
        if (skillSlots.Count <= 0)
        {
            for (int i = 0; i < skillPanal.transform.childCount; i++)
            {
                skillSlots.Add(skillPanal.transform.GetChild(i).gameObject);
            }
        }
        rb = GetComponent<Rigidbody2D>();
        thisTransform = transform;



    }
    /// <summary>
    /// Opens a combo window for time seconds, then clears 二段攻击 0.1 s after the window closes.
    /// </summary>
    IEnumerator ComboColling(float time)
    {
        canCombo = true;
        yield return new WaitForSeconds(time);
        canCombo = false;
        yield return new WaitForSeconds(0.1f);
        anim.SetBool("二段攻击", false);
    }

    /// <summary>
    /// Returns the pickups within 1 unit that the knapsack has room for. A weapon needs a free
    /// weapon slot (FindEmptyForWep); other equipment and ordinary items need any empty slot. The
    /// result keeps the input order, and Update takes the first entry.
    /// </summary>
    private System.Collections.Generic.List<GameObject> CanGet(GameObject[] items)
    {
        System.Collections.Generic.List<GameObject> objects = new System.Collections.Generic.List<GameObject>();
        foreach (var item in items)
        {
            if (Vector3.Distance(transform.position,item.transform.position)< 1f)
            {
                Item l = item.GetComponent<ItemUI>().Item;
                if (l.itemType == Item.ItemType.Equipment)
                {
                    if ((l as Equipment).EquipType == Equipment.EquipmentType.weapon)
                    {
                        if(knapsack.Instence.FindEmptyForWep() != null)
                        {
                            objects.Add(item);
                        }
                    }
                    else if (knapsack.Instence.FindEmpty() != null)
                    {
                        objects.Add(item);
                    }
                }
                else
                {
                    if (knapsack.Instence.FindEmpty() == null)
                        continue;
                    objects.Add(item);
                }
            }
        }
        return objects;
    }

    IEnumerator JOJO(int i=0,int n=10)
    {
        while (n >=0)
        {
            yield return new WaitForSeconds(1);
            Debug.Log(i++);
        }
    }
    /// <summary>
    /// Quest-panel and Escape handling run before the death and pause checks, so they still respond
    /// while time is stopped. After those checks, a dead, paused or teleporting player gets no
    /// further input.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (玩家任务栏.activeSelf)
            {
                玩家任务栏.SetActive(false);
                任务面板.SetActive(false);
                // Closing the quest panel always sets timeScale back to 1.
                Time.timeScale = 1;
            }
            else
            {
                // With the bag closed, Escape quits the application; with it open, BagOpen toggles
                // it closed.
                if (BagIsWork)
                {
                    Application.Quit();

                }
                else
                {
                    BagOpen(false);
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.R))
        {
            玩家任务栏.SetActive(!玩家任务栏.activeSelf);
            任务面板.SetActive(玩家任务栏.activeSelf);
            // Flips time between running and stopped: 1 becomes 0 when the panel opens, and 0
            // becomes 1 when it closes.
            Time.timeScale = 1 - Time.timeScale;
        }
        if (isDead)
        {
            return;
        }
        // Death is found by polling HP each frame. isDead then cuts short every later frame, and
        // timeScale is reset to 1 so time runs for the dead animation.
        if (GetComponent<EntityStatus>().HP <= 0)
        {
            isDead = true;
            Time.timeScale = 1;
            anim.SetBool("dead", true);
            return;
        }
        if (Time.timeScale == 0)
        {
            return;
        }
        if (player.传送中)
        {
            return;
        }
        // A dash sets isDashButtonDown for FixedUpdate to act on and blocks further dashes for
        // 冲刺缓冲时间 through BlinkColling. It also ends any running skill through EndSkill, which
        // starts the skill cooldown.
        if (Input.GetKeyDown(KeyCode.Space)&&canBlink)
        {
            冲刺缓冲.开始缓冲(冲刺缓冲时间);
            anim.SetTrigger("滚");
            StartCoroutine(BlinkColling());
            isDashButtonDown = true;
            EndSkill();
        }

        // During a skill the player stands still: moveDir is zeroed so FixedUpdate stops the body,
        // and the remaining input, attacks and skill keys included, is skipped.
        if (isSkilled)
        {
            moveDir = Vector2.zero;
            anim.SetBool("run", false);
            return;
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (BagIsWork)
            {
                // Only the first reachable pickup tagged JOJO is taken per press, and it is
                // destroyed only if the knapsack accepted it.
                item = GameObject.FindGameObjectsWithTag("JOJO");
                if (item.Length != 0)
                {
                    System.Collections.Generic.List<GameObject> Can = CanGet(item);
                    if (Can.Count > 0)
                    {
                        if(Getwupin(Can[0].GetComponent<ItemUI>().Item.ID))
                        {
                            Destroy(Can[0]);
                        }
                    }
                }
                // The box's item ids are copied into Box and then the list is cleared, so the same
                // contents are not added twice; after that, the bag and box are opened.
                if (CDI.HaveBox)
                {
                    if (BagIsWork)
                    {
                        System.Collections.Generic.List<int> NEIRONGS = CDI.GetBox().GetComponent<neirong>().NR;
                        foreach (var NEIRONG in NEIRONGS)
                        {
                            Item Itetm = IME.GetItemByID(NEIRONG);
                            if (Itetm.itemType == Item.ItemType.Equipment) Box.Instence.Wupinchuangjian(Itetm);
                            else Box.Instence.StoreItem(Itetm);
                        }
                        NEIRONGS.Clear();
                        BagOpen(true);
                    }

                }
            }

        }

        float x, y;
        x = Input.GetAxis("Horizontal") * 0.01f;
        y = Input.GetAxis("Vertical") * 0.01f;

        // The axis readings above are overwritten here, so only W/A/S/D and the arrow keys steer,
        // each axis being -1, 0 or 1.
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
        {
            y = 1;
        }
        else if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
        {
            y = -1;
        }
        else
        {
            y = 0;
        }

        if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
        {
            x = -1;
        }
        else if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
        {
            x = 1;
        }
        else
        {
            x = 0;
        }

        // Example: (1, 1) becomes about (0.707, 0.707), which has length 1.
        moveDir = new Vector2(x, y).normalized;

        // 避免4向下對角移動速度比較快
        if (moveDir != Vector2.zero)
        {
            // lastMoveDir keeps the last movement direction. The dash uses this value.
            lastMoveDir = moveDir;
        }



        Vector2 input = new Vector2(x, y);
        Vector3 Angle = transform.localEulerAngles;
        // anim is read again from this GameObject every frame, replacing any Inspector assignment.
        anim = transform.GetComponent<Animator>();

        // x and y are exactly -1, 0 or 1 here, so this only tells whether a movement key is held.
        if (x > 0.01 || y > 0.01 || x < -0.01 || y < -0.01)
        {
            anim.SetBool("run", true);
        }
        else
        {
            anim.SetBool("run", false);
        }

        m_Point = Camera.main.ScreenToWorldPoint(Input.mousePosition);//获取鼠标在屏幕上的位置  
        // The body faces the cursor: y rotation is 180 when the mouse is to the right of the
        // player and 0 otherwise. eulerAngles is written only when it changes.
        if (m_Point.x > thisTransform.position.x)
        {
            Angle.y = 180f;
        }
        else
        {
            Angle.y = 0f;
        }

        if (transform.eulerAngles != Angle)
        {
            transform.eulerAngles = Angle;
        }
        // index stays -1 unless a number key sets it from SkillSlot.Senditem; the block at the end
        // acts only on other values.
        int index = -1;
        if (Input.GetMouseButtonDown(0) && BagIsWork && ! IsSkillWithSelector)
        {
            AM.攻击();
        }
        // canSkill is false for 0.5 s after EndSkill. isWork picks which of 内置技能栏's first two
        // children holds the active slots, matching the half Tab shows.
        if(canSkill)
        {
            if (isWork)
            {
                技能栏 = 内置技能栏.GetChild(0);
            }
            else
            {
                技能栏 = 内置技能栏.GetChild(1);
            }
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                index = 技能栏.GetChild(0).GetComponent<SkillSlot>().Senditem(skillManager, skillSlots.Count);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                index = 技能栏.GetChild(1).GetComponent<SkillSlot>().Senditem(skillManager, skillSlots.Count);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                index = 技能栏.GetChild(2).GetComponent<SkillSlot>().Senditem(skillManager, skillSlots.Count);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                index = 技能栏.GetChild(3).GetComponent<SkillSlot>().Senditem(skillManager, skillSlots.Count);

            }


        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // BagOpen toggles, so Q opens a closed bag as well as closing an open one. A dragged
            // item is put back into its slot according to pickedItem.type.
            BagOpen(false);
            if (ItemManager.Instance.IsPickedItem )
            {
                PickedItem pickedItem = GameObject.Find("Canvas/PickedItem").GetComponent<PickedItem>();
                
                switch (pickedItem.type)
                {
                    case 1:
                       
                        pickedItem.slot.GetComponent<Slot>().StoreItem(
                            pickedItem.gameObject.GetComponent<ItemUI>().Item);
                        
                        break;
                    case 2:
                        
                        pickedItem.slot.GetComponent<EqumentSlot>().StoreItem(
                            pickedItem.gameObject.GetComponent<ItemUI>().Item);
                        Player player = this.player.GetComponent<Player>();
                        List<int> values = new List<int>();
                        wupin equipment = (wupin)pickedItem.gameObject.GetComponent<ItemUI>().Item;
                        Inventory inventory = new Inventory();
                        values = inventory.Ct(equipment);
                        // For equipment, the values from Inventory.Ct are handed to
                        // ChangeAttributes together with a combiner that adds two numbers.
                        pickedItem.slot.GetComponent<EqumentSlot>().ChangeAttributes(player, values, equipment,(first, second) => {
                            return first + second;
                        }, false);
                        break;
                    case 3:
                        pickedItem.slot.GetComponent<SkillSlot>().StoreItem(
                            pickedItem.gameObject.GetComponent<ItemUI>().Item);
                        ItemUI pickedItemUi = pickedItem.gameObject.GetComponent<ItemUI>();
                        Weizhi = pickedItem.slot.GetComponent<SkillSlot>().Weizhi;
                        外置技能栏 = pickedItem.slot.GetComponent<SkillSlot>().外置技能栏;
                        默认技能栏外貌 = pickedItem.slot.GetComponent<SkillSlot>().默认技能栏外貌;
                        // The outer bar cell is found by the slot's Weizhi name, and its first
                        // child's ItemUI is set to show the returned skill at scale 1.
                        Transform cell =TransformHelper.FindChild(外置技能栏, $"{Weizhi}");
                        if(默认技能栏外貌 == null)
                        {
                            默认技能栏外貌 = cell.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite;
                        }
                        cell.GetChild(0).GetComponent<ItemUI>().SetItem(pickedItemUi.Item, pickedItemUi.num);
                        cell.GetChild(0).GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                        break;
                    case 4:
                        pickedItem.slot.GetComponent<SlotForWep>().StoreItem(
                            pickedItem.gameObject.GetComponent<ItemUI>().Item);
                        break;
                }

                // This runs after the switch, so the dragged item is cleared even when
                // pickedItem.type matches no case.
                ItemManager.Instance.RemoveItem();

            }
        }
        // isWork takes the first slot's current visibility. Slots in the first half get the
        // opposite and those in the second half get that value. Example: with 8 slots and slot 0
        // visible, slots 0-3 hide and 4-7 show.
        if (Input.GetKeyDown(KeyCode.Tab))
        {
            this.isWork = skillPanal.transform.GetChild(0).gameObject.activeSelf;
            for (int i = 0; i < skillSlots.Count; i ++)
            {
                if (i < skillSlots.Count/2)
                {
                    skillSlots[i].SetActive(!isWork);
                }
                else
                {
                    skillSlots[i].SetActive(isWork);
                }
            }
        }
        // Non-Scope skills fire at once and freeze movement through isSkilled. Scope skills
        // instead activate the Selector child, set up with this controller, the skill system and
        // the id.
        if (index != -1)
        {
            if(SkillHelper.FindById(this.transform, index) !=null)
            {
                if (SkillHelper.FindById(this.transform, index).attackType != Skill.SkillAttackType.Scope)
                {
                    skillSystem.AttackUseSkill(index);
                    isSkilled = true;
                }
                else
                {
                    GameObject selector = transform.Find("Selector").GetComponent<SelecterMovement>().gameObject;
                    selector.GetComponent<SelecterMovement>().Init(this, this.GetComponent<CharacterSkillSystem>(), index);
                    selector.SetActive(true);
                }
            }

        }
    }

    /// <summary>
    /// The bag's children and alpha follow the first child's state before the toggle. When closing
    /// with something colliding, Box.Instence.GetItem(CDI) runs and the box alpha goes to 0; when
    /// opening with OpenBox and a collision, the box alpha becomes 1.
    /// </summary>
    private void BagOpen(bool OpenBox)
    {
        BagIsWork = bag.GetChild(0).gameObject.activeSelf;
        for (int i = 0; i < bag.childCount; i++)
        {
            bag.GetChild(i).gameObject.SetActive(!BagIsWork);
        }
        toolTip.Hide();
        bag.GetComponent<CanvasGroup>().alpha = BagIsWork ? 0 : 1;
        if (OpenBox || BagIsWork)
        {
            if (CDI.Collision != null)
            {
                if (BagIsWork)
                {
                    Box.Instence.GetItem(CDI);
                }
                for (int i = 0; i < bag.childCount; i++)
                {
                    bag.GetChild(i).gameObject.SetActive(!BagIsWork);
                }

                box.GetComponent<CanvasGroup>().alpha = BagIsWork ? 0 : 1;
            }
        }
    }
    void EndAttack()
    {
        
        anim.SetInteger("attack", 0);
    }
        private void FixedUpdate()
    {
        // Velocity is set from moveDir on every physics step, so a zero moveDir stops the player
        // at once.
        rb.velocity = moveDir * player.runSpeed;

        // 衝刺按下
        if (isDashButtonDown)
        {
            // 選一個距離
            float dashDistance = 1f;

            // 計算一個位置
            Vector2 dashPosition = (Vector2)transform.position + lastMoveDir * dashDistance;

            // 從現在位置發射一個射線檢查前面是否有牆壁
            RaycastHit2D hitWall = Physics2D.Raycast(transform.position, lastMoveDir, dashDistance, dashLayerMask);

            // If the 1-unit ray hits something on dashLayerMask, the dash ends at the hit point.
            // Example: with a wall 0.4 units ahead, the body moves 0.4.
            if (hitWall.collider != null)
            {
                dashPosition = hitWall.point;
            }

            ShowIsMove(2);
            // The flag is cleared after one step, so each Space press gives exactly one
            // MovePosition.
            rb.MovePosition(dashPosition);

            // 轉為正常狀態
            isDashButtonDown = false;
        }
    }

    /// <summary>
    /// 刺, 挥, 上挥, 拳 and 轮 each spawn the prefab of that name at their anchor transform through
    /// justAttack.
    /// </summary>
    public void 刺(int damage)
    {
        justAttack("刺", damage, 刺位置);
    }
    public void 挥(int damage)
    {
        justAttack("挥", damage, 挥位置);
    }

    public void 上挥(int damage)
    {
        justAttack("上挥", damage, 挥位置);
    }

    public void 拳(int damage)
    {
        justAttack("拳", damage, 拳位置);
    }

    public void 轮(int damage)
    {
        justAttack("轮", damage, 轮位置);
    }

    /// <summary>
    /// Loads the prefab called name, puts it at obj and flips its sprite when it lands to the right
    /// of the player. obj must be set, because its position is read directly.
    /// </summary>
    private void justAttack(string name, int damage, Transform obj = null)
    {
        GameObject attack = GameObject.Instantiate(ResourceManager.Load<GameObject>(name));
        attack.transform.position = obj.position;
        if (this.transform.position.x < attack.transform.position.x)
        {
            attack.GetComponent<SpriteRenderer>().flipX = true;
        }
        attack.SetActive(true);
    }

    /// <summary>
    /// Spawns the same 刺 prefab at 刺位置, exactly as 刺 does.
    /// </summary>
    public void 太刀刺(int damage)
    {
        justAttack("刺", damage,刺位置);
    }

    public void AttackStopYOO(string name)
    {
        anim.SetBool(name, false);

    }

    /// <summary>
    /// Velocity is ten times runSpeed, with x reduced to its sign and y keeping its size. Example:
    /// dir (0.3, 0.5) with runSpeed 10 gives (100, 50).
    /// </summary>
    void  fungun(Vector2 dir)
    {
        rb.velocity = new Vector2((dir.x > 0 ? 1: dir.x < 0 ? -1 : 0) * player.runSpeed*10,  dir.y * player.runSpeed *10);
    }
    /// <summary>
    /// After 0.01 s, runSpeed is set to 10.
    /// </summary>
    IEnumerator StopFungun()
    {
        yield return new WaitForSeconds(0.01f);
        player.runSpeed = 10;
    }

    /// <summary>
    /// FixedUpdate overwrites this velocity from moveDir on the next physics step.
    /// </summary>
    public void Walk(Vector2 dir)
    {
        rb.velocity = new Vector2(dir.x * player.runSpeed, dir.y * player.runSpeed);
    }
    /// <summary>
    /// While isSkilled is set, Update freezes movement and skips attack and skill input until
    /// EndSkill runs.
    /// </summary>
    public void StartSkill()
    {
        isSkilled = true;
    }
    /// <summary>
    /// Clears both skill animator flags and isSkilled, and starts SkillColling so the number keys
    /// stay off for 0.5 s. A dash calls this too.
    /// </summary>
    public void EndSkill()
    {
        StartCoroutine(SkillColling());
        anim.SetBool("快发技能", false);
        anim.SetBool("慢发技能", false);
        isSkilled = false;

    }

    bool canBlink = true;
    bool canSkill = true;
    IEnumerator BlinkColling()
    {
        canBlink = false;
            yield return new WaitForSeconds(冲刺缓冲时间);
            canBlink = true;

    }
    IEnumerator SkillColling()
    {
        canSkill = false;
        yield return new WaitForSeconds(0.5f);
        canSkill = true;

    }
}

/// <summary>
/// Toggles helmet and armour sprites on Space. From horizontal input it mirrors child sprites and
/// shows only the weapon child on the moving side.
/// </summary>
public class ceshi : MonoBehaviour
{
    private Skill.IAttackSelector selector;
    private Skill.SkillData skill;
    Sprite helmetSprite;
    Sprite armourSprite;
    Sprite bodySprite;
    SpriteRenderer helmetRenderer;
    SpriteRenderer armourRenderer;
    string nowWeapon;
    string notWeapon;
    void Start()
    {
        selector = new Skill.CircleAttackSelector();
        skill = new Skill.SkillData();
        skill.skillAttackDistance = 1;
        skill.attackType = Skill.SkillAttackType.Bullet;
        // weapon-l starts shown and weapon-r hidden. Children with those names must exist, or
        // Update throws when Transform.Find returns null.
        nowWeapon = weapon + "l";
        notWeapon = weapon + "r";
        armourRenderer = transform.Find("body/Eorselet").gameObject.GetComponent<SpriteRenderer>();
        helmetRenderer = transform.Find("hand/Helmet").gameObject.GetComponent<SpriteRenderer>();
        helmetSprite = UnityEngine.Resources.Load<Sprite>("Img/盔-03");
        Debug.Log(helmetSprite);
        armourSprite = UnityEngine.Resources.Load<Sprite>("Img/身-02");
        bodySprite = UnityEngine.Resources.Load<Sprite>("Img/体");
        Debug.Log(armourSprite);
    }

    // Update is called once per frame
    string weapon = "weapon-";
    void Update()
    {
        float x = Input.GetAxis("Horizontal");
        float y = Input.GetAxis("Vertical");

        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Each press switches between the loaded sprite and none; any other sprite already
            // assigned is replaced by the loaded one.
            if (helmetRenderer.sprite == helmetSprite)
            {
                helmetRenderer.sprite = null;
            }
            else
            {
                helmetRenderer.sprite = helmetSprite;
            }
            if (armourRenderer.sprite == armourSprite)
            {
                armourRenderer.sprite = null;
            }
            else
            {
                armourRenderer.sprite = armourSprite;
            }
        }
        // Positive x shows weapon-r and sets flipX; negative x does the reverse; zero keeps the
        // previous side.
        if (x > 0)
        {
            nowWeapon = weapon + "r";
            notWeapon = weapon + "l";
            SetFilp(transform, true);
        }
        if (x < 0)
        {
            nowWeapon = weapon + "l";
            notWeapon = weapon + "r";
            SetFilp(transform, false);

        }
        transform.Find(notWeapon).gameObject.SetActive(false);
        transform.Find(nowWeapon).gameObject.SetActive(true);
    }

    /// <summary>
    /// Walks all descendants depth-first and sets flipX on every SpriteRenderer not tagged Weapon.
    /// The recursion happens before the tag check, so a Weapon-tagged child's own children are
    /// still flipped.
    /// </summary>
    private void SetFilp(Transform trs, bool filp)
    {
        for (int i = 0; i < trs.childCount; i++)
        {
            if (trs.GetChild(i).childCount != 0)
            {
                SetFilp(trs.GetChild(i), filp);
            }

            if (trs.GetChild(i).GetComponent<SpriteRenderer>() != null)
            {
                if (trs.GetChild(i).CompareTag("Weapon"))
                {
                    continue;
                }
                trs.GetChild(i).GetComponent<SpriteRenderer>().flipX = filp;
            }
        }
    }



}
