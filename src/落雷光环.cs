/*
 * Every 3 seconds after enable, it strikes one random live Enemy, Boss or Elite within Distance
 * with Electricity damage credited to the parent transform.
 */
using UnityEngine;
using UINS = UnityEngine.UI;
using System;

public class 落雷光环 : SuitActionedScript
{
    [SerializeField] private float Distance = 3;
    [SerializeField] private int DamageValue = 10;
    private float 落雷缓冲 = 3;
    private float 落雷缓冲时间;

    private void OnEnable()
    {
        落雷缓冲时间 = 落雷缓冲;
    }

    private void OnDisable()
    {
        
    }

    void Update()
    {
        落雷缓冲时间 -= Time.deltaTime;
        // The timer resets before the scan, so an empty scan still waits a full 3 s.
        if (落雷缓冲时间 <= 0)
        {
            落雷缓冲时间 = 落雷缓冲;
            Collider2D[] sei = Physics2D.OverlapCircleAll(transform.position, Distance);
            if (sei == null || sei.Length == 0) return;
            var target = ArrayHelper.FindAll(sei, (Collider2D c) =>
            {
                return Array.IndexOf(new string[] { "Enemy", "Boss", "Elite" }, c.tag) >= 0
                && c.gameObject.GetComponent<EntityStatus>().HP > 0;
            });
            if (target == null || target.Length == 0) return;
            // The integer Range excludes its upper bound, so the index runs from 0 to Length-1;
            // with 4 targets, each has a 1 in 4 chance.
            target[UnityEngine.Random.Range(0, target.Length)].GetComponent<EntityStatus>().OnDamage(DamageValue, transform.parent, "Electricity", 1);
        }
    }
}
