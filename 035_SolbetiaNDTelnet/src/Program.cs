/*
 * Takes a host name from the first argument and runs an interactive telnet console against it,
 * discarding any exception.
 */
using System;

namespace Solbetia.ND.Telnet
{
  internal class Program
  {
    private static void Main(string[] args)
    {
      // Without arguments the program exits without connecting.
      if (args.Length == 0) return;

      var remoteHost = args[0];
      Console.Title = "Connecting to " + remoteHost;

      using (var telnetWrapper = new TelnetWrapper())
      {
        try
        {
          telnetWrapper.RunConsole(remoteHost);
        }
        catch
        {
          // Ignore
        }
      }
    }
  }
}
