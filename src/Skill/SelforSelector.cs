/*
 * Returns the skill's owner, set by CharacterSkillManager.InitSkill, as the only target.
 */
using UnityEngine;

namespace Skill
{
    public class SelforSelector : IAttackSelector
    {
        public GameObject[] SelectTarget(SkillData skillData, Transform skillTransform)
        {
            return new GameObject[] { skillData.skillOwner.gameObject };
        }
    }
}
