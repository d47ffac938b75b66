// The start: does the host's part of Unity's player. Builds scene 0, then reads one command a line from standard input.
using System;
using System.IO;
using StandIn;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            Directory.CreateDirectory(Path.Combine(home, "Documents"));
            Directory.CreateDirectory(Path.Combine(home, "Pictures"));
            var commands = new Commands(Console.Out);
            commands.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
            Console.WriteLine("Ready. Commands: click, type, enter, key, hold, release, cell, ui, frames, wait, show, quit.");
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
            {
                try { commands.Execute(line); }
                catch (Exception e) { Console.WriteLine("! " + e.Message); }
            }
            return 0;
        }
    }
}
