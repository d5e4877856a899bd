/*
 * Starts summon skills at the mouse. The mouse is turned into a world point at z 0, and
 * FindTargetPoint moves that to a spot BulletHP units from this object toward it. A
 * "TemSkillSummoner" deployer is created there, shifted by firstPoint on x. The chosen Summoners
 * entry and the raw mouse point are then passed to InitSummoner. BeSummon takes a 1-based id,
 * while BeganSummon uses skillID directly as an index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Skill
{
    //召唤的简易类
    public class TemSummonManager : MonoBehaviour
    {
        public float BulletHP = 1.5f;

        Vector3 targetPoint = new Vector3();

        //存储技能生成的参数
        [System.Serializable]
        public class Summoners
        {
            public int summonCount = 1; //一次召唤的数量
            public float aimPoint;//射击的距离
            public GameObject SummonTarget; //召唤的目标
            public int SummonType;//召唤方式 1.单体射击 2.自身射击
            public float time;//间隔时间。
            public float firstPoint;
        }
        public List<Summoners> Summonerses;
        
        //技能生成
        public void BeSummon(int id,Transform owner)
        {            
            // id is 1-based: with 3 entries, ids 1 to 3 pass and become indexes 0 to 2.
            if (id <= Summonerses.Count)
            {
                id--;
                targetPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                targetPoint.z = 0;
                targetPoint = FindTargetPoint(targetPoint);
                GameObject deployer = Instantiate(ResourceManager.Load<GameObject>("TemSkillSummoner"));
                deployer.transform.position = targetPoint + new Vector3(Summonerses[id].firstPoint, 0, 0);//部分预制排列
                // Recomputed because targetPoint now holds the offset spawn point; the deployer
                // aims at the actual mouse position.
                targetPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                targetPoint.z = 0;
                deployer.GetComponent<TemMultipleSkillDeployer>().InitSummoner(Summonerses[id].summonCount,Summonerses[id].SummonType
                    ,Summonerses[id].SummonTarget,targetPoint,Summonerses[id].aimPoint,Summonerses[id].time);
            }
        }
        public void BeganSummon(SkillData skillData)
        {
            // skillID is already an index here: with 3 entries, 0 to 2 pass.
            if (skillData.skillID < Summonerses.Count)
            {
                targetPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                targetPoint.z = 0;
                targetPoint = FindTargetPoint(targetPoint);
                GameObject deployer = Instantiate(ResourceManager.Load<GameObject>("TemSkillSummoner"));
                deployer.transform.position = targetPoint+new Vector3(Summonerses[skillData.skillID].firstPoint,0,0);//部分预制排列
                targetPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                targetPoint.z = 0;
                deployer.GetComponent<TemMultipleSkillDeployer>().InitSummoner(Summonerses[skillData.skillID].summonCount, Summonerses[skillData.skillID].SummonType
                    , Summonerses[skillData.skillID].SummonTarget, targetPoint, Summonerses[skillData.skillID].aimPoint, Summonerses[skillData.skillID].time);

            }
        }
        //沿目标方向偏移固定距离得到生成点
        Vector3 FindTargetPoint(Vector3 point)
        {
            var tem = Vector3.zero;
            var distance = Vector3.Distance(transform.position, point);
            var direction = (point - transform.position).normalized;
            // BulletHP is used as the distance: with a value of 1.5 and the mouse 10 units to the
            // right, the point lands 1.5 units right of this object. A mouse point exactly on this
            // object normalizes to zero and returns the object's own position.
            var coord = BulletHP;
            return direction * coord + transform.position;
        }
    }
}
