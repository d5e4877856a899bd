/*
 * Collects the Slot components under this object on Start.
 */
using UnityEngine;

public class Chest : Inventory
{
    public override void Start()
    {
        SlotList = GetComponentsInChildren<Slot>();
    }
}
