// The host's part of Unity's player: loads a scene through its builder, runs the frames and hands the user's
// commands on as pointer and key input. Commands are in world units.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public class Player
{
    public Player(string scene, int mode)
    {
        Scenes.Register(mode);
        Engine.Load(scene);
        Engine.Frame();
    }

    public bool Quit { get { return Engine.QuitRequested; } }

    /// <summary>Runs one command: click X Y, drag X1 Y1 X2 Y2, hold X Y, wait S, escape or show.</summary>
    public void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        bool numbers = !n.Any(float.IsNaN);
        if (w.Length == 3 && w[0] == "click" && numbers)
        {
            Frames(n[0], n[1], true, 2);
            Frames(n[0], n[1], false, 1);
        }
        else if (w.Length == 5 && w[0] == "drag" && numbers)
        {
            Frames(n[0], n[1], true, 1);
            for (int i = 1; i <= 10; i++) Frames(n[0] + (n[2] - n[0]) * i / 10, n[1] + (n[3] - n[1]) * i / 10, true, 1);
            Frames(n[2], n[3], false, 1);
        }
        else if (w.Length == 3 && w[0] == "hold" && numbers)
        {
            // A new press is held one frame after it, as in a click, so what the held button draws is seen.
            Frames(n[0], n[1], true, Input.GetButton("Fire1") ? 1 : 2);
        }
        else if (w.Length == 2 && w[0] == "wait" && numbers)
        {
            for (int i = 0; i < Math.Round(n[0] / Engine.DeltaTime) && !Quit; i++) Engine.Frame();
        }
        else if (w.Length == 1 && w[0] == "escape")
        {
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
        }
        else if (w.Length == 1 && w[0] == "show")
        {
            Console.Write(Show());
        }
        else if (w.Length > 0)
        {
            Console.WriteLine("can't read: " + line + " (commands: click X Y, drag X1 Y1 X2 Y2, hold X Y, wait S, escape, show)");
        }
    }

    private void Frames(float x, float y, bool pressed, int count)
    {
        for (int i = 0; i < count && !Quit; i++)
        {
            Engine.SetPointer(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), pressed);
            Engine.Frame();
        }
    }

    /// <summary>One line for each active object that would be seen, top to bottom.</summary>
    public string Show()
    {
        StringBuilder sb = new StringBuilder();
        IEnumerable<Transform> seen = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t =>
            t.GetComponent<SpriteRenderer>() != null || t.GetComponent<TextMesh>() != null || t.GetComponent<UnityEngine.UI.Text>() != null
            || t is RectTransform || t.GetComponent<Animator>() != null || t.GetComponent<ParticleSystem>() != null);
        foreach (Transform t in seen.OrderByDescending(t => Math.Round(t.position.y, 2)).ThenBy(t => t.position.x))
        {
            sb.Append(t.name).Append(' ').Append(((Vector2)t.position).ToString());
            SpriteRenderer sr = t.GetComponent<SpriteRenderer>();
            if (sr != null) sb.Append(" sprite=").Append(sr.sprite == null ? "none" : sr.sprite.name).Append(" color=").Append(sr.color);
            TextMesh tm = t.GetComponent<TextMesh>();
            if (tm != null) sb.Append(" text=\"").Append(tm.text.Replace("\r\n", "/").Replace("\n", "/")).Append("\" color=").Append(tm.color);
            UnityEngine.UI.Text ui = t.GetComponent<UnityEngine.UI.Text>();
            if (ui != null) sb.Append(" text=\"").Append(ui.text).Append('"');
            if (t is RectTransform rt) sb.Append(" size=").Append(rt.sizeDelta.ToString());
            Animator an = t.GetComponent<Animator>();
            if (an != null) foreach (var b in an.bools) sb.Append(' ').Append(b.Key).Append('=').Append(b.Value ? "true" : "false");
            sb.AppendLine();
        }
        return sb.ToString();
    }
}
