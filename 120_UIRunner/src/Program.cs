/*
 * Waits until a folder and its subfolders hold no files, then starts an executable, resolved
 * against this program's base directory, with a hidden window and the given arguments; any failure
 * ends the program silently.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace UIRunner
{
    class Program
    {
        static void Main(string[] args)
        {
            // Exactly three arguments are expected, in the fixed order pending, UI, UiArg.
            if (args.Length != 3) { return; }
            try
            {
                // Replace strips every occurrence of the prefix, not only the leading one.
                var pendingFolder = args[0].StartsWith("pending=") ? args[0].Replace("pending=", string.Empty) : null;
                var uiFolderArg = args[1].StartsWith("UI=") ? args[1].Replace("UI=", string.Empty) : null;
                // Unlike the first two, a missing prefix here yields empty arguments instead of
                // stopping.
                var uiArgArg = args[2].StartsWith("UiArg=") ? args[2].Replace("UiArg=", string.Empty) : string.Empty;

                if (string.IsNullOrEmpty(pendingFolder) || string.IsNullOrEmpty(uiFolderArg)) { return; }

                //wait until the pending folder is empty
                while (Directory.Exists(pendingFolder) && Directory.GetFiles(pendingFolder, "*.*", SearchOption.AllDirectories).Any())
                {
                    // A folder that does not exist counts as empty, so the loop ends at once.
                    Thread.Sleep(3000);
                }

                Thread.Sleep(2000);

                //launch UI
                var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, uiFolderArg);
                var procStartInfo = new ProcessStartInfo();
                procStartInfo.Arguments = uiArgArg;
                procStartInfo.FileName = path;
                procStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                procStartInfo.CreateNoWindow = true;
                // Disposing frees only this program's handle to the process; the started program
                // keeps running.
                using (Process.Start(procStartInfo))
                {
                };
            }
            catch (Exception)
            {
                return;
            }
        }
    }
}
