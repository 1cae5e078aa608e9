// The start: does the engine's part (see README). Builds the scenes, starts at Splash, runs frames
// at 1/60 s and reads one command a line from standard input, printing the screen after each.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Commands.start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Commands.run(line, Console.Out)) break;
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }
}
