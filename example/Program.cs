// The host's part: starts the game's scene (or, with "dice", the dice prototype's), then runs frames
// on typed commands read from standard input until it ends.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "dice") DiceScene.Build();
        else GameScene.Build();

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            try { Console.Write(Commands.Run(line)); }
            catch (ArgumentException e) { Console.WriteLine(e.Message); }
        }
    }
}
