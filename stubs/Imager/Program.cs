// Starts the imager stand-in alone: Imager.exe [port] [scan seconds]
using System;
using System.Threading;

namespace Imager
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5025;
            int scanSeconds = args.Length > 1 ? int.Parse(args[1]) : 5;
            using (var imager = new ImagerStandIn(port, Console.Out, scanSeconds))
            {
                Console.WriteLine($"Imager stand-in listening on 127.0.0.1:{imager.Port}");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
