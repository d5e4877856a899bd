using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 箱子的内容: the ids of the items a chest holds.
/// </summary>
public class neirong : MonoBehaviour
{
    public List<int> NR = new List<int>();
}
