/*
 * Slows, then freezes, live Enemy, Boss or Elite colliders that stay within Distance. Each frame
 * it first ages the enemies it tracks and drops stale ones, then scans the circle to add or
 * advance enemies. A per-enemy Monster record holds seconds spent in range (inCr) and seconds
 * spent away or frozen (outCr). An enemy gets a slow every frame it is in range and unfrozen, and
 * a freeze after 5 s in range.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UINS = UnityEngine.UI;
using Skill;

public class 冰冻光环 : SuitActionedScript
{
    private Skill.FrozenBuff frozenBuff;
    private Skill.RetardBuff retardBuff;
    private Dictionary<EntityStatus, Monster> 影响怪物列表;
    [SerializeField] private float Distance = 3;
    private void OnEnable()
    {
        影响怪物列表 = new Dictionary<EntityStatus, Monster>();
        frozenBuff = new FrozenBuff(BuffContinuousType.Common);
        retardBuff = new RetardBuff(BuffContinuousType.Common);
    }

    private void OnDisable()
    {
        影响怪物列表 = null;
    }

    // Update is called once per frame
    void Update()
    {
        // The loop walks a copy of the keys so entries can be removed during it. Destroyed enemies
        // compare equal to null under Unity's Object equality and are dropped.
        if(影响怪物列表.Count > 0)
        {
            foreach(EntityStatus enemy in new List<EntityStatus>(影响怪物列表.Keys))
            {
                if(enemy != null)
                {
                    // Enemies that are out of range or already frozen accrue outCr. After more
                    // than 5 s their entry is removed, so a frozen enemy is later re-added as a
                    // new entry and the cycle starts again.
                    if(Vector2.Distance(transform.position, enemy.transform.position) > Distance || 影响怪物列表[enemy].isFrozen)
                    {
                        影响怪物列表[enemy].SetOutCr(影响怪物列表[enemy].outCr + Time.deltaTime);
                        if(影响怪物列表[enemy].outCr > 5f)
                        {
                            影响怪物列表.Remove(enemy);
                        }
                    }
                }
                else
                {
                    影响怪物列表.Remove(enemy);
                }
            }
        }
        Collider2D[] sei = Physics2D.OverlapCircleAll(transform.position, Distance);
        if (sei == null || sei.Length == 0) return;
        var target = ArrayHelper.FindAll(sei,(Collider2D c) =>
        {
            // Only colliders with one of the three tags and HP above 0 count; GetComponent assumes
            // each such collider carries an EntityStatus.
            return Array.IndexOf(new string[] { "Enemy", "Boss", "Elite"}, c.tag) >= 0 && c.gameObject.GetComponent<EntityStatus>().HP > 0;
        });
        if (target == null || target.Length == 0) return;
        foreach(Collider2D coll in target)
        {
            var enemy = coll.GetComponent<EntityStatus>();
            if(!影响怪物列表.ContainsKey(enemy))
            {
                // First contact only records the enemy, with inCr set to this frame's deltaTime;
                // slowing starts on its next frame in range.
                影响怪物列表.Add(enemy, new Monster(enemy, false, Time.deltaTime, 0));
            }
            else
            {
                if(!影响怪物列表[enemy].isFrozen)
                {
                    // Coming back into range clears time away. Only unfrozen enemies accrue inCr,
                    // and the slow is reapplied every frame.
                    if(影响怪物列表[enemy].outCr > 0)
                    {
                        影响怪物列表[enemy].SetOutCr(0);
                    }
                    影响怪物列表[enemy].SetInCr(影响怪物列表[enemy].inCr + Time.deltaTime);
                    enemy.GetComponent<Skill.BuffManager>().AddBuff(new RetardBuff(BuffContinuousType.Common), null, 0, 5);
                }
                // At 60 fps, inCr reaches 5 after about 300 frames in range; then the freeze is
                // applied and isFrozen is set.
                if(影响怪物列表[enemy].inCr >= 5f)
                {
                    enemy.GetComponent<Skill.BuffManager>().AddBuff(new FrozenBuff(BuffContinuousType.Common), null, 0, 5);
                    影响怪物列表[enemy].SetIsFrozen(true);
                }
            }
        }
        
    }

    /// <summary>
    /// Mutable timer record per tracked enemy, changed in place through the setters so dictionary
    /// entries never need replacing.
    /// </summary>
    private class Monster
    {
        public EntityStatus enemy;
        public bool isFrozen;
        public float inCr;
        public float outCr;
        public Monster(EntityStatus en, bool fr, float ic, float oc)
        {
            enemy = en;
            isFrozen = fr;
            inCr = ic;
            outCr = oc;
        }
        public void SetIsFrozen(bool fr)
        {
            isFrozen = fr;
        }
        public void SetOutCr(float oc)
        {
            outCr = oc;
        }
        public void SetInCr(float ic)
        {
            inCr = ic;
        }
    }
}
