// Starts the game and reads the player's input from standard input, one command a line:
// click PATH, slider PATH VALUE, hover PATH, unhover PATH, drag FROM TO, key Escape,
// wait SECONDS, online on|off, show, quit.
using System;
using UnityEngine;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            Player.Launch();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    if (!Player.Command(line))
                    {
                        Console.WriteLine("unknown command: " + line);
                    }
                }
                catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException)
                {
                    Console.WriteLine(e.Message);
                }
            }
        }
    }
}
