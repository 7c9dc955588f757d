/*
 * Runs one module from the command line. The first argument picks the module and the rest are
 * NAME=VALUE parameters. Each output change is printed as "NAME = VALUE". Lines of standard input
 * are then split at the first space into an input name and a value and applied until input ends.
 * The program returns 2 on a usage or setup error and 0 at end of input.
 */
using System;
using System.Linq;

namespace Example
{
    /// <summary>
    /// The start: `dotnet run --project example -- MODULE NAME=VALUE ...`, then lines `NAME VALUE` on standard input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: example checklist|player|grouping [NAME=VALUE ...]");
                return 2;
            }
            Processor processor;
            try
            {
                processor = new Processor(args[0], args.Skip(1));
                processor.OutputChanged += (name, value) => Console.WriteLine("{0} = {1}", name, value);
                processor.Start();
            }
            catch (ArgumentException e)
            {
                Console.Error.WriteLine("error: " + e.Message);
                return 2;
            }
            string line;
            // ReadLine gives null when standard input closes, which ends the loop and returns 0.
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                // "VOLUME 30" sets VOLUME to "30", and "TITLE Hello world" keeps "Hello world"
                // whole. A line with no space, such as "PLAY", passes "", which a digital or
                // analog input rejects with an error.
                int space = line.IndexOf(' ');
                try
                {
                    processor.Set(space < 0 ? line : line.Substring(0, space), space < 0 ? "" : line.Substring(space + 1));
                }
                catch (ArgumentException e)
                {
                    // Errors from a line are printed to standard output and the loop goes on,
                    // unlike setup errors, which end the program.
                    Console.WriteLine("error: " + e.Message);
                }
            }
            return 0;
        }
    }
}
