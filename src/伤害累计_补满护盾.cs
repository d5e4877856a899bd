/*
 * Adds each reported value to a running total; once the cap is reached, it clears the total and
 * refills the parent Player's shield.
 */
using UnityEngine;
using UINS = UnityEngine.UI;

public class 伤害累计_补满护盾 : SuitActionedScript
{
    private Player player;
    private int 累计伤害;
    [SerializeField] private int 累计伤害上限 = 100;
    private void OnEnable()
    {
        累计伤害 = 0;
        player = transform.parent.GetComponent<Player>();
    }

    private void OnDisable()
    {
        
    }

    public override void 更新数据(int value)
    {
        累计伤害 += value;
        // With the cap at 100, inputs 60 then 50 give 110. The extra 10 is discarded when the
        // total resets to 0.
        if (累计伤害 >= 累计伤害上限)
        {
            累计伤害 = 0;
            player.Shield = (int)player.realShield;
        }
    }
}
