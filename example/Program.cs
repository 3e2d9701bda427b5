using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game at LoadingScene (or at the scene named by the first argument) and reads the
/// host's commands from standard input until it ends.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), Application.bundleIdentifier);
        var host = new Host(data, args.Length > 0 ? args[0] : null);
        Console.Write(host.TakeOutput());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(host.Run(line));
        }
    }
}
