/*
 * Plays the 03PuzzleBubble scene through Play's text commands and checks the results. Many tests
 * first call Board to replace the bubbles with a known layout and use SetColor to fix the shot's
 * colour. The tests cover the aiming guide, wall bounces, matches and falls, the Next button, and
 * a board that fills to the bottom. The printed sound tells which outcome happened: Select with a
 * match, Gravitas with a shot that sticks without one.
 */
using System.Linq;
using Xunit;

public class BubbleTests
{
    /// <summary>Empties the board and hangs the given bubbles (column, row, colour) through the manager.</summary>
    private static void Board(Play play, params int[][] bubbles)
    {
        csBubbleManager.g_instance.ClearValue();
        csBubbleManager.g_instance.DeleteAllBlocks();
        play.Do("wait 0.5");
        // Bubbles are hung only after the clear and the half-second wait, so the test starts from
        // the listed bubbles alone.
        foreach (int[] b in bubbles) csBubbleManager.g_instance.CreateBubble(b[0], b[1], b[2]);
    }

    [Fact]
    public void HoldingDrawsTheGuideAndReleasingShootsABallThatBouncesAndSticks()
    {
        Play play = new Play("03PuzzleBubble");
        play.Do("hold -5 -3");
        Seen[] bars = play.Show("Bar").OrderBy(b => b.Y).ToArray();
        Assert.Equal(2, bars.Length);
        Assert.Equal(-3f, bars[0].X, 1);
        Assert.Equal(-4.6f, bars[0].Y, 1);
        Assert.Equal(-0.88f, bars[1].X, 1);
        Assert.Equal(1.9f, bars[1].Y, 1);
        play.Do("hold -5 7");
        Assert.Empty(play.Show("Bar"));
        play.Do("click 0 7", "wait 1");
        // Aiming above y 7 draws no guide and fires nothing, so the ball stays loaded at 0 -7.5.
        Assert.Equal("0 -7.5", play.Show("Ball")[0].At);

        int bubbles = play.Show("Bubble").Count;
        play.Do("click -5 -5", "wait 0.4");
        // Aimed at -5 -5, the ball passes x -5 within 0.4 s and is back on the right of it 0.4 s
        // later.
        Assert.True(play.Show("Ball")[0].X < -5, "the ball reaches the left wall");
        play.Do("wait 0.4");
        Assert.True(play.Show("Ball")[0].X > -5, "and bounces off it");
        string printed = play.Do("wait 2");
        // Either a match played Select, or the shot stuck and added one bubble. In both cases the
        // ball is then reloaded at 0 -7.5.
        Assert.True(printed.Contains("sound Select") || play.Show("Bubble").Count == bubbles + 1);
        Assert.Equal("0 -7.5", play.Show("Ball")[0].At);
        Assert.Contains(play.Show("Bubble"), b => b.Color == play.Show("NextBall")[0].Color);
    }

    [Fact]
    public void AMatchRemovesItsGroupAndWhatNoLongerHangsAndAClearedBoardLoadsAStage()
    {
        Play play = new Play("03PuzzleBubble");
        // Two colour-0 bubbles sit in row 0 at columns 5 and 6, with a colour-1 and a colour-2
        // bubble below them in column 4. A colour-0 shot completes a group of three, all five
        // bubbles leave the board, and the score is 5.
        Board(play, new[] { 5, 0, 0 }, new[] { 6, 0, 0 }, new[] { 4, 1, 1 }, new[] { 4, 2, 2 });
        csBubbleManager.g_instance.m_csBubbleBall.SetColor(0);
        Assert.Contains("sound Select", play.Do("click 0 5", "wait 1.2"));
        Assert.Equal("5", play.Show("Score")[0].Text);
        Assert.Empty(play.Show("Bubble"));
        Assert.Single(play.Show("Next"), n => n.Sprite == "");
        play.Do("wait 1");
        // A second later a stage has loaded, with bubbles on the top row at y 5.5.
        Assert.Contains(play.Show("Bubble"), b => b.Y == 5.5f);
    }

    [Fact]
    public void TapsBelowTheBoardWhileAMatchFallsNeverShootTheLastAimAgain()
    {
        // Each start offset puts a tap's release on a different frame, one of them the first after the fall.
        foreach (string wait in new[] { "wait 0", "wait 0.02", "wait 0.04" })
        {
            Play play = new Play("03PuzzleBubble");
            // The colour-0 shot matches the pair in row 0, while the colour-1 bubble at column 2
            // stays, so exactly one bubble should remain.
            Board(play, new[] { 5, 0, 0 }, new[] { 6, 0, 0 }, new[] { 2, 0, 1 });
            csBubbleManager.g_instance.m_csBubbleBall.SetColor(0);
            play.Do("click 0 5", wait);
            // Sixty taps below the board during and after the fall. Any of them firing would print
            // Gravitas or leave more than one bubble.
            string printed = play.Do(Enumerable.Repeat("click 0 -9.5", 60).Concat(new[] { "wait 2" }).ToArray());
            Assert.DoesNotContain("sound Gravitas", printed);
            Assert.Single(play.Show("Bubble"));
        }
    }

    [Fact]
    public void AShotWithoutMatchOnlyPlaysGravitas()
    {
        Play play = new Play("03PuzzleBubble");
        // With only one colour-0 bubble, the colour-0 shot makes a pair and sticks: three bubbles
        // remain and nothing is scored.
        Board(play, new[] { 5, 0, 0 }, new[] { 6, 0, 1 });
        csBubbleManager.g_instance.m_csBubbleBall.SetColor(0);
        Assert.Contains("sound Gravitas", play.Do("click 0 5", "wait 1.2"));
        Assert.Equal(3, play.Show("Bubble").Count);
        Assert.Equal("0", play.Show("Score")[0].Text);
    }

    [Fact]
    public void TheNextButtonLoadsAStageFromTheStageFiles()
    {
        Play play = new Play("03PuzzleBubble");
        string printed = play.Do("click 4 -9");
        Assert.Contains("sound Notification", printed);
        Assert.Contains("sound EFFECT2", printed);
        Assert.Contains(play.Show("Bubble"), b => b.Y == 5.5f);
        Assert.All(play.Show("Bubble"), b => Assert.True(b.Y >= -3.5f));
    }

    [Fact]
    public void ABubbleStuckInTheBottomRowWhitensTheBoardAndLoadsAStage()
    {
        Play play = new Play("03PuzzleBubble");
        // Column 5 is filled from row 0 to 12 in alternating colours 0 and 1. The colour-2 shot
        // cannot match, so it stays in the bottom row.
        Board(play, Enumerable.Range(0, 13).Select(y => new[] { 5, y, y % 2 }).ToArray());
        csBubbleManager.g_instance.m_csBubbleBall.SetColor(2);
        play.Do("click 0 5", "wait 0.1");
        Assert.All(play.Show("Bubble"), b => Assert.Equal("White", b.Sprite));
        Assert.Single(play.Show("TT"));
        play.Do("wait 2");
        // Two seconds on, a fresh stage has hung bubbles with the normal sprite, none of them
        // below y -3.5.
        Assert.Contains(play.Show("Bubble"), b => b.Y == 5.5f && b.Sprite == "Bubble");
        Assert.All(play.Show("Bubble"), b => Assert.True(b.Y >= -3.5f));
    }
}
