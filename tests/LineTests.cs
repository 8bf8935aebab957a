/*
 * Plays the 02Line scene, where a drag over three hearts in a straight line forms a chain. The
 * tests check that a same-colour chain is removed and the board refilled, that a heart of another
 * colour stops the chain, and that the Effect button clears the board once charged.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xunit;

public class LineTests
{
    /// <summary>
    /// Offsets from a heart to the next one in a line: straight up 1.5, or 1.5 across with 0.75 up
    /// or down. FindLine takes each step twice to reach the end heart.
    /// </summary>
    private static readonly float[][] s_Steps = { new[] { 0f, 1.5f }, new[] { 1.5f, 0.75f }, new[] { 1.5f, -0.75f } };

    /// <summary>A drag from a heart over the next one in a straight line to the one after, where the three
    /// colours are (same, middle, same) as asked.</summary>
    private static string FindLine(Play play, bool middleSame)
    {
        Dictionary<string, string> colors = play.Show("LineHeart").ToDictionary(h => h.At, h => h.Color);
        foreach (Seen h in play.Show("LineHeart"))
            foreach (float[] d in s_Steps)
            {
                // Builds positions in the same "x y" form as the dictionary keys: from 0 0 with
                // step (1.5, 0.75), mid is "1.5 0.75" and end is "3 1.5".
                string mid = At(h.X + d[0], h.Y + d[1]), end = At(h.X + 2 * d[0], h.Y + 2 * d[1]);
                if (colors.TryGetValue(mid, out string m) && colors.TryGetValue(end, out string e) && e == h.Color && (m == h.Color) == middleSame)
                    return "drag " + h.At + " " + end;
            }
        // Null when no such line is on the board.
        return null;
    }

    private static string At(float x, float y) { return string.Format(CultureInfo.InvariantCulture, "{0} {1}", x, y); }

    [Fact]
    public void AChainOfThreeIsRemovedAndTheBoardRefills()
    {
        Play play = new Play("02Line");
        string printed = play.Do(FindLine(play, true), "wait 3");
        // Splitting on the text and subtracting one counts its occurrences; exactly three Gravitas
        // lines are expected.
        Assert.Equal(3, printed.Split("sound Gravitas").Length - 1);
        Assert.Contains("sound Select", printed);
        Assert.Equal("3", play.Show("Score")[0].Text);
        Assert.Equal("3", play.Show("Count")[0].Text);
        Assert.Equal(68, play.Show("LineHeart").Count);
        Assert.All(play.Show("LineHeart"), h => Assert.Equal("LineHeart", h.Sprite));
    }

    [Fact]
    public void AHeartOfAnotherColourEndsTheChainAndShortChainsStay()
    {
        Play play = new Play("02Line");
        string[] before = play.Show("LineHeart").Select(h => h.Line).ToArray();
        // A click at 0 -8.5 is expected to print nothing.
        Assert.Equal("", play.Do("click 0 -8.5"));
        string printed = play.Do(FindLine(play, false), "wait 1");
        // The \r characters are dropped so the check holds whatever line ending the output uses.
        Assert.Equal("sound Gravitas\n", printed.Replace("\r", ""));
        Assert.Equal(before, play.Show("LineHeart").Select(h => h.Line).ToArray());
        Assert.Equal("0", play.Show("Score")[0].Text);
    }

    [Fact]
    public void TheEffectButtonClearsAndRefillsTheBoardOnceCharged()
    {
        Play play = new Play("02Line");
        Assert.Equal("", play.Do("click 4 -9"));
        // Setting the count to 50 charges the button, which then shows yellow.
        csLineBtn.g_instance.UpdateCount(50);
        Assert.Equal("yellow", play.Show("Effect")[0].Color);
        Assert.Contains("sound EFFECT2", play.Do("click 4 -9", "wait 8"));
        Assert.Equal("100", play.Show("Max")[0].Text);
        // The cleared board scores 68, as many hearts as the board holds, and then refills to 68.
        Assert.Equal("68", play.Show("Score")[0].Text);
        Assert.Equal(68, play.Show("LineHeart").Count);
    }
}
