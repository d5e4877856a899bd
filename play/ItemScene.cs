using System.Collections.Generic;
using UnityEngine;

namespace Play
{
    public static partial class Scenes
    {
        /// <summary>
        /// A chest in each room's 箱子: tag 箱子, a trigger collider that the player's CollisionDetection sees, and
        /// neirong with the IDs of the items it holds (room k: two of scroll k, the piece 1003 + k, and the pieces of
        /// the sets 十字军 and 三级).
        /// </summary>
        static partial void BuildItems(World w)
        {
            for (int k = 1; k <= w.roomList.Count; k++)
            {
                GameObject chest = Make("宝箱", w.roomList[k - 1].transform.Find("箱子").gameObject, new Vector2(-3 * Cell, 3 * Cell),
                    typeof(BoxCollider2D), typeof(neirong));
                chest.tag = "箱子";
                BoxCollider2D trigger = chest.GetComponent<BoxCollider2D>();
                trigger.isTrigger = true;
                trigger.size = new Vector2(0.4f, 0.4f);
                chest.GetComponent<neirong>().NR = new List<int> { k, k, 1003 + k, 1013, 1014, 1015, 1016 };
            }
        }
    }
}
