/*
 * Plays the 00GameMenu scene: a game button loads its scene, exit and escape quit, and the clouds,
 * hearts and clock keep moving over time.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void GameButtonLoadsItsSceneAndAClickOnNoButtonDoesNothing()
    {
        Play play = new Play("00GameMenu");
        // (1.5, -2) lies on no button, so nothing is printed.
        Assert.Equal("", play.Do("click 1.5 -2"));
        Assert.Contains("scene 06SameGame", play.Do("click 3 0"));
        Assert.NotEmpty(play.Show("Block"));
    }

    [Fact]
    public void ExitAndEscapeQuit()
    {
        Play play = new Play("00GameMenu");
        play.Do("click 0 -4");
        Assert.True(play.m_Player.Quit);
        // Escape is checked on a fresh Play, so the earlier exit click cannot be what sets Quit.
        play = new Play("00GameMenu");
        play.Do("escape");
        Assert.True(play.m_Player.Quit);
    }

    [Fact]
    public void CloudsDriftLeftHeartsCrossAndTheClockTicks()
    {
        Play play = new Play("00GameMenu");
        Assert.Equal(-1, Screen.sleepTimeout);
        string before = play.Show("Watch")[0].Text;
        Assert.Matches(new Regex(@"\d\d:\d\d:\d\d$"), before);
        // Real time passes as well as game time, so the clock text changes whichever of the two it
        // follows.
        System.Threading.Thread.Sleep(1100);
        play.Do("wait 1.5");
        Assert.NotEqual(before, play.Show("Watch")[0].Text);
        Assert.All(play.Show("Cloud"), c => Assert.True(c.X < 6.5f));
        play.Do("wait 20");
        Assert.All(play.Show("Cloud"), c => Assert.InRange(c.Y, -9.5f, 9.5f));
        Assert.All(play.Show("Heart"), h => Assert.InRange(h.X, -5.9f, 5.9f));
        Assert.Contains(play.Show("Heart"), h => h.X < 0);
    }
}
