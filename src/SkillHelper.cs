/*
 * Fetches the skill under id from a transform's CharacterSkillManager.
 */
using Skill;
using UnityEngine;

public static class SkillHelper
{
    public static SkillData FindById(Transform trans,int id)
    {
        return trans.GetComponent<CharacterSkillManager>().skills[id];
    }
}
