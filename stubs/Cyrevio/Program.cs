// Stand-in for the game Cyrevio.exe, a host program that this machine lacks. The editor starts it
// next to GarraLia.exe with "--scenario <guid> --start"; it prints the arguments it got and
// appends them to the game-launch log, $CYREVIO_GAME_LOG or else $HOME/cyrevio-game.log.
using System;
using System.IO;

namespace Cyrevio
{
    static class Program
    {
        static void Main(string[] args)
        {
            string line = "Cyrevio.exe " + string.Join(" ", args);
            string log = Environment.GetEnvironmentVariable("CYREVIO_GAME_LOG");
            if (string.IsNullOrEmpty(log))
            {
                log = Environment.GetEnvironmentVariable("HOME") + "/cyrevio-game.log";
            }
            Console.WriteLine(line);
            File.AppendAllText(log, line + Environment.NewLine);
        }
    }
}
