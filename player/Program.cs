// The start: `dotnet run --project player -- [SCENE [MODE]]`, then one command a line on standard input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "00GameMenu";
        int mode = args.Length > 1 ? int.Parse(args[1]) : 5;
        Player player = new Player(scene, mode);
        string line;
        while (!player.Quit && (line = Console.ReadLine()) != null)
        {
            player.Run(line);
        }
        return 0;
    }
}
