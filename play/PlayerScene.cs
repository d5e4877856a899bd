/*
 * Wires up the player's controls and the UI they drive. BuildPlayerControls adds attack points and
 * one weapon object under 手 for each entry of Weapons. It then adds an AttackManager and a
 * PlayerAspectManager that both receive lists built in the Weapons order, along with the body's
 * SpriteResolvers, the suit scripts (disabled) and four empty skills. After that come the skill
 * bars, bag, equipment panel, box panel, dragged item, tooltip, discard dialog and task panels,
 * and it ends by handing PlayerInputController references to most of these. The helpers below each
 * make one item look or one slot, all sharing the ItemUI prefab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Skill;
using UnityEngine;
using UnityEngine.Experimental.U2D.Animation;
using UnityEngine.UI;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// Index i in this array, in the weapon object list and in the aspect list refers to the
        /// same weapon, since all three are filled in this order.
        /// </summary>
        static readonly Player.WeaponType[] Weapons = { Player.WeaponType.剑, Player.WeaponType.枪, Player.WeaponType.拳, Player.WeaponType.太刀 };

        /// <summary>A SkillData as the inspector makes it: empty strings and lists, not nulls.</summary>
        internal static SkillData NewSkillData() => new SkillData
        {
            skillPrefabName = "", skillAnimationName = "", skillHitFxName = "", Attribute = "", damageMode = new List<DamageMode>()
        };

        /// <summary>The player's controller and what it reads: weapons, looks, skills, the bag and the bars.</summary>
        static void BuildPlayerControls(World w)
        {
            GameObject p = w.player;
            Player player = p.GetComponent<Player>();
            Make("Move", p, new Vector2(0.2f, -0.2f));
            // The selector starts hidden.
            Make("Selector", p, typeof(SpriteRenderer), typeof(SelecterMovement)).SetActive(false);
            // In front of the player, whose art faces left (local -x; a mouse on the right turns it 180° about y).
            GameObject 刺位置 = Make("刺位置", p, new Vector2(-0.5f, 0));
            // 拳位置 and 轮位置 are not among the 攻击位点 below; they are handed to PlayerInputController
            // at the end.
            GameObject 拳位置 = Make("拳位置", p, new Vector2(-0.35f, 0));
            GameObject 挥位置 = Make("挥位置", p, new Vector2(-0.4f, 0.1f));
            GameObject 轮位置 = Make("轮位置", p, new Vector2(0, 0));

            GameObject hand = Make("手", p);
            var attacks = new List<GameObject>();
            var aspects = new List<PlayerAspect>();
            foreach (Player.WeaponType type in Weapons)
            {
                // Only 枪 gets 枪攻击; 剑, 拳 and 太刀 all use 剑攻击, with 拳 set apart by its prefab names.
                Type attack = type == Player.WeaponType.枪 ? typeof(枪攻击) : typeof(剑攻击);
                GameObject weapon = Make(type.ToString(), hand, typeof(SpriteRenderer), typeof(Animator), attack, typeof(SpriteResolver), typeof(PlayerAspect), typeof(武器旋转));
                // Each weapon rotates toward the hand's transform.
                Set(weapon.GetComponent<武器旋转>(), "targetTransform", hand.transform);
                Set(weapon.GetComponent<PlayerAspect>(), "武器外貌管理器列表", new List<SpriteResolver> { weapon.GetComponent<SpriteResolver>() });
                BaseAttack a = (BaseAttack)weapon.GetComponent(attack);
                // The lists are indexed by combo step. Step 3, for example, attacks from 刺位置 at
                // speed 4 with weight 2 and spawns 刺, or 轮 for 拳. These names match the hit
                // prefabs registered under Prefabs/Attack.
                Set(a, ("玩家信息", player), ("攻击段数", new List<int> { 0, 0, 0 }),
                    ("攻击位点", new List<Transform> { 挥位置.transform, 挥位置.transform, 刺位置.transform }),
                    ("攻击速度", new List<float> { 3, 3, 4 }), ("攻击权重", new List<int> { 1, 1, 2 }),
                    ("攻击预制体名称", type == Player.WeaponType.拳 ? new List<string> { "拳", "拳", "轮" } : new List<string> { "挥", "上挥", "刺" }));
                Animator anim = weapon.GetComponent<Animator>();
                // One clip per combo step: the attack parameter's value 1, 2 or 3 starts a 0.4
                // clip whose event calls 开始攻击 at 0.1 with argument 0.3.
                for (int step = 1; step <= 3; step++) Clips.Add(anim, "attack", step, 0.4f, (0.1f, "开始攻击", 0.3f));
                // Every weapon starts inactive.
                weapon.SetActive(false);
                attacks.Add(weapon);
                aspects.Add(weapon.GetComponent<PlayerAspect>());
            }

            AttackManager am = p.AddComponent<AttackManager>();
            // Both queues are in Weapons order, so a weapon type and its object share an index.
            Set(am, ("攻击武器类型队列", Weapons.ToList()), ("攻击武器队列", attacks));

            var body = new List<SpriteResolver>();
            foreach (string part in new[] { "头", "身", "左手", "右手", "左脚", "右脚", "武器外观", "盾" })
            {
                SpriteResolver r = Make(part, p, typeof(SpriteRenderer), typeof(SpriteResolver)).GetComponent<SpriteResolver>();
                // Each part's category is its own name, with an empty label to start.
                r.SetCategoryAndLabel(part, "");
                body.Add(r);
            }
            // PlayerAspectManager is looked up by name in Player's assembly, the same way
            // BossScene adds FireBossSkillTwo.
            Component looks = p.AddComponent(typeof(Player).Assembly.GetType("PlayerAspectManager"));
            // aspects is in Weapons order too, matching the weapon type queue passed beside it.
            Set(looks, ("PlayerBody", body), ("DefultAspect", new List<string> { "默认头", "默认身体", "默认剑", "空手" }), ("AM", am),
                ("攻击武器类型队列", Weapons.ToList()), ("攻击武器队列", aspects));

            GameObject auras = Make("装备效果脚本", p, typeof(冰冻光环), typeof(烈焰光环), typeof(落雷光环), typeof(盾满回血), typeof(伤害累计_补满护盾));
            // Every SuitActionedScript on this object is disabled at start.
            foreach (Behaviour aura in auras.GetComponents<SuitActionedScript>()) aura.enabled = false;
            p.AddComponent<SuitEquipment>();
            p.AddComponent<CharacterSkillSystem>();
            // The player gets four empty skills, at indices 0 to 3.
            p.GetComponent<CharacterSkillManager>().skills = Enumerable.Range(0, 4).Select(i => NewSkillData()).ToArray();
            p.AddComponent<CollisionDetection>();
            PlayerInputController pic = p.AddComponent<PlayerInputController>();

            GameObject canvas = w.canvas;
            GameObject dash = Make("冲刺缓冲", canvas, typeof(RectTransform), typeof(Image), typeof(冲刺缓冲));
            GameObject itemUI = Prefabs.ItemUI;
            GameObject outer = Make("外置技能栏", canvas, typeof(RectTransform));
            // One outer cell for each SkillSlot.weizhi value, named after it and holding an item
            // look.
            foreach (SkillSlot.weizhi cell in Enum.GetValues(typeof(SkillSlot.weizhi)))
                ItemUIObject(Make("ItemUI", Make(cell.ToString(), outer, typeof(RectTransform), typeof(Image)), typeof(RectTransform), typeof(Image)));
            GameObject skills = Make("SkillPanal", canvas, typeof(RectTransform), typeof(SkilPanal));
            for (int bar = 0; bar < 2; bar++)
            {
                GameObject half = Make("技能栏" + (bar + 1), skills, typeof(RectTransform));
                for (int i = 0; i < 4; i++)
                {
                    // Slots are numbered across both bars: bar 1, i 2 gives 技能格7 with Weizhi 6,
                    // and each slot takes only scrolls.
                    SkillSlot slot = Make("技能格" + (bar * 4 + i + 1), half, typeof(RectTransform), typeof(Image), typeof(SkillSlot)).GetComponent<SkillSlot>();
                    Make("底", slot.gameObject, typeof(RectTransform), typeof(Image));
                    slot.ItemPrefab = itemUI;
                    slot.Weizhi = (SkillSlot.weizhi)(bar * 4 + i);
                    slot.外置技能栏 = outer.transform;
                    slot.type = Item.ItemType.Scroll;
                }
            }

            GameObject bag = Make("KnaspickPanal", canvas, typeof(RectTransform), typeof(CanvasGroup), typeof(knapsack));
            GameObject grid = Make("格子", bag, typeof(RectTransform));
            // 12 general slots, then 4 weapon slots, all in one grid.
            for (int i = 0; i < 12; i++) BagSlot(grid, "格" + (i + 1), typeof(Slot), itemUI);
            for (int i = 0; i < 4; i++) BagSlot(grid, "武器格" + (i + 1), typeof(SlotForWep), itemUI);
            GameObject character = Make("Charater", bag, typeof(RectTransform), typeof(CharaterPanal));
            GameObject equip = Make("装备", character, typeof(RectTransform));
            EquipSlot(equip, "weaponSlot", Equipment.EquipmentType.weapon, itemUI);
            GameObject others = Make("其余装备", equip, typeof(RectTransform));
            EquipSlot(others, "helmetSlot", Equipment.EquipmentType.helmet, itemUI);
            EquipSlot(others, "armorSlot", Equipment.EquipmentType.armor, itemUI);
            EquipSlot(others, "shieldSlot", Equipment.EquipmentType.shield, itemUI);
            EquipSlot(others, "necklaceSlot", Equipment.EquipmentType.necklace, itemUI);
            EquipSlot(others, "ringSlot", Equipment.EquipmentType.ring, itemUI);

            GameObject box = Make("BoxPanal", canvas, typeof(RectTransform), typeof(CanvasGroup), typeof(Box));
            // The box panel exists from the start but is invisible at alpha 0.
            box.GetComponent<CanvasGroup>().alpha = 0;
            Make("标题", box, typeof(RectTransform), typeof(Text));
            for (int i = 0; i < 8; i++) BagSlot(box, "箱格" + (i + 1), typeof(Slot), itemUI);

            GameObject picked = ItemUIObject(Make("PickedItem", canvas, typeof(RectTransform), typeof(Image)));
            picked.AddComponent<PickedItem>();
            GameObject tip = Make("ToolTip", canvas, typeof(RectTransform), typeof(Image), typeof(ToolTip));
            Make("Text", tip, typeof(RectTransform), typeof(Text));
            GameObject discard = Make("丢弃", canvas, typeof(RectTransform), typeof(Image));
            GameObject taskBar = Make("玩家任务栏", canvas, typeof(RectTransform));
            GameObject taskPanel = Make("任务面板", canvas, typeof(RectTransform));

            ItemManager items = w.itemManager.AddComponent<ItemManager>();
            items.game = discard;
            items.PickItem = picked;
            foreach (string answer in new[] { "Yes", "No" })
            {
                Button b = Make(answer, discard, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
                // Casting Yes to Action gives the conditional a delegate type, so No converts to
                // it as well.
                b.onClick.AddListener(answer == "Yes" ? (Action)items.Yes : items.No);
            }
            // The discard dialog and both task panels start hidden.
            discard.SetActive(false);
            taskBar.SetActive(false);
            taskPanel.SetActive(false);

            Set(pic, ("AM", am), ("bag", bag.transform), ("box", box.transform), ("IME", items), ("toolTip", tip.GetComponent<ToolTip>()),
                ("冲刺缓冲", dash.GetComponent<冲刺缓冲>()), ("玩家任务栏", taskBar), ("任务面板", taskPanel), ("内置技能栏", skills.transform));
            pic.刺位置 = 刺位置.transform;
            pic.拳位置 = 拳位置.transform;
            pic.挥位置 = 挥位置.transform;
            pic.轮位置 = 轮位置.transform;
            pic.anim = p.GetComponent<Animator>();
            // The dash mask holds only the Wall layer: 1 << 8 = 256.
            pic.dashLayerMask = 1 << Wall;
            // The roll clip has no events; it only lasts 0.3.
            Clips.Add(p.GetComponent<Animator>(), "滚", true, 0.3f);
        }

        /// <summary>An item's look: an Image with ItemUI and the count Text below it.</summary>
        internal static GameObject ItemUIObject(GameObject go)
        {
            go.AddComponent<ItemUI>();
            // The count Text is made as a child of the item look.
            Make("Text", go, typeof(RectTransform), typeof(Text));
            return go;
        }

        /// <summary>A bag slot: child 0 is the amount field (hidden), an item sits at child 1.</summary>
        static void BagSlot(GameObject parent, string name, Type kind, GameObject itemUI)
        {
            GameObject slot = Make(name, parent, typeof(RectTransform), typeof(Image), kind);
            Set(slot.GetComponent(kind), "ItemPrefab", itemUI);
            GameObject field = Make("数量", slot, typeof(RectTransform), typeof(InputField));
            // Ending an edit in the amount field sends pickitem to the slot, so any component of
            // the slot that has that method runs it.
            field.GetComponent<InputField>().onEndEdit.AddListener(text => slot.SendMessage("pickitem"));
            field.SetActive(false);
        }

        /// <summary>An equipment slot of the character panel: its item sits at child 0.</summary>
        static void EquipSlot(GameObject parent, string name, Equipment.EquipmentType type, GameObject itemUI)
        {
            // Unlike BagSlot, an equipment slot gets no amount field.
            EqumentSlot slot = Make(name, parent, typeof(RectTransform), typeof(Image), typeof(EqumentSlot)).GetComponent<EqumentSlot>();
            slot.equipmentType = type;
            slot.ItemPrefab = itemUI;
        }
    }
}
