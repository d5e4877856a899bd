/*
 * Picks the single nearest living collider within a circle of radius skillAttackDistance around
 * the skill whose tag appears in the skill's target tags. It returns null, not an empty array,
 * when nothing qualifies.
 */
using UnityEngine;

namespace Skill
{
    public class CircleAttackSelector : IAttackSelector
    {
        public GameObject[] SelectTarget(SkillData skillData, Transform skillTransform)
        {

            // Only 2D physics colliders are found, so targets need a Collider2D.
            var allTargetsInSectorRange = Physics2D.OverlapCircleAll(skillTransform.position, skillData.skillAttackDistance);
            if (allTargetsInSectorRange == null || allTargetsInSectorRange.Length == 0)
            {
                return null;
            }

            // A tag counts when IndexOf finds it; every matching collider is expected to carry
            // EntityStatus.
            var allTargetsInMyTags = ArrayHelper.FindAll(allTargetsInSectorRange, target => System.Array.IndexOf(skillData.skillAttackTargetTags, target.tag) >= 0
                 && target.gameObject.GetComponent<EntityStatus>().HP > 0);

            if (allTargetsInMyTags == null || allTargetsInMyTags.Length == 0)
            {
                return null;
            }
            // Only the closest target is kept, even when several are in range.
            var nearestCollider = ArrayHelper.Min(allTargetsInMyTags, e => Vector2.Distance(skillTransform.position, e.transform.position));

            return new GameObject[] { nearestCollider.gameObject };
        }
    }
}
