/*
 * Gives later calls one scene instance, found lazily at Canvas/PickedItem, holding a picked item's
 * slot object and type number.
 */
using UnityEngine;

public class PickedItem : MonoBehaviour
{
    public GameObject slot { get; set; }
    public int type { get; set; }

    private static PickedItem _instance;
    public static PickedItem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("Canvas/PickedItem").GetComponent<PickedItem>();
            }
            return _instance;
        }
    }
}
