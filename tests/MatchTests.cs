/*
 * Drives the 01Match scene by reading its 8 x 9 board of 72 tiles back from the shown colours.
 * FindSwap tries each right-neighbour swap on that grid with AnyTriple, to pick a drag that does
 * or does not form a triple. The tests check what the scene does with such drags and with the
 * charged effect button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Centre of column i is -5.25 + 1.5 i, so i = 2 gives -2.25; rows sit 1.5 lower, hence P(y) -
    /// 1.5 in FindSwap.
    /// </summary>
    private static float P(int i) { return -5.25f + 1.5f * i; }

    /// <summary>The colours as shown, [x, y] over the 8 x 9 board.</summary>
    private static string[,] Board(Play play)
    {
        string[,] grid = new string[8, 9];
        // Inverts the layout X = -5.25 + 1.5 x, Y = -6.75 + 1.5 y, so a tile at (-2.25, -3.75)
        // lands in grid[2, 2].
        foreach (Seen t in play.Show("Tile")) grid[(int)System.Math.Round((t.X + 5.25f) / 1.5f), (int)System.Math.Round((t.Y + 6.75f) / 1.5f)] = t.Color;
        return grid;
    }

    private static bool AnyTriple(string[,] g)
    {
        for (int x = 0; x < 8; x++)
            for (int y = 0; y < 9; y++)
                if ((x < 6 && g[x, y] == g[x + 1, y] && g[x, y] == g[x + 2, y]) || (y < 7 && g[x, y] == g[x, y + 1] && g[x, y] == g[x, y + 2])) return true;
        return false;
    }

    /// <summary>A swap of a tile with its right neighbour whose result matches (or not) anywhere on the board.</summary>
    private static string FindSwap(Play play, bool matching)
    {
        string[,] g = Board(play);
        for (int x = 0; x < 7; x++)
            for (int y = 0; y < 9; y++)
            {
                (g[x, y], g[x + 1, y]) = (g[x + 1, y], g[x, y]);
                // The pair is swapped back right after the test, so g stays the shown board for
                // every later pair.
                bool match = AnyTriple(g);
                (g[x, y], g[x + 1, y]) = (g[x + 1, y], g[x, y]);
                // Drags one unit right from the tile's centre; x = 0, y = 0 gives drag -5.25 -6.75
                // -4.25 -6.75.
                if (match == matching) return string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag {0} {1} {2} {1}", P(x), P(y) - 1.5f, P(x) + 1);
            }
        return null;
    }

    [Fact]
    public void ASwapThatMatchesRemovesTilesAndTheBoardRefills()
    {
        Play play = new Play("01Match");
        string printed = play.Do(FindSwap(play, true), "wait 5");
        Assert.Contains("sound Select", printed);
        Assert.Equal(72, play.Show("Tile").Count);
        Assert.False(AnyTriple(Board(play)));
        string score = play.Show("Score")[0].Text;
        Assert.NotEqual("0", score);
        Assert.Equal(score, play.Show("Count")[0].Text);
    }

    [Fact]
    public void ASwapWithoutMatchPlaysGravitasAndStaysAndShortOrEdgeDragsDoNotSwap()
    {
        Play play = new Play("01Match");
        play.Do(FindSwap(play, true), "wait 5");
        Assert.False(AnyTriple(Board(play)));
        string[,] before = Board(play);
        // A drag off the left edge and a half-unit drag both print nothing and leave the board as
        // it was.
        Assert.Equal("", play.Do("drag -5.25 -6.75 -6.25 -6.75", "drag -5.25 -6.75 -4.75 -6.75", "wait 1"));
        Assert.Equal(before, Board(play));
        string swap = FindSwap(play, false);
        Assert.Equal("sound Gravitas\n", play.Do(swap, "wait 1").Replace("\r", ""));
        // The unmatched pair stays swapped, so the board differs and still holds 72 tiles.
        Assert.NotEqual(before, Board(play));
        Assert.Equal(72, play.Show("Tile").Count);
    }

    [Fact]
    public void TheEffectButtonClearsAndRefillsTheBoardOnceCharged()
    {
        Play play = new Play("01Match");
        Assert.Equal("", play.Do("click 4 -9"));
        csMatchBtn.g_instance.UpdateCount(110);
        Assert.Equal("yellow", play.Show("Effect")[0].Color);
        Assert.Contains("sound EFFECT2", play.Do("click 4 -9", "wait 0.3"));
        // Firing spends the charge: Count falls from 110 to 10 and the marker turns white again.
        Assert.Equal("10", play.Show("Count")[0].Text);
        Assert.Equal("150", play.Show("Max")[0].Text);
        Assert.Equal("white", play.Show("Effect")[0].Color);
        play.Do("wait 8");
        Assert.Equal(72, play.Show("Tile").Count);
        Assert.True(int.Parse(play.Show("Score")[0].Text) >= 72);
    }
}
