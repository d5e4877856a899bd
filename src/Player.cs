/*
 * Tracks the player's shield and health. Damage is reduced by Defence, adjusted by suit events,
 * then taken from Shield before HP. Each hit that gets through restarts a coroutine that waits
 * five one-second ticks and then refills the shield by 10 per second up to realShield. Update
 * clamps both values every frame and starts regeneration when the shield is below full and no
 * countdown runs. At zero HP, Dead reloads a scene and resets the level to 8.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : EntityStatus
{
    /// <summary>
    /// Null means no countdown is running; Update, StartShieldReply and OnDamage all test or
    /// replace this handle.
    /// </summary>
    private Coroutine shieldReplyCountDown;
    private Coroutine startShieldReply;
    private int shieldReplyNowTime;
    [SerializeField]
    private RandomMap rm;
    public bool 传送中;
    [SerializeField]
    private GameObject 黑屏;
    [SerializeField]
    private Transform BruiseShow;
    public float Speed = 0.5f;
    private int ShieldReplyTime = 5;
    public WeaponType weaponType = WeaponType.剑;
    public enum WeaponType
    {
        非武器, 枪, 拳, 剑, 太刀
    }
    public override void Dead()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene("Anim2d");
        PlayerPrefs.SetInt("LV", 8);
        rm.Lv = 8;
        HP = MaxHP;
        rm.DrawMap();
        黑屏.SetActive(true);
    }
    public override void InitEntity(Vector2 pos)
    {
        base.InitEntity(pos);
        Camera.main.GetComponent<CameraFollow>().InitCamera(transform);
        Debug.Log(transform.rotation);
    }

    IEnumerator StartShieldReply()
    {
        yield return new WaitForSeconds(0.3f);

        // If a countdown started during the 0.3 second wait, this stops the handle last stored in
        // startShieldReply instead of starting a second countdown.
        if (shieldReplyCountDown == null)
        {
            shieldReplyCountDown = StartCoroutine(ShieldReplyCountDown());
        }
        else
        {
            StopCoroutine(startShieldReply);
        }
    }
    IEnumerator ShieldReplyCountDown()
    {
        shieldReplyNowTime = ShieldReplyTime;
        while (shieldReplyNowTime > 0)
        {
            yield return new WaitForSeconds(1f);
            shieldReplyNowTime--;
        }
        shieldReplyNowTime = 0;
        // Refills in steps of 10 and tops off exactly at the end: with Shield 3 and realShield 25
        // the values go 13, 23, then 25.
        while (Shield < realShield)
        {
            yield return new WaitForSeconds(1f);
            if (Shield < realShield - 10)
            {
                Shield += 10;
            }
            else
            {
                Shield += (int)realShield - Shield;
            }
        }
        if (shieldReplyCountDown != null)
        {
            StopCoroutine(shieldReplyCountDown);
            shieldReplyCountDown = null;

        }
    }

    void Update()
    {
        if (Shield < 0)
        {
            Shield = 0;
        }
        else if (Shield > realShield)
        {
            Shield = (int)realShield;
        }

        if (HP < 0)
        {
            HP = 0;
        }
        else if (HP > MaxHP)
        {
            HP = MaxHP;
        }

        if (shieldReplyCountDown == null && Shield < realShield)
        {
            startShieldReply = StartCoroutine(StartShieldReply());
        }
    }
    public override void KillTheEnemy(Transform victim, EntityStatus es)
    {
        MonoSingleton<EventManager>.instance.ReleaseSuitEvent(SuitEventType.KillEnemyEvent, transform, victim);
        MonoSingleton<MesManager>.instance.Check(new TaskEventArgs() { id = es.RoleName, amount = 1 });
    }
    protected override void 掉落物品()
    {

    }
    /// <summary>
    /// Item1 is the damage left after the shield when the shield breaks, or the whole amount when
    /// the shield absorbs it. Item2 is true only when this hit kills the player.
    /// </summary>
    public override (int, bool) OnDamage(int damageVal, Transform aggressor = null, string Attributes = "Physics", int dynamics = 1)
    {
        Aggressor = aggressor;
        damageVal -= Defence;
        if (damageVal < 0)
        {
            damageVal = 0;
        }


        // Suit effects may change the amount and can push it below zero again, in which case the
        // check below returns (0, false).
        damageVal = MonoSingleton<EventManager>.instance.ReleaseSuitEvent(SuitEventType.OnDamageEvent, this.transform, aggressor, damageVal, Attributes).Item1;
       
        CreateHurmNumber(damageVal);


        if (damageVal <= 0)
        {
            return (0, false);
        }


        if (damageVal > 0)
        {
            // Restarting on every hit means regeneration only begins after five full seconds of
            // scaled time without taking damage.
            if (shieldReplyCountDown != null)
            {
                StopCoroutine(shieldReplyCountDown);
            }
            shieldReplyCountDown = StartCoroutine(ShieldReplyCountDown());
            if (damageVal <= Shield)
            {
                Shield -= damageVal;
            }
            else
            {
                damageVal -= Shield;
                Shield -= Shield;
                HP -= damageVal;
                // Wound overlays depend on the part of the hit that reached HP. With MaxHP 100, 30
                // damage and Shield 10, HP loses 20; that is over 10 and at most 25, so MinorWound
                // shows. Anything above 25 shows SevereWound.
                if (damageVal > MaxHP * 0.1)
                {
                    if (damageVal <= MaxHP * 0.25)
                    {
                        BruiseShow.Find("MinorWound").gameObject.SetActive(true);
                    }
                    else
                    {
                        BruiseShow.Find("SevereWound").gameObject.SetActive(true);
                    }
                }
                if (HP <= 0)
                {
                    Time.timeScale = 1;
                    Dead();
                    return (damageVal, true);
                }
            }
        }
        return (damageVal, false);
    }


}
