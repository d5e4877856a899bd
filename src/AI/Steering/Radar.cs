/*
 * Finds nearby objects by tag: every object tagged neighborTag is fetched, then only those
 * strictly within scanRadius of the given position are kept.
 */
using System;
using UnityEngine;
namespace AI.Steering
{

    [Serializable]
    public class Radar
    {
        /// <summary>
        /// The caller's own object is also returned when it carries this tag and scanRadius is
        /// positive.
        /// </summary>
        public string neighborTag = "neighbor";

        public float scanRadius = 10;

        /// <summary>
        /// 扫描范围内的相邻对象
        /// </summary>
        /// <param name="selfPosition">自己的位置</param>
        /// <returns>相邻对象列表</returns>
        public GameObject[] SanNeighbors(Vector3 selfPosition)
        {
            //扫描所有名为neighbor的对象
            GameObject[] neighbors = GameObject.FindGameObjectsWithTag(neighborTag);
            //用Lambda表达式的谓词委托预搜索出一个新数组
            return Array.FindAll(neighbors, go => Vector3.Distance(go.transform.position, selfPosition) < scanRadius);
        }
    }

}
