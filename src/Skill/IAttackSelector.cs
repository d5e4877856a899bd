/*
 * Contract for picking target objects from skill data and a transform.
 */
using UnityEngine;

namespace Skill
{
    public interface IAttackSelector
    {
        GameObject[] SelectTarget(SkillData skillData, Transform skillTransform);
    }
}
