using UnityEngine;
/// <summary>
/// 只用来规范数据
/// 不具备结构性或者确定性 
/// 记录形容类标识
/// </summary>
public class 剑攻击 : BaseAttack
{
}
