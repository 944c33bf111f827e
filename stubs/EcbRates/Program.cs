// Stand-in for the European Central Bank's daily reference-rate feed: the program that serves it.
//   EcbRates <port> <rates.xml>
using System;
using System.Threading;

namespace EcbRates
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: EcbRates <port> <rates.xml>");
                return 1;
            }
            using (EcbRatesServer server = new EcbRatesServer(int.Parse(args[0]), args[1]))
            {
                Console.WriteLine("ECB rates on 127.0.0.1:" + server.Port + " from " + args[1]);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
