/*
 * Stores a summon's skill data and start and end points, and sets the animator's "Lv" from the
 * skill level. BeganSummon spawns a "TemSkillSummoner" at the stored start point and passes it the
 * data and target point. InitSummonManager needs the Animator fetched in Start, so it must be
 * called after Start.
 */
using UnityEngine;

namespace Skill
{

    public class EnemySSManager : MonoBehaviour
    {

        private Vector3 thisPoint;
        private Vector3 targetPoint;
        private SkillData skillData;
        private Animator anim;

        private void Start()
        {
            anim = GetComponent<Animator>();
        }

        public void BeganSummon()
        {
            GameObject summoner = Instantiate(ResourceManager.Load<GameObject>("TemSkillSummoner"));
            summoner.transform.position = thisPoint;
            // Reads whatever InitSummonManager stored last.
            summoner.GetComponent<SkillSummoner>().InitSummoner(skillData, targetPoint);
        }
        public void DestroyManager()
        {
            // Destroys only this component; the GameObject stays.
            Destroy(this);
        }

        public void InitSummonManager(SkillData skill, Vector3 thisPoint, Vector3 targetPoint)
        {
            skillData = skill;
            this.thisPoint = thisPoint;
            this.targetPoint = targetPoint;
            // anim is null until Start has run.
            anim.SetInteger("Lv", skillData.skillLevel);
        }
    }
}
