/*
 * Plays the example Scene through Press, Run and a few direct calls, and checks positions,
 * animator values, UI text and inventory contents against numbers that follow from the scene's
 * layout and the player's 0.1 units a frame. xUnit makes a new GameTests for every test, so each
 * test builds a fresh Scene on reset engine state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays the example's scene with key presses and frames; one class, so they run one at a time.
public class GameTests
{
    readonly Scene scene = new Scene();
    Vector3 Player => scene.player.transform.position;
    Vector3 Npc => scene.npc.transform.position;
    Vector2 Facing(int i) => new Vector2(scene.animators[i].GetFloat("DirectionX"), scene.animators[i].GetFloat("DirectionY"));

    [Fact]
    public void PlayerWalksWithTheKeys()
    {
        // Each key held 10 frames moves one unit, so right, up, up, left and down end at (0, 1).
        foreach (char key in "dwwas") scene.Press(key.ToString(), 10);
        Assert.True(Player == new Vector3(0, 1, 0));
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        scene.Press("d", 10);
        // The player stops at x 1 after 10 frames, and 200 more frames give the camera time to
        // settle there at z -10.
        scene.Run(200);
        Assert.True(scene.camera.transform.position == new Vector3(1, 0, -10));
    }

    [Fact]
    public void InteractReachesWhatThePlayerFacesWhenBothSidesAllow()
    {
        scene.Press("w", 10);
        // From (0, 1) after walking up, the one gizmo drawn is a unit further up, at (0, 2).
        Assert.True(Gizmos.drawn.Single().center == new Vector3(0, 2, 0));
        IInteractable npc = scene.npc.GetComponent<IInteractable>();
        foreach ((bool player, bool target) in new[] { (false, true), (true, false), (true, true) })
        {
            (scene.player.GetComponent<InteractorBase>().CanInteract, npc.CanInteract) = (player, target);
            scene.Press("e");
            Assert.Equal(player && target, scene.textBox.activeSelf);
        }
    }

    [Fact]
    public void TalkShowsTheLinesThenGivesInputBackAndTheNpcWalksOn()
    {
        scene.Press("w", 10);
        scene.Press("e");
        Vector3 npc = Npc;
        Assert.Equal("Gardener: Hello there!", scene.nameText.text + ": " + scene.lineText.text);
        Assert.True(Facing(0) == Vector2.down);
        // Movement is disabled while the box is open, so this walk must leave the player at (0,
        // 1).
        scene.Press("w", 5);
        scene.Press("e");
        Assert.Equal("Could you pick up the garbage by the path?", scene.lineText.text);
        Assert.True(npc == Npc && Player == new Vector3(0, 1, 0));
        scene.Press("e");
        // After the last line, input is back: 5 frames of w take the player to (0, 1.5), and the
        // NPC has moved on.
        scene.Press("w", 5);
        Assert.True(!scene.textBox.activeSelf && npc != Npc && Player == new Vector3(0, 1.5f, 0));
    }

    [Fact]
    public void PickingUpGarbageChangesTheNpcsLines()
    {
        // One frame of d moves the player to (0.1, 0), from which e must take the garbage at (2,
        // 0); w 10 then brings the player to (0.1, 1), below the NPC.
        scene.Press("d");
        scene.Press("e");
        scene.Press("w", 10);
        scene.Press("e");
        Assert.Equal("Thank you for tidying up!", scene.lineText.text);
    }

    [Fact]
    public void NpcPatrolsItsPathInALoop()
    {
        // Records the NPC's x each frame, which must reach both path points, x 1 and -1, and be
        // heading right near frame 200 and left near frame 300.
        float[] x = Enumerable.Range(0, 300).Select(_ => { scene.Run(1); return Npc.x; }).ToArray();
        Assert.Equal((1f, -1f), (System.MathF.Round(x.Max()), System.MathF.Round(x.Min())));
        Assert.True(x[200] > x[199] && x[299] < x[298] && Facing(0) == new Vector2(-1, 0) && scene.animators[0].GetBool("IsMoving"));
    }

    [Fact]
    public void NpcWaitsWhileThePlayerStandsInFront()
    {
        Vector3 npc = Npc;
        // One unit right of the NPC, on the player layer that its playerLayer mask selects.
        scene.player.transform.position = npc + new Vector3(1, 0, 0);
        scene.Run(50);
        Assert.True(npc == Npc);
        // 15 frames of s move the player 1.5 down, after which the NPC must be moving again.
        scene.Press("s", 15);
        Assert.True(npc != Npc);
    }

    [Fact]
    public void AnimatorsSnapTiesToVerticalAndZeroToDown()
    {
        NPCController npc = scene.npc.GetComponent<NPCController>();
        // (-1, 1) ties the axes and gives up, (0, 1), on both animators, while the two-parameter
        // animator must not get IsMoving set.
        npc.SetAnimators(new Vector2(-1, 1), true);
        Assert.True(Facing(0) == new Vector2(0, 1) && Facing(1) == new Vector2(0, 1) && !scene.animators[1].GetBool("IsMoving"));
        npc.SetAnimators(Vector2.zero, true);
        Assert.True(Facing(0) == Vector2.down && scene.animators[0].GetBool("IsMoving"));
    }

    [Fact]
    public void PickUpTakesTheObjectUntilTheFourSlotsAreFull()
    {
        scene.Press("d");
        scene.Press("e");
        Assert.Equal("Picked up Garbage!", scene.message.text);
        // At 0.02 a frame the 2-second message lasts 100 frames, so after 101 it is hidden and the
        // picked-up object reads as destroyed.
        scene.Run(101);
        Assert.False(scene.pickUps[0] || scene.message.gameObject.activeSelf);
        // Walks to x 6.1, then 9.1, then back to 5.1, pressing e at each; by the last press the
        // four slots are full, so the second garbage at x 5 stays.
        scene.Press("d", 60);
        scene.Press("e");
        scene.Press("d", 30);
        scene.Press("e");
        scene.Press("a", 40);
        scene.Press("e");
        Assert.StartsWith("Inventory is full!", scene.message.text);
        Assert.True(scene.pickUps[1] && PlayerInventory.instance.GetInventory().Count == 4);
    }

    [Fact]
    public void InventoryShowsItsSlotsAndStopsMovingAndInteractingWhileOpen()
    {
        scene.Press("w", 10);
        scene.Press("i");
        Assert.Equal(new[] { "Cat Potion x1", "", "", "" }, scene.slots.Select(slot => slot.text));
        scene.Press("w", 5);
        scene.Press("e");
        Assert.True(Player == new Vector3(0, 1, 0) && !scene.textBox.activeSelf);
        scene.Press("i");
        scene.Press("e");
        Assert.True(scene.textBox.activeSelf && !scene.inventoryPanel.activeSelf);
    }

    [Fact]
    public void ItemsStackByAssetAndAreRemovedOneAmountAtATime()
    {
        PlayerInventory inventory = PlayerInventory.instance;
        ItemObject potion = inventory.GetInventory()[0].Item1;
        // Starting from potion x1, a removal leaves none, and two adds stack to x2 in slot 0, so
        // one removal leaves x1; after the last unit goes, removing again returns false.
        Assert.True(inventory.RemoveItem(potion) && inventory.AddItem(potion) && inventory.AddItem(potion));
        Assert.True(inventory.RemoveItem(potion) && inventory.GetInventory()[0].Item2 == 1);
        Assert.True(inventory.RemoveItem(potion) && !inventory.RemoveItem(potion));
    }

    [Fact]
    public void UsingTheShapeShiftItemFromItsSlotChangesTheShape()
    {
        scene.Press("i");
        // Slot 0 holds the usable potion, so its button runs OnUse, and only the Cat object must
        // stay active.
        scene.slots[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { false, true }, scene.shapes.Select(shape => shape.activeSelf));
    }
}
