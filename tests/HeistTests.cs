/*
 * Checks the heist scene, which every test reaches with the plan Darkness, Silence, Float set up
 * by the constructor. The guard's state and its sight and sound meters are private fields read by
 * reflection through Field, so these names must match the guard script's fields. Until plays empty
 * lines until a condition holds. InView sets up the sighting that the chase, catch and timed tests
 * build on.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;

public class HeistTests : Play
{
    public HeistTests() => Begin("Darkness", "Silence", "Float");

    static Transform Player => Host.Find("Player").transform;
    static Guardscript Guard => Get<Guardscript>("Guard");
    static string State => Field<string>(Guard, "GuardState");
    static float Sight => Field<float>(Guard, "visionAlert");
    static float Sound => Field<float>(Guard, "soundAlert");

    /// <summary>
    /// Plays frames until the condition holds, and says how many it took.
    /// </summary>
    static int Until(Func<bool> done, int most = 600)
    {
        // done is checked before each line is played, so a condition that already holds gives 0.
        // With most at 600, the assertion fails once 600 lines have passed and the condition is
        // still false.
        int frames = 0;
        for (; !done(); frames++)
        {
            Assert.True(frames < most, "not reached in " + most + " frames");
            Lines("");
        }
        return frames;
    }

    /// <summary>
    /// Puts the guard on its patrol line and the player in its view, 8 units ahead, clear of the wall.
    /// </summary>
    static void InView()
    {
        Lines("2");
        // heading is the sign of the guard's forward x, so the player lands on the side the guard
        // faces. With heading 1 the guard goes to (-5, 1, 20) and the player to (3, 1, 16): 8
        // ahead, 4 aside, about 8.9 away. A forward x of exactly 0 gives heading 0, which puts
        // both at x 0, 4 apart in z.
        float heading = Math.Sign(Guard.transform.forward.x);
        Guard.transform.position = new Vector3(-5 * heading, 1, 20);
        Player.position = new Vector3(3 * heading, 1, 16);
    }

    [Fact]
    public void HudClockShowsThePlanAndTheDialLightsAPointEvery15Seconds()
    {
        Assert.Equal(new[] { "ClockSlot1: sprite Darkness", "ClockSlot2: sprite Silence", "ClockSlot3: sprite Float" },
            Screen.FindAll(line => line.StartsWith("ClockSlot")));
        Lines("910");
        Assert.InRange(Host.Find("Dial").transform.localRotation.eulerAngles.y, 18, 19);
        Assert.Contains("TimePoint2: material Glow", Screen);
        Assert.DoesNotContain("TimePoint3: material Glow", Screen);
    }

    [Fact]
    public void WalkSprintSneakAndLookEachMoveAtTheirOwnPaceAndOnlySneakingIsSilent()
    {
        float z = Player.position.z;
        // Offsets are measured from the starting z, so they add up: walking gains 1.2, sprinting
        // 2.0 more for 3.2, and sneaking only 0.4 more for 3.6.
        Lines("6 W");
        Assert.Equal(1.2f, Player.position.z - z, 2);
        Lines("6 LeftShift W");
        Assert.Equal(3.2f, Player.position.z - z, 2);
        Lines("6 LeftControl W");
        Assert.Equal(3.6f, Player.position.z - z, 2);
        Assert.Equal(0.5f, Camera.main.transform.localPosition.y);
        float y = Player.position.y;
        Lines("Space", "30");
        Assert.True(Player.position.y > y + 1.5f);
        Lines("mouse=54,0");
        // The window test uses the same move of 54 across, and the treasure tests use -54 the
        // other way.
        Assert.Equal(1, Player.forward.x, 2);
        Lines("mouse=0,600", "mouse=0,600");
        Assert.Equal(1, Camera.main.transform.forward.y, 2);

        // The player is put 1.5 behind the guard before each listen because the guard keeps moving
        // on its patrol. Sneaking there must leave the sound meter at 0, while a plain 30 must
        // raise it.
        Player.position = Guard.transform.position + new Vector3(0, 0, -1.5f);
        Lines("30 LeftControl");
        Assert.Equal(0, Sound);
        Player.position = Guard.transform.position + new Vector3(0, 0, -1.5f);
        Lines("30");
        Assert.True(Sound > 0);
    }

    [Fact]
    public void TheLadderRaisesThePlayerWhoFallsBackAfterLeavingIt()
    {
        Lines("12 S", "60");
        Assert.True(Player.position.y > 3);
        Lines("30 W", "120");
        // After the fall, y must lie between 1 and 1.2, close to the height of 1 at which these
        // tests place the player.
        Assert.InRange(Player.position.y, 1, 1.2f);
    }

    [Fact]
    public void BreakingTheWindowSoundsAndSendsTheGuardToThePlayer()
    {
        Lines("mouse=54,0");
        Assert.Equal("Prompt: text \"Press E\"", Screen[^1]);
        Lines("E");
        Assert.Contains("SoundManager: plays Alarm", Screen);
        Assert.Contains("Window: plays Shatter", Screen);
        Assert.Contains("Window: hidden", Screen);
        Assert.Equal("Search", State);
        // The guard is sent to where the player stood when the window broke.
        Assert.Equal(Player.position, Field<Vector3>(Guard, "AlertPoint"));
    }

    [Fact]
    public void StealingTheTreasureCountsItsValueOnce()
    {
        Lines("mouse=-54,0");
        Assert.Equal("Prompt: text \"Press E\"", Screen[^1]);
        Lines("E", "", "E", "");
        // The second E must not count again. The text changes from 0 to 100 only once and the
        // count stays at 100, because the treasure object is gone after the first E.
        Assert.Equal(new[] { "TreasureCount: text \"0\"", "TreasureCount: text \"100\"" }, Screen.FindAll(line => line.StartsWith("TreasureCount")));
        Assert.Equal(100, Get<SceneCommunication>("Com").treasureCount);
        Assert.Null(Host.Find("Treasure"));
    }

    [Fact]
    public void TheGuardPatrolsThenSeesChasesAndHaulsThePlayer()
    {
        Lines("150");
        Assert.Equal(-1, Guard.transform.forward.x, 2);
        Lines("120");
        // A forward x of -1 and then 1 shows that the patrol turns around between the two checks.
        Assert.Equal(1, Guard.transform.forward.x, 2);

        InView();
        Lines("30");
        Assert.True(Sight > 0.4f);
        Lines("Mouse1");
        // Mouse1 must bring the meter from above 0.4 to below 0.02 within one line.
        Assert.True(Sight < 0.02f);
        Until(() => State == "Haulting");
        Assert.True(Vector3.Distance(Guard.transform.position, Player.position) < 1.5f);
        Assert.True(Get<PlayerMovement>("Player").haulted);
        // After the catch the guard goes back to Neutral, one of the 3 lives is gone and the NoFog
        // volume is off. The later screen lines show it was switched off once and on again once.
        Lines("125");
        Assert.Equal("Neutral", State);
        Assert.Equal(2, Get<Health>("Lives").health);
        Assert.False(Get<Volume>("NoFog").enabled);
        Lines("185");
        Assert.Equal(new[] { "NoFog: off", "NoFog: on" }, Screen.FindAll(line => line.StartsWith("NoFog")));
    }

    [Theory]
    [InlineData(-3, 16, true)]
    [InlineData(-5, 10, false)]
    [InlineData(8, 20, false)]
    [InlineData(-20, 16, false)]
    public void TheSightMeterFillsOnlyWithinTheAngleAndDistanceAndNotBehindTheWall(float x, float z, bool fills)
    {
        // Only the first case fills. It puts the player 8 along -x and 4 toward lower z from the
        // guard at (5, 1, 20), which is the spot InView picks when heading is -1. The other cases
        // lie about 14.1, 3 and 25.3 units from the guard.
        Guard.transform.position = new Vector3(5, 1, 20);
        Lines("");
        Player.position = new Vector3(x, 1, z);
        Lines("30");
        Assert.Equal(fills, Sight > 0.4f);
    }

    [Fact]
    public void TheGuardChasesOnlyWithinAlertDistanceAndGivesUpWhenPatienceRunsOut()
    {
        InView();
        Until(() => State == "Search");
        Lines("");
        // The eye shows yellow, (1, 1, 0), in Search while the guard is still more than 5 away.
        // The guard reaches Alerted only within 5.
        Assert.Equal("Eye: color (1.0, 1.0, 0.0, 1.0)", Screen.FindLast(line => line.StartsWith("Eye: color")));
        Assert.True(Vector3.Distance(Guard.transform.position, Player.position) > 5);
        Until(() => State == "Alerted");
        Assert.True(Vector3.Distance(Guard.transform.position, Player.position) <= 5);

        // Moving the player 6 behind the guard, beyond the 5 of Alerted, drops it back to Search
        // within one line. Patience then brings it to Neutral within 240 to 360 lines.
        Player.position = Guard.transform.position - Guard.transform.forward * 6;
        Lines("");
        Assert.Equal("Search", State);
        Assert.InRange(Until(() => State == "Neutral"), 240, 360);
    }

    [Fact]
    public void TimedEventsRunForFifteenSecondsInThePlannedOrderAndTheRoundEndsAt300()
    {
        var timer = Get<Timer>("Timer");
        var events = Get<TimeEventHandler>("TimeEvents");
        var movement = Get<PlayerMovement>("Player");
        void At(float time, bool dark, bool quiet, bool floating)
        {
            // At plays until the timer reaches the given time, allowing up to 20000 lines, then
            // checks the three flags. Darkness is confirmed by Light1 being gone and quiet by
            // DeafEar being present.
            Until(() => timer._Time >= time, 20000);
            Assert.Equal((dark, quiet, floating), (events.dark, events.quiet, movement.floating));
            Assert.Equal(dark, Host.Find("Light1") == null);
            Assert.Equal(quiet, Host.Find("DeafEar") != null);
        }

        // The checks below show that with this plan each event runs 15 seconds, starting at 60,
        // 150 and 240, so slots begin 90 seconds apart.
        At(59.9f, false, false, false);
        At(60.1f, true, false, false);
        InView();
        Lines("30");
        // In the dark, the InView spot that fills the meter at other times leaves sight at 0.
        Assert.Equal(0, Sight);
        Player.position = Vector3.up;
        At(74.9f, true, false, false);
        At(75.1f, false, false, false);
        At(150.1f, false, true, false);
        Player.position = Guard.transform.position + new Vector3(0, 0, -1.5f);
        Lines("30");
        // While quiet, the spot 1.5 behind the guard that raises the sound meter in the walking
        // test leaves it at 0.
        Assert.Equal(0, Sound);
        Player.position = Vector3.up;
        At(165.1f, false, false, false);
        At(240.1f, false, false, true);
        float y = Player.position.y;
        Lines("30");
        // While floating, the player rises more than 0.4 in 30 lines.
        Assert.True(Player.position.y > y + 0.4f);
        At(255.1f, false, false, false);
        At(299.9f, false, false, false);
        Assert.DoesNotContain("scene 2 loaded", Screen);
        // The round ends just after 299.9: scene 2 is not loaded then, but it must load within
        // Until's default 600 lines.
        Until(() => Screen.Contains("scene 2 loaded"));
    }

    [Fact]
    public void EachCatchTakesALifeAndTheLastEndsTheHeist()
    {
        Assert.Contains("Lives: text \"3\"", Screen);
        // Three sightings, one per life: each pass waits for the text to drop to lives, counting
        // from 2 down to 0.
        for (int lives = 2; lives >= 0; lives--)
        {
            InView();
            Until(() => Screen.Contains("Lives: text \"" + lives + "\""));
        }
        // The line right after the count reaches 0 must be the load of scene 2, with nothing drawn
        // in between.
        Assert.Equal("scene 2 loaded", Screen[Screen.IndexOf("Lives: text \"0\"") + 1]);
    }
}
