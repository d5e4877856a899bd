/*
 * Fills a lookup from ids 1 to 9 to description strings ending in the amount n, with rich-text
 * colour and size tags on ids 4 to 7. Zd can run only once per instance, because Dictionary.Add
 * throws on an existing key.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dic : MonoBehaviour
{
    public Dictionary<int, string> CommonDictionary = new Dictionary<int, string>();

    public void Zd(int n)
    {
        CommonDictionary.Add(1, "攻击力增加" + n);
        CommonDictionary.Add(2, "防御力增加" + n);
        CommonDictionary.Add(3, "技能伤害增加" + n);
        CommonDictionary.Add(4, "<color=blue><size=20>冰</size></color>属性增加" + n);
        CommonDictionary.Add(5, "<color=red><size=20>火</size></color>属性增加" + n);
        CommonDictionary.Add(6, "<color=#1FFBFF><size=20>风</size></color>属性增加" + n);
        CommonDictionary.Add(7, "<color=yellow><size=20>电</size></color>属性增加" + n);
        CommonDictionary.Add(8, "血量增加" + n);
        CommonDictionary.Add(9, "护盾增加" + n);
    }
}
