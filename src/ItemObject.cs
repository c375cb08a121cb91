/*
 * Base asset type for inventory items. PlayerInventory stacks and removes them by amount.
 * Subclasses override OnUse to give an item an effect.
 */
using UnityEngine;

public abstract class ItemObject : ScriptableObject
{
    public string itemName;
    /// <summary>
    /// One pick-up adds this many units to the inventory entry.
    /// </summary>
    public uint amount;
    public Sprite sprite;
    public bool isUsable;
    protected PlayerInventory itemManager;

    public void InitItem(string _itemName, PlayerInventory _itemManager, Sprite _sprite, bool _isUsable)
    {
        this.itemName = _itemName;
        itemManager = _itemManager;
        this.sprite = _sprite;
        this.isUsable = _isUsable;
    }

    public virtual void OnUse()
    {
    }
}
