/*
 * Checks running mode's walking eggs and the random events by driving RandomEvents directly or
 * through clicks. Roll re-draws the event until the wanted type comes up. The tests then check the
 * event's effects on items, the claw and its effect objects, and how the event ends.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using EventTypes = RandomEvents.RandomEventTypes;

/// <summary>Running mode's walking eggs, and the random events.</summary>
public class EventTests : GameTest
{
    RandomEvents Events { get { return RandomEvents.Instance; } }

    void Roll(EventTypes type)
    {
        while (Events.RandomEventType != type) Events.SetupEvent();
    }

    [Fact]
    public void RunningModeSpawnsEggsThatWalkToAPointAndACaughtOneIsCollectedAndReplaced()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToRunning");
        var walkers = ItemsHandler.Instance.WalkingItems;
        // Each walker starts at its matching EggSpawns position, in the same order.
        Assert.Equal(RunningHandler.Instance.EggSpawns.Select(s => s.position), walkers.Select(w => w.transform.position));
        Vector3 start = walkers[0].transform.position;
        Run("frames 60");
        Vector3 step = walkers[0].transform.position - start;
        Assert.True(step.magnitude > 0.1f);
        // The direction of the first walker's movement over 60 frames must match, within 0.01, the
        // unit direction from its start toward some WalkingPoint.
        Assert.Contains(GameObject.FindGameObjectsWithTag("WalkingPoint"), p =>
        {
            Vector3 way = p.transform.position - start;
            return Vector3.Distance(way / way.magnitude, step / step.magnitude) < 0.01f;
        });
        Grab();
        Assert.True(ItemSlotsHandler.Instance.ItemSlots[0].HasItem);
        Assert.True(PopupHandler.Instance.ItemPopup.activeSelf);
        // After the catch, three walkers are still non-null.
        Assert.Equal(3, walkers.Count(w => w != null));
        Run("click PopupHandler.HideItemPopup", "click ClawHandler.Grab", "frames 30");
        // Once the item popup is closed, a new grab has taken the claw base below y 3 within 30
        // frames.
        Assert.True(ClawHandler.Instance.ClawBase.position.y < 3);
    }

    [Fact]
    public void WindPushesTheItemsAndBlowsLeavesOnlyWhileItLasts()
    {
        Start();
        Run("frames 30");
        Rigidbody body = ItemsHandler.Instance.ItemsInMachine[0].ItemRigidBody;
        Assert.Equal(Vector3.zero, body.velocity);
        Roll(EventTypes.Wind);
        Run("frames 30");
        // Wind pushes items against the sign of WindPower: a positive power gives a negative x
        // velocity.
        Assert.Equal(Math.Sign(-Events.WindPower), Math.Sign(body.velocity.x));
        Assert.All(Events.Wind_Leafs, leaf => Assert.True(leaf.enabled && leaf.CanSpawn));

        // Setting EventTimeLeft to 0 ends the event within two frames. The leaves stop spawning,
        // and the body's speed falls below half within 30 frames.
        Events.EventTimeLeft = 0;
        Run("frames 2");
        Assert.Equal(EventTypes.None, Events.RandomEventType);
        Assert.All(Events.Wind_Leafs, leaf => Assert.False(leaf.CanSpawn));
        float speed = body.velocity.magnitude;
        Run("frames 30");
        Assert.True(body.velocity.magnitude < speed / 2);
    }

    [Fact]
    public void TheEggStealerHoldsARisingClawUntilTappedTenTimes()
    {
        Start();
        Run("click PopupHandler.HideMainMenuPopup", "click GameModeHandler.SwitchToMachine", "frames 10");
        Roll(EventTypes.StealEgg);
        Assert.True(Events.EventReady);
        Run("click ClawHandler.Grab", "frames 300");
        var claw = ClawHandler.Instance;
        Assert.True(claw.ItemInClaw != null);
        Assert.Equal(ClawHandler.ClawState.Idle, claw.CurrentClawMovementState);
        Assert.True(Events.EggStealer.activeSelf && claw.Txt_TapMe.activeSelf && Events.ClawStuckPS.isPlaying);

        // Nine taps keep the claw held. The tenth sends it to MoveUp and ends the stealer, the tap
        // text, the particles and the event together.
        for (int i = 0; i < 9; i++) Run("click EggStealer ItemTap.Tapped");
        Run("frames 60");
        Assert.Equal(ClawHandler.ClawState.Idle, claw.CurrentClawMovementState);
        Run("click EggStealer ItemTap.Tapped");
        Assert.Equal(ClawHandler.ClawState.MoveUp, claw.CurrentClawMovementState);
        Assert.False(Events.EggStealer.activeSelf || claw.Txt_TapMe.activeSelf || Events.ClawStuckPS.isPlaying || Events.EventRunning);
        Item caught = claw.ItemInClaw;
        Run("frames 120");
        // 120 frames later the caught item has left the claw and been destroyed.
        Assert.True(claw.ItemInClaw == null && caught == null);
    }

    [Fact]
    public void TheWalkingEggCrossesTheSkyAndEndsItsEvent()
    {
        Start();
        var egg = Events.WalkingEgg;
        Assert.False(egg.enabled);
        Run("click RandomEvents.StartEvent_WalkingEgg");
        Assert.True(Events.EventRunning && egg.enabled);
        float x = egg.transform.position.x;
        Run("frames 30");
        Assert.NotEqual(x, egg.transform.position.x);
        // The 900 frames are enough for the egg to finish its crossing, which disables it and ends
        // the event.
        Run("frames 900");
        Assert.False(Events.EventRunning || egg.enabled);
    }
}
