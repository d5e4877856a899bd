/*
 * Short-lived melee hit that damages each enemy it touches once and triggers a shake on hit.
 * InitTemJust supplies the attacker, the attack component, the damage and 攻击权重. OnEnable reads
 * Attacker, so InitTemJust must have run before the object is enabled. OnTriggerEnter2D records
 * living Enemy or Boss objects in 伤害对象集合 as not yet hit, and Update damages each unhit one, marks
 * it hit, and raises 振一哈 so 震一震 nudges the attacker and calls ShackCama. BeDamage is a separate
 * path that directly hits every living tagged enemy within HurtDistance.
 */
using System.Collections.Generic;
using Skill.SkillConfigCreater;
using UnityEngine;

namespace Skill
{
    public class TemJustSkillDeployer : SkillDeployer
    {
        /// <summary>
        /// Keyed by target: false means touched but not yet damaged and true means already hit, so
        /// each target takes damage at most once while entries remain.
        /// </summary>
        private Dictionary<EntityStatus, bool> 伤害对象集合 = new Dictionary<EntityStatus, bool>();
        public float HurtDistance = 0.2f;
        private float DamageNum = 10;
        private string Attribute = "";
        private string[] target = new string[] { "Enemy", "Boss" };
        private bool 振一哈;
        private bool 震了一哈;
        private Transform Attacker;
        private Transform AttackPoint;
        private BaseAttack BAC;
        private int 攻击权重;


        public void InitTemJust(Transform attacker, Transform attackPoint, BaseAttack BAC,float damageNum,int 攻击权重)
        {
            Attacker = attacker;
            AttackPoint = attackPoint;
         
            this.BAC = BAC;
            DamageNum = damageNum;
            this.攻击权重 = 攻击权重;
        }

        private void Update()
        {
            #region 判断伤害触发
            // Loops over a copy of the keys because the loop writes values back into the
            // dictionary, which would break a live enumeration.
            foreach (EntityStatus enemy in new List<EntityStatus>(伤害对象集合.Keys))
            {
                if (伤害对象集合[enemy] == false)
                {
                    var constDamage = (int)DamageNum;
                    // The suit event may change the base damage, and then a random -3 to +3 is
                    // added, since integer Random.Range excludes its upper bound: a base of 10
                    // deals 7 to 13.
                    constDamage = MonoSingleton< EventManager >.instance.ReleaseSuitEvent(SuitEventType.AttackEvent, Attacker, enemy.transform, constDamage,"").Item1;
                    var isKill = enemy.OnDamage(constDamage + Random.Range(-3, 4), Attacker, Attribute,攻击权重).Item2;
                    // A kill is credited back to the attacker's EntityStatus.
                    if (isKill)
                    {
                   
                        //击杀判定
                        Attacker.GetComponent<EntityStatus>().KillTheEnemy(enemy.transform, enemy);
                    }

                    // 振一哈 is raised only while 震了一哈 is false.
                    if (!震了一哈)
                    {
                        振一哈 = true;
                    }
                  
                    伤害对象集合[enemy] = true;


                   
                }
            }
            #endregion
            #region 受击效果
            // Any number of hits in one frame produce a single shake.
            if (振一哈)
            {
                震一震();
            }
            #endregion


        }

        private void 震一震()
        {
           
            // The flag is cleared first, so the shake is consumed even when Attacker is gone.
            振一哈 = false;
            if (Attacker == null)
            {
                return;
            }
            //实现相机震动
            Vector2 v = (Attacker.position - transform.position).normalized * 0.01f;
            // Pushes the attacker 0.01 units away from this hit object; going through Vector2 also
            // sets its z to 0.
            Attacker.position = (Vector2)Attacker.position + v;
            BAC.ShackCama();

        }

        public override void DeploySkill()
        {
            
        }

        private void OnEnable()
        {
            // Points the object along the direction from the mouse's world position to the
            // attacker.
            Vector2 direct = Attacker.position - Camera.main.ScreenToWorldPoint(Input.mousePosition);
            float angle = Mathf.Atan2(direct.y, direct.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }

        public void BeDamage()
        {
            foreach (string t in target)
            {
                foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(t))
                {
                    // Only targets with HP above zero within HurtDistance take damage, always with
                    // the Physics attribute and no random spread, suit event or kill credit.
                    if (enemy.GetComponent<EntityStatus>().HP > 0 && Vector2.Distance(enemy.transform.position, transform.position) <= HurtDistance)
                    {
                        enemy.GetComponent<EntityStatus>().OnDamage((int)DamageNum, Attacker, "Physics");
                    }
                }
            }

        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            foreach (string t in target)
            {
                if (collision.tag.Equals(t))
                {
                    EntityStatus entit = collision.GetComponent<EntityStatus>();
                    // Dead targets and ones already listed are skipped, so a target that leaves
                    // and re-enters is not hit again.
                    if (entit.HP > 0 && 伤害对象集合.ContainsKey(entit) == false)
                    {
                        伤害对象集合.Add(entit, false);
                    }
                }
            }
        }
        /// <summary>
        /// 毁灭攻击
        /// </summary>
        public void DestroyAttack()
        {
            Destroy(gameObject);
        }
        /// <summary>
        /// 停止攻击
        /// </summary>
        public void JustStopAttack()
        {
            // Deactivating keeps 伤害对象集合, so if this object is enabled again it will not hit
            // earlier targets a second time; DestroyAttack removes the object outright.
            gameObject.SetActive(false);
        }
    }
}
