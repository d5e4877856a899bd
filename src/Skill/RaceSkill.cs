/*
 * Abstract component carrying a damage-mode string and a SkillData for subclasses.
 */
using UnityEngine;

namespace Skill
{
    public abstract class RaceSkill : MonoBehaviour {

        public string DamageMode;
        public SkillData TheRaceSkill;
        
    }
}
