// host/ plays the engine player's part: this is the start. It builds scene 0 and reads commands from
// standard input, one a line, until end of input or "quit". Options: --prefs FILE (PlayerPrefs file;
// default env LUDO_PREFS, else ludo-prefs.json in the current directory).
using System;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--prefs" && i + 1 < args.Length) PlayerPrefs.FilePath = args[++i];
            else if (args[i].StartsWith("--prefs=")) PlayerPrefs.FilePath = args[i].Substring("--prefs=".Length);
            else { Console.Error.WriteLine("usage: Ludo [--prefs FILE]  (commands on standard input)"); return 2; }
        }

        Host.Setup();
        Host.Start();
        string line;
        while (!Host.Quit && (line = Console.ReadLine()) != null)
        {
            // Piped commands are echoed so the output reads as a transcript.
            if (Console.IsInputRedirected && line.Trim().Length > 0) Host.Print("> " + line.Trim());
            Host.Execute(line);
        }
        return 0;
    }
}
