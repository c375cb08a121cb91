/*
 * When OnEvent is called, it swaps the NPCInteractable dialogue on this object for
 * dialogueAfterEvent.
 */
using UnityEngine;

public class DialogueChangePostEvent : MonoBehaviour
{
    [SerializeField]
    private string[] dialogueAfterEvent;

    public void OnEvent()
    {
        GetComponent<NPCInteractable>().SetInteractionText(dialogueAfterEvent);
    }
}
