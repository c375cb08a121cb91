/*
 * On interaction it tries to put its item into PlayerInventory. If accepted, it fires OnPickUp,
 * shows a message and destroys itself. If refused, it shows an inventory-full message and stays in
 * the world.
 */
using UnityEngine;
using UnityEngine.Events;

public class PickUpObject : MonoBehaviour, IInteractable
{
    public bool CanInteract { get => m_CanInteract; set => m_CanInteract = value; }
    [SerializeField]
    private PickUpItem pickUpItem;
    public UnityEvent OnPickUp;
    private bool m_CanInteract = true;


    public void OnInteract(InteractorBase _interactor)
    {
        if (PlayerInventory.instance.AddItem(pickUpItem)) {
            OnPickUp.Invoke();
            string displayString = "Picked up " + pickUpItem.itemName + "!";
            // DisplayMessage is a coroutine, so it is started on UIManager, which keeps running
            // after this object is destroyed.
            UIManager.instance.StartCoroutine(UIManager.instance.DisplayMessage(displayString));
            Destroy(gameObject);
        } else
        {
            UIManager.instance.StartCoroutine(UIManager.instance.DisplayMessage("Inventory is full! You should finish some quests to empty your pockets."));
        }
       
    }
}
