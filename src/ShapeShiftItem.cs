/*
 * Using this item asks the Shapeshifting singleton to switch to the shape configured on the asset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Items/ShapeShift Item")]
public class ShapeShiftItem : ItemObject
{
    [SerializeField]
    private Shapeshifting.Shapes shape;

    public override void OnUse()
    {
        base.OnUse();
        Shapeshifting.instance.ChangeShape(shape);
    }
}
