/*
 * Runs a fire-rain spell. BeginSkill stores a rectangle, the target, the caster and the skill
 * data, then starts a coroutine. While both sides live, the coroutine spawns pooled fire objects
 * in bursts at random points inside the rectangle.
 */
using Skill;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireMaster : MonoBehaviour
{
    float MinX;
    float MinY;
    float MaxX;
    float MaxY;
    GameObject Target;
    GameObject Owner;
    GameObject SkillPrefab;
    SkillData skill;

    public void BeginSkill(float minX, float minY, float maxX, float maxY, 
        GameObject target, GameObject owner, SkillData skill, GameObject skillPrefab)
    {
        MinX = minX;
        MinY = minY;
        MaxX = maxX;
        MaxY = maxY;
        Target = target;
        Owner = owner;
        this.skill = skill;
        SkillPrefab = skillPrefab;

        StartCoroutine(RainOfFire());
    }

    // 法术释放火焰
    private IEnumerator RainOfFire()
    {
        //当敌我都存活时
        while(Target.transform.GetComponent<EntityStatus>().HP > 0 &&
            Owner.transform.GetComponent<EntityStatus>().HP > 0 )
        {
            // One burst is six fires 0.1 s apart, followed by a 3 s pause, so a cycle lasts about
            // 3.6 s. HP is checked only between bursts.
            for(int i = 0; i < 6; ++i)
            {
                yield return new WaitForSeconds(0.1f);
                float x = UnityEngine.Random.Range(MinX, MaxX);
                float y = UnityEngine.Random.Range(MinY, MaxY);
                // The pool key is the skill's prefab name, and every fire receives the same
                // SkillData to deal damage from.
                GameObject effect = MonoSingleton<GameObjectPool>.instance
                                    .CreateObject(skill.skillPrefabName, SkillPrefab,
                                    new Vector2(x, y), transform.rotation);
                effect.GetComponent<FireRain>().BeginSkill(skill);
            }
            yield return new WaitForSeconds(3);
        }
    }

    List<GameObject> FireRains = new List<GameObject>(); 

    private void Update()
    {
    }
}
