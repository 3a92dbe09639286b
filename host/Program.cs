using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game as the device would and runs it from typed commands, one a line, read from
/// standard input or from the file given as argument. "--debug" adds the developer helpers.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        bool debug = Array.IndexOf(args, "--debug") >= 0;
        string file = Array.Find(args, a => a != "--debug");
        TextReader input = file != null ? new StreamReader(file) : Console.In;

        Game.Start(debug);
        string line;
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            string output = Commands.Execute(line);
            if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
        }
        Application.Quit();
        return 0;
    }
}
