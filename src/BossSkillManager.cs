/*
 * Holds a public SkillData array and has no behaviour of its own.
 */
using Skill;
using UnityEngine;

public class BossSkillManager : MonoBehaviour
{
    public SkillData[] skills;
}
