// Stand-in for the terminal payment service ("TerminalServices"), the server that drives the
// payment terminal. It is not the real service: it keeps one SIBS and one EMIS terminal in memory
// and computes each XML-RPC answer from the request and that state.
using System;
using System.Threading;

namespace TerminalServices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9100;
            TerminalServicesStandIn.Start(port);
            Console.WriteLine("TerminalServices stand-in listening on port {0}", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
