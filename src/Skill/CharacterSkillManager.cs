/*
 * Holds a character's skills and turns them into live skill objects. PrepareSkill loads the prefab
 * for the requested id when its name differs from the one cached at the same index in
 * loadedPrefabNames, then returns that skill's data. GenerateSkill spawns the prefab from the
 * GameObjectPool at the given position, hands it the data through SkillDeployer, and deploys and
 * schedules its return unless it is a Bullet. Start fills the cache, so PrepareSkill needs Start
 * to have run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    public class CharacterSkillManager : MonoBehaviour
    {

        public SkillData[] skills;

        /// <summary>
        /// Runs parallel to skills by index. Changing a skill's prefab name, for example through
        /// Init, makes the next PrepareSkill for that id reload it.
        /// </summary>
        private List<string> loadedPrefabNames = new List<string>();

        public Vector3 SelecterPosition = Vector3.zero;


        public SkillData PrepareSkill(int id)
        {
            for (int i = 0; i < skills.Length; i++)
            {
                // Indexes loadedPrefabNames by i, so skills may hold at most the 10 entries that
                // Start adds.
                if (!skills[i].skillPrefabName.Equals(loadedPrefabNames[i]))
                {
                    // Only the requested skill is loaded; other stale entries wait until their own
                    // id is asked for.
                    if (skills[i].skillID == id)
                    {
                        InitSkill(skills[i]);
                        loadedPrefabNames[i] = skills[i].skillPrefabName;
                    }
                }
            }


            SkillData data = ArrayHelper.Find(skills, s => s.skillID == id);
            // Both branches return the lookup's result as it is.
            if (data != null)
            {
                return data;
            }
            else
            {
                return null;
            }

        }

        public void Init(int id, string skillAnimationName, float skillAttackAngle, float skillAttackDistance,
          float skillDamage, float skillDamageInterval, float skillDurationTime, string skillPrefabName,
          SkillAttackType attackType, string damageMode, string[] targetTags, float aimPoint, int summonCount,
                int summonNum, int SummonType, float summonInterval, string Attribute)
        {
            // id is used both as the array index and as the new skillID, so the two must match.
            skills[id].Init(id, skillAnimationName, skillAttackAngle, skillAttackDistance, skillDamage, skillDamageInterval,
                skillDurationTime, skillPrefabName, attackType, damageMode, targetTags, aimPoint, summonCount,
                summonNum, SummonType, summonInterval, Attribute);
        }
        public void Init(int id, SkillData skill, string damageMode)
        {
            // Copies fields from another skill, but its damage modes come from the given string.
            skills[id].Init(id, skill, damageMode);
        }

        public void GenerateSkill(SkillData data, Vector3 selectorPosition)
        {
            // 这一句才是真正产生技能 
            GameObject skillObject = MonoSingleton<GameObjectPool>.instance.CreateObject(data.skillPrefabName, data.skillPrefab, selectorPosition, transform.rotation, null);
            // The pooled prefab must carry a SkillDeployer.
            SkillDeployer skillDeployer = skillObject.GetComponent<SkillDeployer>();
            skillDeployer.SkillData = data;

            // Bullet skills are neither deployed nor returned to the pool here.
            if (data.attackType != SkillAttackType.Bullet)
            {
                skillDeployer.DeploySkill();
                // The object goes back to the pool after skillDurationTime.
                MonoSingleton<GameObjectPool>.instance.CollectObject(skillObject, data.skillDurationTime);
            }
        }

        private void Start()
        {
            for (int i = 0; i < 10; i++)
            {
                // Empty strings never equal a real prefab name, so each skill loads on its first
                // PrepareSkill.
                loadedPrefabNames.Add(string.Empty);
            }
        }

        private void InitSkill(SkillData data)
        {

            data.skillPrefab = ResourceManager.Load<GameObject>(data.skillPrefabName);
            // SelforSelector returns this owner as the skill's target.
            data.skillOwner = gameObject;
        }
    }
}
