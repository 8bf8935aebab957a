/*
 * Checks the controls every game scene shares, using 06SameGame: menu, exit and escape, the sound
 * switch, the kept best score and the short-lived sound and particle objects.
 */
using UnityEngine;
using Xunit;

/// <summary>The pieces every game scene shares, played in 06SameGame.</summary>
public class SharedTests
{
    [Fact]
    public void MenuGoesBackAndExitAndEscapeQuit()
    {
        Play play = new Play("06SameGame");
        Assert.Contains("scene 00GameMenu", play.Do("click -5 9"));
        // Each quit check starts a fresh Play, so an earlier quit cannot be what sets Quit.
        play = new Play("06SameGame");
        play.Do("click 5 9");
        Assert.True(play.m_Player.Quit);
        play = new Play("06SameGame");
        play.Do("escape");
        Assert.True(play.m_Player.Quit);
    }

    [Fact]
    public void SoundSwitchesOffAndTheChoiceHoldsAfterTheNextLoad()
    {
        Play play = new Play("06SameGame");
        play.Do("click -3 9");
        Assert.Equal("SoundOff", play.Show("Sound")[0].Sprite);
        Assert.DoesNotContain("sound", play.Do("click 4 -9"));
        // The third of these clicks reloads the scene, and the sound stays off across that load.
        play.Do("click 4 -9", "click 4 -9", "click 4 -9");
        Assert.Equal("SoundOff", play.Show("Sound")[0].Sprite);
        play.Do("click -3 9");
        Assert.Equal("SoundOn", play.Show("Sound")[0].Sprite);
        Assert.Contains("sound EFFECT2", play.Do("click 4 -9"));
    }

    [Fact]
    public void BestScoreIsKeptForTheSceneAndSoundsAndParticlesGoWhenDone()
    {
        Play play = new Play("06SameGame");
        foreach (csSame block in Object.FindObjectsOfType<csSame>()) block.SetColor(0);
        play.Do("click 0.5 0.5", "wait 0.1");
        Assert.Equal("168", play.Show("BestScore")[0].Text);
        // Right after the clear exactly one csAudio object exists; 2.5 s later it, the effect
        // objects and Good are all gone.
        Assert.Single(Object.FindObjectsOfType<csAudio>());
        Assert.NotEmpty(play.Show().FindAll(s => s.Name.StartsWith("Effect")));
        play.Do("wait 2.5");
        Assert.Empty(Object.FindObjectsOfType<csAudio>());
        Assert.Empty(play.Show().FindAll(s => s.Name.StartsWith("Effect") || s.Name == "Good"));
        // Goes back to the menu and into 06SameGame again: the best score of 168 is kept while the
        // score starts at 0.
        play.Do("click -5 9", "click 3 0");
        Assert.Equal("168", play.Show("BestScore")[0].Text);
        Assert.Equal("0", play.Show("Score")[0].Text);
    }
}
