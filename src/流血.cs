/*
 * While enabled, it deals DamageVal of type "Real" to the parent's EntityStatus at once and then
 * every 刷新时间 seconds (default 2); disabling stops the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class 流血 : MonoBehaviour
{
    [SerializeField] private float 刷新时间 = 2;
    private WaitForSeconds 刷新间隔;
    [SerializeField] private int DamageVal = 10;
    private EntityStatus player;
    private Coroutine _coroutine;
    // Awake is called before the first OnEnable
    void Awake()
    {
        // The wait is built once here, so changing 刷新时间 after Awake has no effect.
        刷新间隔 = new WaitForSeconds(刷新时间);
    }

    private void OnEnable()
    {
        if (player == null)
        {
            player = transform.parent.GetComponent<EntityStatus>();
        }
        _coroutine = StartCoroutine(开始流血());
    }

    private void OnDisable()
    {
        StopCoroutine(_coroutine);
    }

    IEnumerator 开始流血()
    {
        while (true)
        {
            player.OnDamage(DamageVal, null, "Real", 1);
            yield return 刷新间隔;
        }
    }
}
