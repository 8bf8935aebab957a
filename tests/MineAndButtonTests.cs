/*
 * Checks the 6 x 6 minefield of 07Mine by uncovering every cell and recounting each number, and
 * the 08BtnClick button whose text, width and flap toggle with each click.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

public class MineTests
{
    [Fact]
    public void EveryCellShowsItsMineCountOrItsMine()
    {
        Play play = new Play("07Mine", mode: 6);
        Assert.Equal(36, play.Show("Cell").Count);
        Assert.Equal("", play.Do("click 2 2"));
        Assert.All(play.Show("Cell"), c => Assert.Equal("Cell", c.Sprite));
        play.Do(play.Show("Cell").Select(c => "click " + c.At).ToArray());
        Seen[] mines = play.Show("Cell").Where(c => c.Sprite == "Mine").ToArray();
        Assert.Equal(4, mines.Length);
        string[] colors = { "white", "blue", "green", "red" };
        foreach (Seen n in play.Show("MineNumber").Where(n => !mines.Any(m => m.At == n.At)))
        {
            // Counts the mines whose centres lie within 2.5 of this number on both axes; the shown
            // number must equal it.
            int count = mines.Count(m => Math.Abs(m.X - n.X) < 2.5f && Math.Abs(m.Y - n.Y) < 2.5f);
            Assert.Equal(count.ToString(), n.Text);
            // Counts 0 to 3 map to white, blue, green and red; higher counts have no colour
            // checked.
            if (count < 4) Assert.Equal(colors[count], n.Color);
        }
    }
}

public class ButtonTests
{
    [Fact]
    public void TheButtonTogglesTextWidthAndFlapEveryTime()
    {
        Play play = new Play("08BtnClick");
        play.Do("click 0 -4");
        Assert.Equal("bbb", play.Show("TextTest")[0].Text);
        play.Do("wait 0.1");
        // The toggle shows only after time passes: right after the click the text still reads bbb,
        // then aaa.
        Assert.Equal("aaa", play.Show("TextTest")[0].Text);
        Assert.EndsWith("size=(100, 80)", play.Show("Green")[0].Line);
        Assert.EndsWith("flap=true", play.Show("Ani")[0].Line);
        play.Do("click 0 -4", "wait 0.1");
        Assert.Equal("bbb", play.Show("TextTest")[0].Text);
        Assert.EndsWith("size=(50, 80)", play.Show("Green")[0].Line);
        Assert.EndsWith("flap=false", play.Show("Ani")[0].Line);
    }

    [Fact]
    public void AClickElsewhereIsLoggedAndEscapeQuitsAfterAToggle()
    {
        Play play = new Play("08BtnClick");
        Assert.Equal("", play.Do("click 0 0"));
        play.Do("click 0 -4", "wait 0.2");
        // The output pairs world point (4, -8) with mouse position (500, 100) on a 600 x 1000
        // screen.
        Assert.Equal("mousePosition1 (500.00, 100.00)\nScreenToWorldPoint (4.00, -8.00)\nScreen (600.00, 1000.00)\n", play.Do("click 4 -8").Replace("\r", ""));
        play.Do("escape");
        Assert.True(play.m_Player.Quit);
    }
}
