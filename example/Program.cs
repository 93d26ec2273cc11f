using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The start: launches the game on main_menu and reads a player's commands from standard input
/// until "quit" or its end. "--platform IPhonePlayer" runs it as on an iPhone (Android by default).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--platform") Application.platform = Enum.Parse<RuntimePlatform>(args[1]);
        // The store's catalog, as a store console would give it: a price for each product. Purchases still answer unpaid.
        foreach ((string product, string price) in new[] { ("remove_ads", "$0.99"), ("hard_levels", "$1.99"), ("insane_levels", "$2.99"),
            ("pileofdiamonds_con", "$0.99"), ("bagofdiamonds_con", "$4.99"), ("chestofdiamonds_con", "$9.99") })
            UnityPurchasing.storeMetadata[StoreInventory.skuBaseString + product] = new ProductMetadata { localizedPriceString = price };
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
