// Stand-in for BluOS player devices: `dotnet run --project stubs/BluOSPlayer -- Kitchen Lounge Study:fixed` serves
// the named players on this machine (":fixed" makes a fixed-volume player) until it is stopped.
using System;
using System.Threading;

namespace BluOSPlayer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: BluOSPlayer NAME[:fixed] ...");
                return 2;
            }
            using (PlayerServer server = new PlayerServer(args, Console.Out))
            {
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
