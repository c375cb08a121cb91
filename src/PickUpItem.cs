/*
 * Pick-up item asset tagged with one of three kinds.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Items/PickUp Item")]
public class PickUpItem : ItemObject
{
    public enum PickUpItemTypes { Garbage, Instruments, Beenie }

    public PickUpItemTypes pickUpItem;
}
