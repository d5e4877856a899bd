/// <summary>
/// 背包: the player's bag panel.
/// </summary>
public class knapsack : Inventory
{
    private static knapsack _instence;

    /// <summary>
    /// Found by the name "KnaspickPanal" on first use; it must be active then.
    /// </summary>
    public static knapsack Instence
    {
        get
        {
            if (_instence == null)
            {
                _instence = UnityEngine.GameObject.Find("KnaspickPanal").GetComponent<knapsack>();
            }
            return _instence;
        }
    }
}
