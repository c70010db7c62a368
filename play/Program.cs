/*
 * Builds the host from the options, reporting a bad option with the usage and exit code 2. It then
 * loads the first scene and runs one input line per command until quit or end of input.
 */
using System;

namespace Play
{
    // The start: runs the game as Unity would, reading the player's commands from standard input.
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameHost host;
            try
            {
                host = new GameHost(args);
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine(e.Message);
                Console.Error.WriteLine(GameHost.Usage);
                return 2;
            }
            host.Echo = true;
            host.Start();

            string line;
            while (!host.Quit && (line = Console.ReadLine()) != null)
            {
                try
                {
                    host.Run(line);
                }
                catch (Exception e)
                {
                    // An exception from one command is printed, and the loop goes on with the next
                    // line.
                    Console.WriteLine("error: " + e);
                }
            }
            return 0;
        }
    }
}
