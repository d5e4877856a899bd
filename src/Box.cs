/*
 * Box panel inventory that, on demand, empties every slot holding an item into a list of item IDs,
 * one entry per unit. It hands that list to the neirong component on the object whose trigger the
 * player is in.
 */
using System.Collections.Generic;

public class Box : Inventory
{
    private static Box _instence;

    /// <summary>
    /// Found by object name on first access and cached afterwards.
    /// </summary>
    public static Box Instence
    {
        get
        {
            if (_instence == null)
            {
                _instence = UnityEngine.GameObject.Find("BoxPanal").GetComponent<Box>();
            }
            return _instence;
        }
    }

    public override void Start()
    {

        SlotList = GetComponentsInChildren<Slot>();
        SlotsList = GetComponentsInChildren<SlotForWep>();

        transform.GetChild(0).gameObject.SetActive(false);
    }

    public void GetItem(CollisionDetection CDI)
    {
        var list = new List<int>();

        列表操作(SlotList, list);
        列表操作(SlotsList, list);

        // Relies on CollisionDetection.Collision being set, which happens while the player is
        // inside a box trigger.
        CDI.Collision.transform.GetComponent<neirong>().NR = list;

    }

    /// <summary>
    /// 列表操作
    /// </summary>
    private void 列表操作<T>(T[] thisList, List<int> list) where T : UnityEngine.MonoBehaviour
    {
        foreach (T slot in thisList)
        {
            // A slot counts as filled when it has at least two children; the second child is read
            // as the item.
            if (slot.transform.childCount >= 2)
            {
                var item = slot.transform.GetChild(1);
                Item newitem = item.GetComponent<ItemUI>().Item;
                int NewItemNumber = item.GetComponent<ItemUI>().num;

                if (NewItemNumber == 1)
                {
                    list.Add(newitem.ID);
                }
                else
                {
                    // A stack with num 3 adds the ID three times; num 0 or less adds nothing.
                    for (int j = 0; j < NewItemNumber; j++)
                    {
                        list.Add(newitem.ID);
                    }
                }

                // The item object is destroyed once its IDs are recorded, which empties the slot.
                UnityEngine.Object.Destroy(item.gameObject);
            }
        }
    }
}
