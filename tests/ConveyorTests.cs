/*
 * Checks conveyor mode: eggs spawn after the switch, move along the belt and are destroyed at its
 * end. After SetConveyor false, a newly spawned egg stays where it spawned.
 */
using System.Linq;
using Xunit;

/// <summary>The conveyor mode's eggs ride the belt to its end; a stopped belt carries nothing.</summary>
public class ConveyorTests : GameTest
{
    [Fact]
    public void EggsSpawnRideTheBeltAndAreRemovedAtItsEnd()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToConveyor", "frames 70");
        // Skip(20) passes over the machine's 20 starting items, so only conveyor spawns are
        // counted; 70 frames give exactly one, which moves 2.5 to 3.5 units in 60 frames.
        var eggs = ItemsHandler.Instance.ItemsInMachine.Skip(20).ToList();
        Assert.Single(eggs);
        Item egg = eggs[0];
        float x = egg.transform.position.x;
        Run("frames 60");
        Assert.InRange(egg.transform.position.x - x, 2.5f, 3.5f);
        Run("frames 240");
        Assert.True(egg == null);
        Assert.InRange(ItemsHandler.Instance.ItemsInMachine.Skip(20).Count(), 5, 6);

        Run("click ConveyorHandler.SetConveyor false", "frames 70");
        Item still = ItemsHandler.Instance.ItemsInMachine.Last();
        x = still.transform.position.x;
        Run("frames 60");
        Assert.Equal(x, still.transform.position.x);
        Assert.Equal(-5, x);
    }
}
