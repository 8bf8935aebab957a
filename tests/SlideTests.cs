/*
 * Plays the 05SlidePuzzle scene and reads its 3 x 3 board as nine characters with the blank as 0.
 * Solve turns any shuffle into the clicks that restore 123456780, so the tests can check the
 * timer, the moves, the kept bests and both pickers.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class SlideTests
{
    /// <summary>
    /// Maps a cell index t to its click point: x = s_At[t % 3] and y = -s_At[t / 3], so t = 5 is
    /// click 4 0.
    /// </summary>
    private static float[] s_At = { -4, 0, 4 };

    /// <summary>The 3 x 3 board as shown, row by row from the top, the blank as '0'.</summary>
    private static string Board(Play play)
    {
        return string.Concat(play.Show("SlideNumber").Select(n => n.Text == "" ? "0" : n.Text));
    }

    /// <summary>The clicks that put the board back in order, found by a breadth-first search.</summary>
    private static string[] Solve(string start)
    {
        // prev maps each board reached to its parent and to the index the blank moved to; it also
        // serves as the visited set.
        Dictionary<string, (string, int)> prev = new Dictionary<string, (string, int)> { [start] = (null, -1) };
        Queue<string> queue = new Queue<string>(new[] { start });
        // Stops as soon as the goal is reached, and does no search if start is already solved; a
        // board that cannot reach the goal empties the queue, and Dequeue throws.
        while (!prev.ContainsKey("123456780"))
        {
            string s = queue.Dequeue();
            int b = s.IndexOf('0');
            // The blank moves up, down, left or right; -1 marks a side move blocked by the board's
            // edge, and t outside 0 to 8 covers the top and bottom.
            foreach (int t in new[] { b - 3, b + 3, b % 3 > 0 ? b - 1 : -1, b % 3 < 2 ? b + 1 : -1 })
            {
                if (t < 0 || t > 8) continue;
                char[] c = s.ToCharArray();
                (c[b], c[t]) = (c[t], c[b]);
                string n = new string(c);
                // TryAdd keeps only the first path to each board, which breadth-first order makes
                // a shortest one.
                if (prev.TryAdd(n, (s, t))) queue.Enqueue(n);
            }
        }
        List<string> clicks = new List<string>();
        // Walks back from the goal to start and inserts each click at the front, so the clicks
        // come out in play order; each click is on the tile that slid into the blank.
        for (string s = "123456780"; prev[s].Item1 != null; s = prev[s].Item1)
        {
            int t = prev[s].Item2;
            clicks.Insert(0, string.Format(CultureInfo.InvariantCulture, "click {0} {1}", s_At[t % 3], -s_At[t / 3]));
        }
        return clicks.ToArray();
    }

    [Fact]
    public void StartShufflesTheNumberedBoardAndStartsTheTimer()
    {
        Play play = new Play("05SlidePuzzle");
        Assert.Equal("123456780", Board(play));
        Assert.Equal("white", play.Show("Slide").Single(s => s.At == "4 -4").Color);
        Assert.Equal("", play.Do("click 4 0", "wait 0.1"));
        play.Do("click -4 -9", "wait 2.1");
        Assert.Equal("Again", play.Show("StartText")[0].Text);
        Assert.NotEqual("123456780", Board(play));
        Assert.Equal("00:02", play.Show("Time")[0].Text);
        Assert.Equal("0", play.Show("Moves")[0].Text);
    }

    [Fact]
    public void OnlyATileBesideTheBlankMoves()
    {
        Play play = new Play("05SlidePuzzle");
        play.Do("click -4 -9");
        string board = Board(play);
        // near is the blank's left neighbour, or its right one when the blank is in the left
        // column; far is corner 8 when the blank is at 0 and corner 0 otherwise.
        int b = board.IndexOf('0'), far = b == 0 ? 8 : 0, near = b % 3 > 0 ? b - 1 : b + 1;
        Assert.Equal("", play.Do(string.Format("click {0} {1}", s_At[far % 3], -s_At[far / 3])));
        Assert.Equal(board, Board(play));
        Assert.Equal("sound Gravitas\n", play.Do(string.Format("click {0} {1}", s_At[near % 3], -s_At[near / 3])).Replace("\r", ""));
        Assert.Equal('0', Board(play)[near]);
        Assert.Equal(board[near], Board(play)[b]);
        Assert.Equal("1", play.Show("Moves")[0].Text);
    }

    [Fact]
    public void PuttingTheTilesInOrderStopsTheTimerAndKeepsTheBest()
    {
        Play play = new Play("05SlidePuzzle");
        play.Do("click -4 -9", "wait 1.1");
        string[] clicks = Solve(Board(play));
        play.Do(clicks);
        Assert.Equal("123456780", Board(play));
        Assert.Single(play.Show("Good"));
        Assert.Equal("Start", play.Show("StartText")[0].Text);
        string time = play.Show("Time")[0].Text;
        play.Do("wait 2");
        Assert.Equal(time, play.Show("Time")[0].Text);
        Assert.Equal(time, play.Show("BestTime")[0].Text);
        Assert.Equal(clicks.Length.ToString(), play.Show("BestMoves")[0].Text);

        // The second round waits 2.1 s before solving against the first round's 1.1 s, so its time
        // is longer and the best time stays.
        play.Do("click -4 -9", "wait 2.1");
        play.Do(Solve(Board(play)));
        Assert.Single(play.Show("Good"));
        Assert.Equal(time, play.Show("BestTime")[0].Text);
        Assert.Equal(clicks.Length.ToString(), play.Show("BestMoves")[0].Text);
    }

    [Fact]
    public void CountOpensTheSizePickerAndASizeReloadsTheBoard()
    {
        Play play = new Play("05SlidePuzzle");
        play.Do("click 0 -9");
        Assert.All(play.Show("SlideNumber"), n => Assert.Equal("", n.Text));
        Assert.Equal("green", play.Show("Size3")[0].Color);
        play.Do("click 5 5");
        Assert.Equal("123456780", Board(play));
        Assert.Equal("7 0", play.Show("Size3")[0].At);
        Assert.Contains("scene 05SlidePuzzle", play.Do("click 0 -9", "click -0.5 0", "wait 0.1"));
        Assert.Equal(25, play.Show("Slide").Count);
        Assert.Equal("5", play.Show("CountText")[0].Text);
        play.Do("click 0 -9");
        Assert.Equal("green", play.Show("Size5")[0].Color);
    }

    [Fact]
    public void ColorTurnsTheTilesWhiteAndTheChoiceIsKept()
    {
        Play play = new Play("05SlidePuzzle");
        play.Do("click 4 -9");
        Assert.Equal("White", play.Show("ColorText")[0].Text);
        Assert.All(play.Show("Slide"), s => Assert.Equal("white", s.Color));
        play.Do("click -5 9", "click 0 0", "wait 0.1");
        Assert.Equal("White", play.Show("ColorText")[0].Text);
        Assert.All(play.Show("Slide"), s => Assert.Equal("white", s.Color));
        play.Do("click 4 -9");
        Assert.Contains(play.Show("Slide"), s => s.Color != "white");
    }
}
