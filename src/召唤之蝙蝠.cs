/*
 * Drives one summoned bat: it follows its summoner until a tagged enemy enters its trigger, then
 * chases that enemy. Update decides the mode and handles contact, and FixedUpdate applies velocity
 * for that mode. On reaching the target it deals damage, adds the returned amount to the
 * summoner's HP, and asks its manager to destroy it.
 */
using System.Collections.Generic;
using UnityEngine;

public class 召唤之蝙蝠 : MonoBehaviour
{
    private 召唤蝙蝠 manager;
    private EntityStatus target;
    [SerializeField] private List<string> targetTaps = new List<string>() {"Enemy", "Elite", "Boss" };
    [SerializeField] private float FollowDistance = 1;
    [SerializeField] private int attackDamage = 10;
    [SerializeField] private float Speed = 10;

    private Transform targetTran;
    private Rigidbody2D RB;
    private Transform Summoner;
    private Transform ThisTrans;
    private bool IsFollow;
    private bool IsAttack;

    // Start is called before the first frame update
    void Start()
    {
        ThisTrans = transform;
        RB = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// This must run before the first Update, because Update and FixedUpdate dereference Summoner
    /// and manager without checks.
    /// </summary>
    public void InitThis(召唤蝙蝠 manager, Transform summoner)
    {
        this.manager = manager;
        Summoner = summoner;
        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // A lost target, cleared on trigger exit or destroyed, ends attack mode and hands control
        // back to the follow logic.
        if(target == null)
        {
            IsAttack = false;
        }
        // Contact radius is 0.5. The first item of OnDamage's result is added to the summoner's
        // HP, then the bat removes itself through the manager.
        if(target != null && Vector2.Distance(ThisTrans.position, target.transform.position) < 0.5)
        {
            var health = target.OnDamage(attackDamage, null, "Physics", 1).Item1;
            Summoner.GetComponent<EntityStatus>().HP += health;
            manager.DestroySummoned(gameObject);
        }

        if (IsAttack)
        {
            return;
        }
        // Beyond FollowDistance the bat chases the summoner. Within it, IsFollow is false and
        // FixedUpdate leaves the velocity as it was.
        if(Vector2.Distance(ThisTrans.position, Summoner.position) > FollowDistance)
        {
            IsFollow = true;
            return;
        }
        IsFollow = false;
    }
    /// <summary>
    /// Attack mode takes priority over following.
    /// </summary>
    private void FixedUpdate()
    {
        if(IsAttack)
        {
            // The target transform is set when a target is found; it is cached here only if none
            // was set.
            if (targetTran == null)
            {
                targetTran = target.transform;
            }
            ChaseTarget(targetTran);
            return;
        }
        if(IsFollow)
        {
            ChaseTarget(Summoner);
        }
    }

    /// <summary>
    /// Each axis moves at full Speed toward the target by sign alone. With Speed 10, a diagonal
    /// chase runs at about 14.1 units per second, and an axis that already matches stays still.
    /// </summary>
    private void ChaseTarget(Transform targ)
    {
        float X = ThisTrans.position.x;
        float Y = ThisTrans.position.y;
        float TargX = targ.position.x;
        float TargY = targ.position.y;
        float x;
        if (X > TargX)
        {
            x = -1;
        }
        else if (X < TargX)
        {
            x = 1;
        }
        else
        {
            x = 0;
        }
        float y;
        if (Y > TargY)
        {
            y = -1;
        }
        else if (Y < TargY)
        {
            y = 1;
        }
        else
        {
            y = 0;
        }
        LookAtTarget(targ);
        RB.velocity = new Vector2(x * Speed, y * Speed);
    }

    /// <summary>
    /// The sprite is flipped when the target is to the right or level on x.
    /// </summary>
    private void LookAtTarget(Transform targ)
    {
        if (targ.position.x >= ThisTrans.position.x)
        {
            GetComponent<SpriteRenderer>().flipX = true;
            return;
        }
        GetComponent<SpriteRenderer>().flipX = false;
    }

    /// <summary>
    /// Any collider whose tag is in targetTaps becomes the target, replacing an earlier one.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        string tag = collision.tag;
        foreach(string ta in targetTaps)
        {
            if(ta.Equals(tag))
            {
                IsAttack = true;
                target = collision.GetComponent<EntityStatus>();
                targetTran = collision.transform;
            }
        }
    }

    /// <summary>
    /// Only the current target leaving clears it; Update resets IsAttack on the next frame.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        EntityStatus eStatus = collision.GetComponent<EntityStatus>();
        if (eStatus != null && eStatus == target)
        {
            target = null;
        }
    }

}
