/*
 * Singleton inventory mapping slot numbers to an item and its count. AddItem stacks onto an
 * existing entry or takes a free slot. RemoveItem subtracts. ToggleInventory opens or closes the
 * UI and disables movement and interact input while it is open.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerInventory : MonoBehaviour
{
    public static PlayerInventory instance;
    [SerializeField]
    private int inventorySize;
    private Dictionary<int, (ItemObject, int)> inventoryItems;
    private PlayerControls playerControls;
    private bool isOpen;
    private AudioSource audioSource;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A second inventory destroys its whole GameObject, keeping the first instance.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        inventoryItems = new Dictionary<int, (ItemObject, int)>();
        // PlayerMovement.instance must exist before this Start, and an AudioSource is expected on
        // this object.
        playerControls = PlayerMovement.instance.playerControls;
        playerControls.Player.ToggleInventory.started += ctx => ToggleInventory();
    }

    public bool AddItem(ItemObject _item)
    {
        // The full check comes first, so a full inventory refuses even an item it already holds.
        if (inventorySize == inventoryItems.Count)
        {
            return false;
        }

        foreach (KeyValuePair<int, (ItemObject, int)> inventoryEntry in inventoryItems) // Add amount to existing key if present
        {
            // Items match by reference to the same asset. Holding 5 and adding an item with amount
            // 3 gives 8.
            if (inventoryEntry.Value.Item1 == _item)
            {
                inventoryItems[inventoryEntry.Key] = (_item, inventoryItems[inventoryEntry.Key].Item2 + (int)_item.amount);
                audioSource.Play();
                return true;
            }
        }
        
        // Slots run 0 to inventorySize - 1; the lowest free one is handed out.
        for (int i = 0; i < inventorySize; i++) // Create new key
        {
            if (!inventoryItems.ContainsKey(i))
            {
                inventoryItems.Add(i, (_item, (int)_item.amount));
                audioSource.Play();
                return true;
            }
        }
        return false;
    }

    public bool RemoveItem(ItemObject _item)
    {
        // Takes one pick-up's amount off the item's entry; the slot is freed once none is left.
        if (!inventoryItems.Values.Any(x => x.Item1 == _item))
        {
            return false;
        }

        // Each item is stored at most once, so the first match is its only slot.
        int _key = inventoryItems.FirstOrDefault(x => x.Value.Item1 == _item).Key;
        // Holding 5 and removing amount 2 leaves 3. Holding 2 and removing 2 is not greater, so
        // the slot is freed.
        if (inventoryItems[_key].Item2 > _item.amount)
        {
            inventoryItems[_key] = (_item, inventoryItems[_key].Item2 - (int)_item.amount);
            return true;
        }
        inventoryItems.Remove(_key);
        return true;
    }
    
    public Dictionary<int, (ItemObject, int)> GetInventory()
    {
        // Returns the live dictionary, so callers see and can change the stored entries.
        return inventoryItems;
    }

    public void ToggleInventory()
    {
        if (isOpen)
        {
            playerControls.Player.MoveHorizontal.Enable();
            playerControls.Player.MoveVertical.Enable();
            playerControls.Player.Interact.Enable();
            // Closing restores movement and interact input, and also calls PlayerMovement's
            // EnablePlayerInput.
            UIManager.instance.CloseInventory();
            PlayerMovement.instance.EnablePlayerInput();
        }
        else
        {
            playerControls.Player.MoveHorizontal.Disable();
            playerControls.Player.MoveVertical.Disable();
            playerControls.Player.Interact.Disable();
            // The UI receives the same dictionary the inventory holds.
            UIManager.instance.DisplayInventory(inventoryItems);
        }
        isOpen = !isOpen;
    }
}
