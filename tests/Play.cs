// Runs the player as a user would: a scene, typed commands, and what it prints or shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
    public readonly Player m_Player;

    public Play(string scene, int seed = 1, int mode = 5)
    {
        // Clears saved PlayerPrefs so nothing a previous test stored carries over into this one.
        PlayerPrefs.DeleteAll();
        UnityEngine.Random.InitState(seed);
        // The player is built inside Run, so anything printed during loading is checked for error:
        // and then dropped.
        m_Player = Run(() => new Player(scene, mode), out _);
        Do("wait 0.1");
    }

    /// <summary>Runs the commands and returns what the player printed.</summary>
    public string Do(params string[] commands)
    {
        // Commands run in order, and all their output is gathered into one string.
        Run(() => { foreach (string c in commands) m_Player.Run(c); return 0; }, out string printed);
        return printed;
    }

    /// <summary>The `show` lines.</summary>
    public List<Seen> Show() { return m_Player.Show().Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(l => new Seen(l)).ToList(); }

    public List<Seen> Show(string name) { return Show().Where(s => s.Name == name).ToList(); }

    private static T Run<T>(Func<T> action, out string printed)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        // finally restores Console.Out even when the action throws, then fails the test if the
        // output contains error:.
        try { return action(); }
        finally
        {
            Console.SetOut(old);
            printed = sw.ToString();
            Assert.DoesNotContain("error:", printed);
        }
    }
}

public class Seen
{
    public readonly string Line, Name, Sprite, Color, Text;
    public readonly float X, Y;

    public Seen(string line)
    {
        Line = line.TrimEnd();
        // Name is everything before the first ' (x, y)'; every show line must carry that pair, or
        // float.Parse throws.
        Match m = Regex.Match(Line, @"^(.*?) \((-?[\d.]+), (-?[\d.]+)\)");
        Name = m.Groups[1].Value;
        X = float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
        Y = float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
        Sprite = Regex.Match(Line, @"sprite=(\S+)").Groups[1].Value;
        // A colour is either one word or a parenthesised tuple.
        Color = Regex.Match(Line, @"color=(\w+|\([^)]*\))").Groups[1].Value;
        Text = Regex.Match(Line, "text=\"([^\"]*)\"").Groups[1].Value;
    }

    /// <summary>
    /// X and Y in invariant form, as in -2.5 -7.5; tests compare it and append it to click.
    /// </summary>
    public string At { get { return string.Format(CultureInfo.InvariantCulture, "{0} {1}", X, Y); } }
}
