/*
 * Shows dialogue, a timed message and the inventory through serialized UI references, exposed as a
 * static instance. DisplayTextBox disables movement and interaction and hooks NextLine to the
 * Interact press. Each later press shows the next line, and after the last one NextLine hides the
 * box, unhooks itself, restores input and invokes the caller's event. DisplayMessage is a
 * coroutine and does nothing until started, and DisplayInventory rewrites every slot from an
 * index-keyed dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public static UIManager instance;
    [SerializeField] private GameObject textBox;
    [SerializeField] private Text nameText;
    [SerializeField] private Text lineText;
    [SerializeField] private Text messageText;
    [SerializeField] private float messageSeconds = 2f;
    [SerializeField] private GameObject inventoryPanel;
    [SerializeField] private Text[] slotTexts;
    [SerializeField] private Image[] slotImages;
    [SerializeField] private Button[] slotButtons;

    private string[] lines;
    private int currentLine;
    private UnityEvent onFinished;

    private void Awake()
    {
        instance = this;
    }

    public void DisplayTextBox(string[] _lines, string _name, UnityEvent _onFinished)
    {
        lines = _lines;
        currentLine = 0;
        onFinished = _onFinished;
        nameText.text = _name;
        // _lines needs at least one entry, since lines[0] throws on an empty array.
        lineText.text = lines[0];
        textBox.SetActive(true);
        PlayerControls _controls = PlayerMovement.instance.playerControls;
        _controls.Player.MoveHorizontal.Disable();
        _controls.Player.MoveVertical.Disable();
        // Interaction stays off until NextLine closes the box, so presses meanwhile only page
        // through the lines.
        PlayerMovement.instance.GetComponent<InteractorBase>().CanInteract = false;
        // Added while the opening press is being handled, so that press does not also skip the first line.
        _controls.Player.Interact.started += NextLine;
    }

    private void NextLine(InputAction.CallbackContext ctx)
    {
        if (++currentLine < lines.Length)
        {
            lineText.text = lines[currentLine];
            return;
        }

        textBox.SetActive(false);
        PlayerMovement.instance.playerControls.Player.Interact.started -= NextLine;
        PlayerMovement.instance.EnablePlayerInput();
        PlayerMovement.instance.GetComponent<InteractorBase>().CanInteract = true;
        // Runs only after input is restored, and _onFinished must not be null.
        onFinished.Invoke();
    }

    public IEnumerator DisplayMessage(string _message)
    {
        messageText.text = _message;
        messageText.gameObject.SetActive(true);
        yield return new WaitForSeconds(messageSeconds);
        // Each call hides the text when its own wait ends, even if a later message has replaced it
        // meanwhile.
        messageText.gameObject.SetActive(false);
    }

    public void DisplayInventory(Dictionary<int, (ItemObject, int)> _items)
    {
        inventoryPanel.SetActive(true);
        // Slots are counted by slotTexts, so slotImages and slotButtons must be at least as long,
        // and dictionary keys outside that range are not shown.
        for (int i = 0; i < slotTexts.Length; i++)
        {
            // An empty slot shows nothing; a usable item's button uses it.
            bool _filled = _items.TryGetValue(i, out (ItemObject, int) _entry);
            slotTexts[i].text = _filled ? _entry.Item1.itemName + " x" + _entry.Item2 : "";
            slotImages[i].sprite = _filled ? _entry.Item1.sprite : null;
            // Cleared on every refresh, so a slot never keeps an earlier item's OnUse.
            slotButtons[i].onClick.RemoveAllListeners();
            if (_filled && _entry.Item1.isUsable)
            {
                slotButtons[i].onClick.AddListener(_entry.Item1.OnUse);
            }
        }
    }

    public void CloseInventory()
    {
        inventoryPanel.SetActive(false);
    }
}
