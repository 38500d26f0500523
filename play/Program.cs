// The start: builds the scene the engine would load, then reads typed commands from standard input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        string scene = args.Length > 0 ? args[0] : "main";
        Session session = new Session(scene);
        Console.WriteLine(session.Screen());
        string line;
        while (!session.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(session.Do(line));
        }
        if (!session.Quit) session.Do("quit");
        return 0;
    }
}
