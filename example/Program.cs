using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Does the host's part that Unity does on a phone: loads the first scene, then reads one command a line from
/// standard input and prints what the screen shows after each. PlayerPrefs live in the user's data folder.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "arrow-catch", "prefs.txt");
        Engine.Reset(prefs);
        Scenes.Register();
        Engine.LoadScene("Loading");
        Player player = new Player();
        Console.WriteLine(player.Status());
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.WriteLine(player.Run(line));
    }
}
