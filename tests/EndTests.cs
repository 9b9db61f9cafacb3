/*
 * Plays a heist, takes the treasure and waits out the round, then checks the end screen's haul of
 * 100 and the freed cursor. PlayAgain reloads scene 0 with the count back at zero. The new plan
 * Silence, Float, Darkness is stored as 3, 1, 2, because Float counts 1, Darkness 2 and Silence 3.
 */
using UnityEngine;
using Xunit;

public class EndTests : Play
{
    [Fact]
    public void TheEndShowsTheHaulPlayAgainStartsAnewAndQuitEnds()
    {
        Begin("Float", "Darkness", "Silence");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Lines("mouse=-54,0", "E", "18060");
        Assert.Contains("Haul: text \"100\"", Screen);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        Click("PlayAgain");
        Assert.Equal(0, Get<SceneCommunication>("Com").treasureCount);
        Assert.Equal(2, Screen.FindAll(line => line == "scene 0 loaded").Count);
        Screen.Clear();
        Begin("Silence", "Float", "Darkness");
        Assert.Contains("TreasureCount: text \"0\"", Screen);
        Assert.Equal(new[] { 3, 1, 2 }, Get<SceneCommunication>("Com").EventSlots);

        Lines("18060");
        Click("Quit");
        Assert.Equal("quit", Screen[^1]);
        Assert.True(Host.quit);
    }
}
