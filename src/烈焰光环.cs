/*
 * Every 3 seconds after enable, it deals Fire damage, credited to the parent transform, to all
 * live Enemy, Boss or Elite colliders within Distance.
 */
using UnityEngine;
using System;

public class 烈焰光环 : SuitActionedScript
{
    [SerializeField] private float Distance = 3;
    [SerializeField] private int DamageValue = 10;
    private float 烈焰缓冲 = 3;
    private float 烈焰缓冲时间;

    private void OnEnable()
    {
        烈焰缓冲时间 = 烈焰缓冲;
    }

    private void OnDisable()
    {
        
    }

    void Update()
    {
        烈焰缓冲时间 -= Time.deltaTime;
        // The timer resets before the scan, so an empty scan still waits a full 3 s, and leftover
        // negative time is dropped.
        if(烈焰缓冲时间 <= 0)
        {
            烈焰缓冲时间 = 烈焰缓冲;
            Collider2D[] sei = Physics2D.OverlapCircleAll(transform.position, Distance);
            if (sei == null || sei.Length == 0) return;
            var target = ArrayHelper.FindAll(sei, (Collider2D c) =>
            {
                return Array.IndexOf(new string[] { "Enemy", "Boss", "Elite" }, c.tag) >= 0
                && c.gameObject.GetComponent<EntityStatus>().HP > 0;
            });
            if (target == null || target.Length == 0) return;
            // An entity with more than one matching collider is damaged once per collider.
            foreach (Collider2D fan in target)
            {
                fan.GetComponent<EntityStatus>().OnDamage(DamageValue, transform.parent, "Fire", 1);
            }
        }
        
    }
}
