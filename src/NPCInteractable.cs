/*
 * Makes an NPC talkable. Interacting freezes its NPCController, turns it toward the interactor and
 * opens the dialogue box. OnDialogueFinished is passed along and is hooked in Awake to end the
 * conversation. It needs an NPCController on the same object.
 */
using UnityEngine;
using UnityEngine.Events;

public class NPCInteractable : MonoBehaviour, IInteractable
{
    public bool CanInteract { get => m_CanInteract; set => m_CanInteract = value; }

    [SerializeField]
    private string displayName;
    [SerializeField]
    private string[] interactionText;
    public UnityEvent OnDialogueFinished;
    private bool m_CanInteract = true;
    private NPCController npcController;

    void Awake()
    {
        npcController = GetComponent<NPCController>();
        OnDialogueFinished.AddListener(npcController.ExitConversation);
    }

    public void OnInteract(InteractorBase _interactor)
    {
        npcController.EnterConversation();
        // The NPC faces the interactor; SetAnimators snaps this direction to the nearest of four
        // facings.
        Vector3 _direction = (_interactor.transform.position - transform.position).normalized;
        npcController.SetAnimators(_direction, false);
        UIManager.instance.DisplayTextBox(interactionText, displayName, OnDialogueFinished);
    }

    public void SetInteractionText(string[] _dialogue)
    {
        // Only later interactions show the new lines.
        interactionText = _dialogue;
    }
}
