using System;
using UnityEngine;

/// <summary>
/// The start: launches the game on main_menu and reads a player's commands from standard input
/// until "quit" or its end. "--platform IPhonePlayer" runs it as on an iPhone (Android by default).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[1]);
        Host.Launch();
        Console.Write(Host.Screen());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            string error = Host.Run(line);
            if (error != null) Console.WriteLine(error);
            Console.Write(Host.Screen());
        }
        PlayerPrefs.Save();
    }
}
