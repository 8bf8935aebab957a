/*
 * Plays the 04BrickBreaker scene through Play's text commands (hold, click, wait) and checks what
 * Show reports and what Do prints. The tests cover the aiming guide, a volley that breaks a block
 * and brings a new row, the AddBall pickup, the Down button's recall, and the restart once a stone
 * passes the bottom.
 */
using System.Globalization;
using System.Linq;
using Xunit;

public class BrickTests
{
    /// <summary>
    /// Formats with the invariant culture, so fractional coordinates always use a dot as the
    /// decimal separator, whatever the machine's culture.
    /// </summary>
    private static string Aim(float x, float y) { return string.Format(CultureInfo.InvariantCulture, "click {0} {1}", x, y); }

    [Fact]
    public void HoldingDrawsTheGuideToTheFirstWallAndItsBounce()
    {
        Play play = new Play("04BrickBreaker");
        play.Do("hold -5 -5");
        Seen[] bars = play.Show("Bar").OrderBy(b => b.Y).ToArray();
        Assert.Equal(2, bars.Length);
        Assert.Equal("-3 -5.8", bars[0].At);
        Assert.Equal(0f, bars[1].X, 1);
        Assert.Equal(-2.2f, bars[1].Y, 1);
        play.Do("hold -5 7");
        Assert.Empty(play.Show("Bar"));
        // With the pointer at y 7 no guide is drawn. A click there prints nothing and leaves the
        // ball at its start, 0 -7.
        Assert.Equal("", play.Do("click 0 7", "wait 1"));
        Assert.Equal("0 -7", play.Show("BrickBall")[0].At);
    }

    [Fact]
    public void AVolleyBreaksBlocksThenTheRowsMoveDownAndANewRowComes()
    {
        Play play = new Play("04BrickBreaker", seed: 2);
        Seen stone = play.Show("Stone").First();
        string printed = play.Do(Aim(stone.X, stone.Y), "wait 1");
        Assert.Contains("sound Select", printed);
        // Down shows yellow while the volley is under way and white again once it has ended.
        Assert.Equal("yellow", play.Show("Down")[0].Color);
        play.Do("wait 4");
        Assert.Equal("1", play.Show("Score")[0].Text);
        Assert.Equal("white", play.Show("Down")[0].Color);
        Assert.Single(play.Show("AddBall"), a => a.Y == 2.25f);
        Assert.All(play.Show("Number").Where(n => n.Y == 3.75f), n => Assert.Equal("2", n.Text));
        // The struck stone is gone: nothing is left at its x in the row that now sits at 2.25.
        Assert.DoesNotContain(play.Show(), s => s.X == stone.X && s.Y == 2.25f);
        float x = play.Show("BrickBall")[0].X;
        Assert.NotEqual(0f, x);

        // Picks the block straight above the first stone, leaving out its Number label, which
        // shares the same position.
        Seen above = play.Show().Single(s => s.X == stone.X && s.Y == 3.75f && s.Name != "Number");
        Assert.Equal("Stone", above.Name);
        Assert.Contains("sound Gravitas", play.Do(Aim(above.X, above.Y), "wait 4"));
        // After the second volley, that block sits one row lower at 2.25 and shows 1.
        Assert.Equal("1", play.Show("Number").Single(n => n.X == stone.X && n.Y == 2.25f).Text);
    }

    [Fact]
    public void TheAddBallPickupAddsABallForTheNextVolley()
    {
        Play play = new Play("04BrickBreaker");
        Seen add = play.Show("AddBall")[0];
        play.Do(Aim(add.X, add.Y), "wait 4");
        Assert.Equal("2", play.Show("BallCount")[0].Text);
        Assert.Equal(2, play.Show("BrickBall").Count);
    }

    [Fact]
    public void TheDownButtonCallsEveryBallBack()
    {
        Play play = new Play("04BrickBreaker");
        // Pressing Down while no ball is out prints nothing.
        Assert.Equal("", play.Do("click 4 -9"));
        play.Do("click -5 -5", "wait 0.3");
        Assert.True(play.Show("BrickBall")[0].Y > -6);
        Assert.Contains("sound EFFECT2", play.Do("click 4 -9", "wait 0.5"));
        // Mid-volley, the press plays EFFECT2 and brings the ball back to its start at y -7.
        Assert.Equal(-7f, play.Show("BrickBall")[0].Y);
        Assert.Equal("white", play.Show("Down")[0].Color);
        Assert.Equal(2.25f, play.Show("Number").Min(n => n.Y));
    }

    [Fact]
    public void AStoneBelowTheBoardWhitensItAndTheSceneStartsAgain()
    {
        Play play = new Play("04BrickBreaker");
        // Seven shoot-and-recall rounds; by then the test expects a stone to have passed the
        // bottom.
        for (int i = 0; i < 7; i++) play.Do("click -5 -5", "wait 0.3", "click 4 -9", "wait 0.1");
        Assert.Single(play.Show("TT"));
        Assert.All(play.Show("Stone"), s => Assert.Equal("White", s.Sprite));
        Assert.Contains("scene 04BrickBreaker", play.Do("wait 2"));
        Assert.Equal("1", play.Show("BallCount")[0].Text);
    }
}
