/*
 * While enabled, heals the parent's EntityStatus by RepValue every three seconds whenever its
 * Shield is at or above realShield; the first check runs immediately on enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UINS = UnityEngine.UI;

public class 盾满回血 : SuitActionedScript
{
    [SerializeField] private float Distance = 3;
    [SerializeField] private int RepValue = 10;
    private EntityStatus player;
    private Coroutine _coroutine;
    private void OnEnable()
    {
        if(player == null)
        {
            // Looked up once and cached, so the component must sit under a parent that has an
            // EntityStatus.
            player = transform.parent.GetComponent<EntityStatus>();
        }
        _coroutine = StartCoroutine(开始回血());
    }

    private void OnDisable()
    {
        // Relies on OnEnable having started the coroutine first.
        StopCoroutine(_coroutine);
    }
    IEnumerator 开始回血()
    {
        while (true)
        {
            // Uses <=, so full health still receives RepValue and can exceed MaxHP.
            if(player.Shield >= player.realShield && player.HP <= player.MaxHP)
            {
                player.HP += RepValue;
            }
            yield return new WaitForSeconds(3);
        }
    }
}
