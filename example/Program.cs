// The start: builds the game's scene with its saves in save/, shows the screen and reads typed touches.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Starts the game with its saves in ./save and debug on when "--debug" is among the arguments.
    /// It prints the screen once, then runs one command for each input line until input ends or the
    /// application asks to quit.
    /// </summary>
    public static void Main(string[] args)
    {
        Host.Launch(Path.Combine(Directory.GetCurrentDirectory(), "save"), args.Contains("--debug"));
        Console.Write(Host.Screen());
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            // Splits only at the first space, so "slide Music 0.5" becomes "slide" and "Music
            // 0.5".
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            string said = null;
            switch (words[0])
            {
                case "click":
                    said = Host.Click(arg);
                    break;
                case "toggle":
                    said = Host.Toggle(arg);
                    break;
                case "slide":
                    // The first word is the name and the last word is the value, so "Music 0.5"
                    // gives Slide("Music", 0.5). With a single word, that word is both the name
                    // and the number to parse.
                    string[] parts = arg.Split(' ');
                    said = Host.Slide(parts[0], float.Parse(parts[parts.Length - 1]));
                    break;
                case "key":
                    Host.Key(arg);
                    break;
                case "wait":
                    Host.Wait(float.Parse(arg));
                    break;
                case "show":
                    said = Host.Screen();
                    break;
                // An empty line does nothing, while any other unknown word prints the list of
                // commands.
                case "":
                    break;
                default:
                    said = "commands: click NAME, toggle NAME, slide NAME VALUE, key KEY, wait SECONDS, show";
                    break;
            }
            // Key and Wait print nothing. TrimEnd removes the trailing newline that Screen leaves.
            if (said != null)
                Console.WriteLine(said.TrimEnd());
        }
    }
}
