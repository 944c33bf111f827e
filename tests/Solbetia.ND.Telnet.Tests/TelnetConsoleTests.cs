/*
 * A nested Console class runs the telnet client under mono inside `script`, which gives it a
 * pseudo-terminal. A background thread copies everything it prints into a locked buffer. Tests
 * poll that buffer for expected text and write keystrokes to the process's stdin. Dispose kills
 * the process if it is still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Solbetia.ND.Telnet.Tests
{
    /// <summary>
    /// Starts Solbetia.ND.Telnet.exe as a user does, in a terminal (a pty made by `script`), and types
    /// into it against the telnet peer on 127.0.0.1:23.
    /// </summary>
    public class TelnetConsoleTests
    {
        sealed class Console : IDisposable
        {
            readonly Process _process;
            readonly StringBuilder _screen = new StringBuilder();

            public Console(string host)
            {
                var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Solbetia.ND.Telnet.exe");
                // The `script` flags are -q (quiet), -f (flush output at once), -e (return the
                // child's exit code) and -c (run the command). The typescript file is sent to
                // /dev/null.
                var info = new ProcessStartInfo("script", "-qfec \"mono '" + exe + "' " + host + "\" /dev/null")
                {
                    UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
                };
                // The child sees an xterm terminal type inside the pty.
                info.EnvironmentVariables["TERM"] = "xterm";
                _process = Process.Start(info);
                // As a background thread, the reader does not keep the test process alive. It
                // shares the _screen lock with Screen.
                new Thread(() =>
                {
                    var buf = new char[1024];
                    int n;
                    // Read returns 0 once `script` closes its output, which ends the loop.
                    while ((n = _process.StandardOutput.Read(buf, 0, buf.Length)) > 0)
                        lock (_screen) _screen.Append(buf, 0, n);
                }) { IsBackground = true }.Start();
            }

            public string Screen { get { lock (_screen) return _screen.ToString(); } }

            public void WaitFor(string text, int from = 0)
            {
                // Polls at most 200 times, 100 ms apart, so about 20 seconds. Passing `from` makes
                // the search skip output that was already on screen.
                for (int i = 0; i < 200 && Screen.IndexOf(text, from, StringComparison.Ordinal) < 0; i++) Thread.Sleep(100);
                Assert.True(Screen.IndexOf(text, from, StringComparison.Ordinal) >= 0, "waited for '" + text + "', screen: " + Screen);
            }

            public void Type(string keys)
            {
                // The flush pushes keys to the child at once instead of leaving them in the
                // writer's buffer.
                _process.StandardInput.Write(keys);
                _process.StandardInput.Flush();
            }

            public bool Exited(int ms) { return _process.WaitForExit(ms); }

            public void Dispose()
            {
                // A failed or timed-out test still leaves no client process behind.
                if (!_process.HasExited) _process.Kill();
            }
        }

        [Fact]
        public void LogsInRunsCommandsAndClosesOnAKeyAfterTheHostHangsUp()
        {
            using (var console = new Console("127.0.0.1"))
            {
                console.WaitFor("login: ");
                console.Type("ndtest\r");
                console.WaitFor("Password: ");
                console.Type("ndtest-pw\r");
                console.WaitFor("lab-sw1> ");
                // Searching from this mark means only output printed after the command is typed
                // can match.
                int mark = console.Screen.Length;
                console.Type("echo console; echo works\r");
                console.WaitFor("console\r\r\nworks", mark);
                console.Type("exit\r");
                // After the host closes the session, one key press is expected to make the client
                // print "Closing..." and exit within 15 seconds.
                Thread.Sleep(1000);
                console.Type("q");
                Assert.True(console.Exited(15000), console.Screen);
                Assert.Contains("Closing...", console.Screen);
            }
        }
    }
}
