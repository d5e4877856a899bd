/*
 * Gathers every scene object with one of the skill's target tags and keeps those that lie within
 * skillAttackDistance. They must also be within half of skillAttackAngle of the skill transform's
 * right direction, and still alive. For example, an angle of 90 accepts targets up to 45 degrees
 * either side. The result is an array that may be empty, never null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    public class SectorAttackSelector : IAttackSelector
    {
        public GameObject[] SelectTarget(SkillData skillData, Transform skillTransform)
        {
            var allTargetsInMyTags = new List<GameObject>();

            // 先找到所有的标签的物体
            for (var i = 0; i < skillData.skillAttackTargetTags.Length; i++)
            {
                // A tag listed twice adds its objects twice.
                allTargetsInMyTags.AddRange(GameObject.FindGameObjectsWithTag(skillData.skillAttackTargetTags[i]));
            }

            // 这个方法找到的物体，筛选出范围内的
            allTargetsInMyTags = allTargetsInMyTags.FindAll(t => Vector3.Distance(t.transform.position, skillTransform.position) <= skillData.skillAttackDistance
            && Vector2.Angle(skillTransform.right, t.transform.position - skillTransform.position) <= skillData.skillAttackAngle / 2f);

            // Each candidate must carry EntityStatus; dead ones are dropped.
            allTargetsInMyTags = allTargetsInMyTags.FindAll(t => t.GetComponent<EntityStatus>().HP > 0);

            return allTargetsInMyTags.ToArray();
        }
    }
}
