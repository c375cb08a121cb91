// The start, doing the engine's part only: it builds the scene in code (what a Unity scene file holds),
// runs frames, turns typed keys into key presses and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Holds the objects the host and the tests inspect. Building one resets the engine's static state,
/// so only the latest Scene is live, and an earlier Scene's objects read as destroyed.
/// </summary>
public class Scene
{
    /// <summary>
    /// The player is on layer 3 and interactables are on 6, so the masks below are 1 &lt;&lt; 3 = 8
    /// for the NPC's playerLayer and 1 &lt;&lt; 6 = 64 for the player's interactor.
    /// </summary>
    const int PlayerLayer = 3, InteractableLayer = 6;
    public GameObject player, camera, npc, textBox, inventoryPanel;
    public GameObject[] shapes, pickUps;
    public Animator[] animators;
    public Text nameText, lineText, message;
    public Text[] slots;

    // Starts a new scene and runs its first frame.
    public Scene()
    {
        // Must come first, because it destroys the previous scene's objects and clears the
        // keyboard, coroutines and game time.
        Engine.NewScene();
        // There are four slots because inventorySize is set to 4 below, and UIManager fills as
        // many slots as there are texts.
        slots = Enumerable.Range(0, 4).Select(i => Make<Text>("Slot")).ToArray();
        // Image and Button go on each slot's own object, which is how Screen and Main find them
        // with GetComponent. All of it is set before the first Frame, so Awake sees filled fields.
        Engine.Set(Make<UIManager>("UI"), ("textBox", textBox = new GameObject("TextBox")), ("nameText", nameText = Make<Text>("Name")),
            ("lineText", lineText = Make<Text>("Line")), ("messageText", message = Make<Text>("Message")),
            ("inventoryPanel", inventoryPanel = new GameObject("Inventory")), ("slotTexts", slots),
            ("slotImages", slots.Select(slot => slot.gameObject.AddComponent<Image>()).ToArray()),
            ("slotButtons", slots.Select(slot => slot.gameObject.AddComponent<Button>()).ToArray()));
        // Hidden at start, since Screen prints a part only while it is active.
        textBox.SetActive(false);
        message.gameObject.SetActive(false);
        inventoryPanel.SetActive(false);

        player = Make<CircleCollider2D>("Player", layer: PlayerLayer).gameObject;
        player.AddComponent<PlayerMovement>();
        Engine.Set(player.AddComponent<Interactor2D>(), ("layers", (LayerMask)(1 << InteractableLayer)), ("drawGizmo", true));
        PlayerInventory inventory = player.AddComponent<PlayerInventory>();
        Engine.Set(inventory, ("inventorySize", 4));
        player.AddComponent<AudioSource>();
        // One object per Shapes name in enum order, since Shapeshifting activates the object whose
        // index equals the shape's value. Cat is then turned off, so the Player shape alone shows.
        shapes = Enum.GetNames<Shapeshifting.Shapes>().Select(shape => new GameObject(shape)).ToArray();
        shapes[1].SetActive(false);
        Engine.Set(player.AddComponent<Shapeshifting>(), ("shapeObjects", shapes));

        camera = Make<CameraMovement>("Camera").gameObject;
        camera.GetComponent<CameraMovement>().playerPosition = player.transform;
        camera.transform.position = new Vector3(0, 0, -10);

        // Three units above the player's start, on the interactable layer so the player's
        // interactor mask includes it.
        npc = Make<CircleCollider2D>("NPC", 0, 3, InteractableLayer).gameObject;
        animators = new[] { npc.AddComponent<Animator>(), npc.AddComponent<Animator>() };
        animators[0].parameterCount = 3; // DirectionX, DirectionY, IsMoving
        animators[1].parameterCount = 2; // DirectionX, DirectionY
        // The path runs between (1, 3) and (-1, 3), either side of the NPC's start at (0, 3).
        Engine.Set(npc.AddComponent<NPCController>(), ("animators", animators), ("moveSpeed", 1f), ("playerLayer", (LayerMask)(1 << PlayerLayer)),
            ("startingDirection", Vector2.down), ("path", new[] { Make<Transform>("Point", 1, 3).gameObject, Make<Transform>("Point", -1, 3).gameObject }));
        Engine.Set(npc.AddComponent<NPCInteractable>(), ("displayName", "Gardener"),
            ("interactionText", new[] { "Hello there!", "Could you pick up the garbage by the path?" }));
        DialogueChangePostEvent change = npc.AddComponent<DialogueChangePostEvent>();
        Engine.Set(change, ("dialogueAfterEvent", new[] { "Thank you for tidying up!", "The park looks much better." }));

        // The two garbage pick-ups share one asset, so they stack.
        PickUpItem[] items = Enum.GetValues<PickUpItem.PickUpItemTypes>().Select(type =>
        {
            PickUpItem item = ScriptableObject.CreateInstance<PickUpItem>();
            item.InitItem(type.ToString(), inventory, new Sprite(), false);
            (item.amount, item.pickUpItem) = (1, type);
            return item;
        }).ToArray();
        // Four pick-ups in a row at x = 2 + 3i: garbage at 2 and 5, then the third and second item
        // types at 8 and 11, each named by its item's itemName.
        pickUps = new[] { items[0], items[0], items[2], items[1] }.Select((item, i) =>
        {
            PickUpObject pickUp = Make<CircleCollider2D>(item.itemName, 2 + 3 * i, 0, InteractableLayer).gameObject.AddComponent<PickUpObject>();
            Engine.Set(pickUp, ("pickUpItem", item));
            // Only garbage pick-ups notify the dialogue change, so collecting one swaps the NPC's
            // lines.
            if (item == items[0]) pickUp.OnPickUp.AddListener(change.OnEvent);
            return pickUp.gameObject;
        }).ToArray();

        ShapeShiftItem potion = ScriptableObject.CreateInstance<ShapeShiftItem>();
        potion.InitItem("Cat Potion", inventory, new Sprite(), true);
        potion.amount = 1;
        Engine.Set(potion, ("shape", Shapeshifting.Shapes.Cat));
        // Runs Awake and Start on every component created so far, so the inventory's Awake and
        // Start have run before the potion goes in, and the tests expect the potion in slot 0.
        Engine.Frame();
        inventory.AddItem(potion);
    }

    static T Make<T>(string name, float x = 0, float y = 0, int layer = 0) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name) { layer = layer };
        gameObject.transform.position = new Vector3(x, y, 0);
        // Every GameObject already has a Transform, so Make<Transform> returns that one instead of
        // adding a second, while other types are added.
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    public void Run(int frames)
    {
        for (int i = 0; i < frames; i++) Engine.Frame();
    }

    /// <summary>
    /// The key is held through all the frames while its press event fires once, in the first of
    /// them; Press("d", 10) at 0.1 a frame moves the player one unit right. With 0 frames, the
    /// press waits for the next frame that runs.
    /// </summary>
    public void Press(string key, int frames = 1)
    {
        Keyboard.Press(key);
        Run(frames);
        Keyboard.Release(key);
    }

    public string Screen()
    {
        // The NPC's direction comes from its first animator, the one that also has IsMoving.
        Vector2 facing = new Vector2(animators[0].GetFloat("DirectionX"), animators[0].GetFloat("DirectionY"));
        string screen = $"player {(Vector2)player.transform.position} camera {camera.transform.position} npc {(Vector2)npc.transform.position} facing {facing}"
            + $" moving {animators[0].GetBool("IsMoving")}\nshape {shapes.First(shape => shape.activeSelf).name}"
            + string.Concat(Gizmos.drawn.Select(circle => $" gizmo {(Vector2)circle.center} r {circle.radius}"));
        if (textBox.activeSelf) screen += $"\n[{nameText.text}] {lineText.text}";
        if (message.gameObject.activeSelf) screen += "\n> " + message.text;
        if (inventoryPanel.activeSelf) screen += string.Concat(slots.Select((slot, i) => $"\nslot {i}: {slot.text}" + (slot.GetComponent<Image>().sprite ? " [image]" : "")));
        return screen;
    }
}

public static class Program
{
    const string Commands = "Commands: a, d, w, s, e or i [frames]; wait N; click N (inventory slot); quit";

    public static void Main()
    {
        Scene scene = new Scene();
        Console.WriteLine(Commands + "\n" + scene.Screen());
        string line;
        // Stops on quit or at the end of input, where ReadLine returns null.
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int number = 0;
            // Accepts one or two words with an optional integer count that defaults to 1: "e"
            // gives e with 1 and "wait 20" gives wait with 20, while "d x", a blank line or three
            // words leave word empty and print the help.
            string word = words.Length is 1 or 2 && int.TryParse(words.ElementAtOrDefault(1) ?? "1", out number) ? words[0] : "";
            if (word.Length == 1 && "adwsei".Contains(word)) scene.Press(word, number);
            else if (word == "wait") scene.Run(number);
            else if (word == "click" && scene.inventoryPanel.activeSelf && number >= 0 && number < scene.slots.Length) scene.slots[number].GetComponent<Button>().onClick.Invoke();
            else Console.WriteLine(Commands);
            Console.WriteLine(scene.Screen());
        }
    }
}
