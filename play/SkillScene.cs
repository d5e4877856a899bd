using Skill;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// The player's side of skills and buffs: the clips of the skill animations (the cast at OnAttack, then the
        /// end of the skill), and the buffs that S impacts and bosses put on the player, shown on its "Buffs" child.
        /// </summary>
        static partial void BuildSkills(World w)
        {
            Animator anim = w.player.GetComponent<Animator>();
            Clips.Add(anim, "瞬发技能", true, 0.2f, (0.1f, "OnAttack", null), (0.2f, "EndSkill", null), (0.2f, "AttackStopYOO", "瞬发技能"));
            Clips.Add(anim, "快发技能", true, 0.4f, (0.2f, "OnAttack", null), (0.4f, "EndSkill", null));
            Clips.Add(anim, "慢发技能", true, 0.6f, (0.4f, "OnAttack", null), (0.6f, "EndSkill", null));

            GameObject buffs = Make("Buffs", w.player, typeof(SpriteRenderer));
            Set(w.player.AddComponent<BuffManager>(), "效态显示器", buffs.GetComponent<SpriteRenderer>());
        }
    }
}
