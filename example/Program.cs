/*
 * The console start: `dotnet run --project example [-- --save FOLDER]`, then one command a line.
 */
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        int save = Array.IndexOf(args, "--save");
        GameConsole.Start(save >= 0 && save + 1 < args.Length ? args[save + 1] : null);
        Console.WriteLine("SceneIntro loaded. Commands: tap NAME, touch, key escape, slide NAME VALUE, wait SECONDS, show, quit");
        string line;
        while (!GameConsole.Quit && (line = Console.ReadLine()) != null)
            GameConsole.Run(line);
        if (!GameConsole.Quit) GameConsole.Leave();
    }
}
