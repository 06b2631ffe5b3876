// The start: it does what the engine and the scenes would do, then reads typed commands from
// standard input until it ends. The first argument sets the run mode (Development, SDKFunc or Normal).
using System;

static class Program
{
    static void Main(string[] args)
    {
        Scenes.Start(args.Length > 0 ? Enum.Parse<GameManager.RunMode>(args[0]) : GameManager.RunMode.Normal);
        Console.WriteLine(Commands.Help);
        string line;
        while ((line = Console.ReadLine()) != null)
            if (line.Trim() != "")
                Commands.Run(line);
    }
}
