using System;
using UnityEngine;

/// <summary>
/// The start: builds the scene and reads the player's commands from standard input, one a line.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "zapr")
        {
            ZaprExample.Run();
            return 0;
        }
        int? seed = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--seed" && i + 1 < args.Length)
            {
                seed = int.Parse(args[++i]);
            }
        }
        Host host = Host.Start(seed);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            host.Run(line);
        }
        return 0;
    }
}
