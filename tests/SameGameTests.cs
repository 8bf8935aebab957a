/*
 * Plays the 06SameGame board of 12 columns by 14 rows, 168 blocks. Colors repaints the blocks with
 * a chosen pattern, so each test knows which groups exist before it clicks.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class SameGameTests
{
    /// <summary>Recolours the board through the blocks' own SetColor: colour index at column x, row y.</summary>
    private static void Colors(Func<int, int, int> colorAt)
    {
        foreach (csSame block in UnityEngine.Object.FindObjectsOfType<csSame>())
        {
            // Column = x + 5.5 and row = y + 7.5, so the block at (-2.5, -7.5) is column 3, row 0.
            block.SetColor(colorAt((int)Math.Round(block.transform.position.x + 5.5f), (int)Math.Round(block.transform.position.y + 7.5f)));
        }
    }

    /// <summary>
    /// Alternates colours 1 and 2, so no side-by-side or stacked pair shares a colour.
    /// </summary>
    private static int Checker(int x, int y) { return 1 + (x + y) % 2; }

    [Fact]
    public void AGroupIsRemovedTheBlocksAboveDropAndTheScoreRises()
    {
        Play play = new Play("06SameGame");
        Colors((x, y) => x == 3 && y < 2 ? 0 : Checker(x, y));
        Assert.Contains("sound Select", play.Do("click -2.5 -7.5", "wait 1.5"));
        // The two-block group in column 3 scores 2 and leaves 166 blocks.
        Assert.Equal("2", play.Show("Score")[0].Text);
        Assert.Equal(166, play.Show("Block").Count);
        // The old row 2 block, colour 2 under Checker, has dropped to the bottom and shows blue,
        // and the column's top cell is now empty.
        Assert.Equal("blue", play.Show("Block").Single(b => b.At == "-2.5 -7.5").Color);
        Assert.DoesNotContain(play.Show("Block"), b => b.At == "-2.5 5.5");
    }

    [Fact]
    public void AnEmptiedColumnClosesTowardTheLeft()
    {
        Play play = new Play("06SameGame");
        Colors((x, y) => x == 0 ? 0 : x == 1 ? 1 : 2 + y % 2);
        play.Do("click -5.5 0.5", "wait 1.5");
        Assert.Equal("14", play.Show("Score")[0].Text);
        // Emptying column 0 scores 14; the former column 1, colour 1, shifts into its place as
        // green, and the rightmost column is left empty.
        Assert.All(play.Show("Block").Where(b => b.X == -5.5f), b => Assert.Equal("green", b.Color));
        Assert.DoesNotContain(play.Show("Block"), b => b.X == 5.5f);
    }

    [Fact]
    public void ALoneBlockOnlyPlaysGravitas()
    {
        Play play = new Play("06SameGame");
        Colors(Checker);
        Assert.Equal("sound Gravitas\n", play.Do("click 0.5 0.5", "wait 1").Replace("\r", ""));
        Assert.Equal(168, play.Show("Block").Count);
        Assert.Equal("0", play.Show("Score")[0].Text);
    }

    [Fact]
    public void ShuffleCountsDownThenRestarts()
    {
        Play play = new Play("06SameGame");
        string colors = string.Join(",", play.Show("Block").Select(b => b.Color));
        // The shuffle button at (4, -9) counts down from 3; after the last shuffle it reads
        // Re/Start, and the next click reloads the scene.
        play.Do("click 4 -9");
        Assert.Equal("2", play.Show("Count")[0].Text);
        Assert.NotEqual(colors, string.Join(",", play.Show("Block").Select(b => b.Color)));
        play.Do("click 4 -9", "click 4 -9");
        Assert.Equal("Re/Start", play.Show("Count")[0].Text);
        Assert.Contains("scene 06SameGame", play.Do("click 4 -9"));
        Assert.Equal("3", play.Show("Count")[0].Text);
    }

    [Fact]
    public void ClearingTheBoardOrLeavingOneBlockBringsTheRestartMarker()
    {
        Play play = new Play("06SameGame");
        Colors((x, y) => 0);
        play.Do("click 0.5 0.5", "wait 0.1");
        Assert.Single(play.Show("Good"));
        Assert.Equal("0 0", play.Show("ReStart")[0].At);
        Assert.Contains("scene 06SameGame", play.Do("wait 2", "click 1 1"));

        // Acts on the reloaded scene's blocks: one odd block sits in the corner, so clearing the
        // rest leaves a single block.
        Colors((x, y) => x == 0 && y == 0 ? 1 : 0);
        play.Do("click 0.5 0.5", "wait 0.1");
        Assert.Single(play.Show("TT"));
        Assert.Equal("0 0", play.Show("ReStart")[0].At);
    }
}
