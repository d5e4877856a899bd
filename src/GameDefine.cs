/*
 * Holds shared constants: scene names, Resources paths for the player and enemy prefabs, enemy
 * counts, animation state names and the names of blocking wall objects, plus a four-way facing
 * enum.
 */
using UnityEngine;
public class GameDefine
{
    /// <summary>
    /// The four directions a character can face.
    /// </summary>
    public enum LookWith
    {
        Face_Up,
        Face_Down,
        Face_Left,
        Face_Right,
    }
    //场景名字
    public const string startScene = "";
    public const string Ceshi = "Ceshi";
    //角色路径
    public const string playerPath="Prefabs/Character/Player/Player";
    public const string enemyPath="Prefabs/Character/Enemy/Enemy";
    //怪物数量
    public const int enemy_count=1;
    public const int enemy_max_count=2;
    //动画名字
    public const string animIdle="Idle";
    public const string animRun="Run";
    public const string animDeath="";
    public const string animHit="";
    public const string animJ="";
    public const string animS="";
    public const string animShanbi="";
    //阻挡边界名字
    public const string wallName="Wall";
    public const string wallName0 = "wall";
    //其他
    public const string selected="selected";
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
