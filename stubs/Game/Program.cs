// Stand-in for the game that the launcher starts (launcher.xml's GameExecutable); not part of
// the launcher. It only records that it was started, as a line in game.log beside it.
using System;
using System.IO;

namespace Game
{
    static class Program
    {
        static void Main()
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game.log"),
                DateTime.Now.ToString("s") + " started" + Environment.NewLine);
        }
    }
}
