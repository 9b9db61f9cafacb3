/*
 * Checks the planning screen of scene 0. A click on a source slot (Float, Darkness, Silence) picks
 * up its event, and a click on Clock1 to Clock3 places, swaps or picks one back up. The canvas's
 * TimeScreenManager keeps the held event and EventSlots, one entry per clock, with 0 for empty
 * and, as these tests show, Float 1, Darkness 2, Silence 3. BeginHeist appears once all clocks are
 * filled and carries the order into scene 1 through SceneCommunication.
 */
using UnityEngine;
using Xunit;

public class PlanningTests : Play
{
    TimeScreenManager Manager => Get<TimeScreenManager>("Canvas");

    [Fact]
    public void PickingUpEmptiesTheSlotAndTheIconFollowsThePointer()
    {
        Get<Canvas>("Canvas").scaleFactor = 2;
        Click("Float");
        Assert.Contains("Float: sprite Empty", Screen);
        Assert.True(Manager.isEventHeld);
        Assert.Equal(1, Manager.EventHeld);
        Lines("@Clock2");
        Assert.Equal(Host.Find("Clock2").transform.position, Host.Find("FloatIcon").transform.position);
        Click("Clock2");
        // Once placed, the icon is parked at (0, -100, 0). While it was held, the scale factor of
        // 2 set above must not have kept it from sitting exactly on Clock2.
        Assert.Equal(new Vector3(0, -100, 0), Host.Find("FloatIcon").transform.position);
    }

    [Fact]
    public void PlacingReplacingAndPickingUpAgainFollowIntoEventSlots()
    {
        Click("Float");
        Click("Clock1");
        Assert.Contains("Clock1: sprite Float", Screen);
        Assert.Equal(new[] { 1, 0, 0 }, Manager.EventSlots);
        Click("Darkness");
        Click("Clock1");
        // Placing Darkness on the filled Clock1 swaps the two: Float goes back to its source and
        // the slot records 2.
        Assert.Equal(new[] { "Float: sprite Float", "Clock1: sprite Darkness" }, Screen.GetRange(Screen.Count - 2, 2));
        Assert.Equal(new[] { 2, 0, 0 }, Manager.EventSlots);
        Click("Clock1");
        Assert.Equal("Clock1: sprite Empty", Screen[^1]);
        Assert.Equal(2, Manager.EventHeld);
        Assert.Equal(new[] { 0, 0, 0 }, Manager.EventSlots);
    }

    [Fact]
    public void AClickOnNoClockPlaceDropsTheEventBackIntoItsSource()
    {
        Click("Silence");
        int before = Screen.Count;
        Click("");
        Assert.Equal(new[] { "Silence: sprite Silence" }, Screen.GetRange(before, Screen.Count - before));
        Assert.False(Manager.isEventHeld);
        Assert.Equal(new[] { 0, 0, 0 }, Manager.EventSlots);
    }

    [Fact]
    public void AReplacedEventGoesBackToItsOwnSourceSlot()
    {
        Click("Float");
        Click("Clock1");
        Click("Silence");
        Click("Clock2");
        Click("Darkness");
        Click("Clock3");
        Click("Clock3");
        Click("Clock2");
        // Moving Clock3's Darkness onto Clock2 sends the displaced Silence back to its own source,
        // not to Darkness's. Float's source still shows its empty sprite.
        Assert.Equal("Silence: sprite Silence", Screen[^1]);
        Assert.Equal(Field<Sprite>(Get<Slot>("Float"), "emptySlot"), Get<UnityEngine.UI.Image>("Float").sprite);
        Click("Silence");
        Click("Clock3");
        Assert.Equal(new[] { 1, 2, 3 }, Manager.EventSlots);
    }

    [Fact]
    public void BeginHeistShowsOnlyWhenAllPlacesAreFilledAndCarriesTheOrder()
    {
        Click("Silence");
        Click("Clock1");
        Click("Float");
        Click("Clock2");
        Assert.DoesNotContain("BeginHeist: shown", Screen);
        Click("Darkness");
        Click("Clock3");
        Assert.Equal("BeginHeist: shown", Screen[^1]);
        Click("Clock2");
        // Picking up from Clock2 hides BeginHeist again, and the next click puts Float back.
        Assert.Equal("BeginHeist: hidden", Screen[^1]);
        Click("Clock2");
        Click("BeginHeist");
        Lines("");
        Assert.Contains("scene 1 loaded", Screen);
        Assert.Equal(new[] { 3, 1, 2 }, Get<SceneCommunication>("Com").EventSlots);
        Assert.Equal(new[] { "ClockSlot1: sprite Silence", "ClockSlot2: sprite Float", "ClockSlot3: sprite Darkness" },
            Screen.FindAll(line => line.StartsWith("ClockSlot")));
    }
}
