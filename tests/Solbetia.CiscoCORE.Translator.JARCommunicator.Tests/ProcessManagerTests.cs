/*
 * Runs five rounds in which 64 parallel calls start processes through one ProcessManager. Even
 * indices start processes that exit at once, and odd ones start 30-second sleeps that are
 * collected. Disposing the manager must end every sleep within five seconds, and the finally block
 * kills any survivor.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading.Tasks;
using Xunit;

namespace Solbetia.CiscoCORE.Translator.JARCommunicator.Tests
{
    public class ProcessManagerTests
    {
        /// <summary>
        /// Processes started from several threads, while others started beside them exit, are all
        /// killed when the manager is disposed.
        /// </summary>
        [Fact]
        public void DisposeKillsEveryProcessStartedWhileOthersExit()
        {
            var running = new ConcurrentBag<Process>();
            try
            {
                for (int round = 0; round < 5; round++)
                {
                    using (var manager = new ProcessManager())
                    {
                        Parallel.For(0, 64, i =>
                        {
                            if (i % 2 == 0) manager.Start(new ProcessStartInfo("true") { UseShellExecute = false });
                            else running.Add(manager.Start(new ProcessStartInfo("sleep", "30") { UseShellExecute = false }));
                        });
                    }
                    // The bag grows across rounds, so earlier rounds' processes are checked again;
                    // they have already exited, so they pass at once.
                    Assert.All(running, p => Assert.True(p.WaitForExit(5000)));
                }
            }
            finally
            {
                foreach (var p in running)
                    if (!p.HasExited) p.Kill();
            }
        }
    }
}
