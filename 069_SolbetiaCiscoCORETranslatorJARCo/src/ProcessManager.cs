namespace Solbetia.CiscoCORE.Translator.JARCommunicator
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Tracks processes it started so they can be killed on dispose or finalisation.
    /// </summary>
    public class ProcessManager : IDisposable
    {
        private List<Process> processes = new List<Process>();
        private bool disposed = false;

        public Process Start(ProcessStartInfo info)
        {
            Process newProcess = System.Diagnostics.Process.Start(info);
            newProcess.EnableRaisingEvents = true;
            lock (processes)
            {
                processes.Add(newProcess);
            }
            // The Exited handler runs on another thread and changes the list; every change and the
            // copy that Dispose walks are made under the list's lock.
            newProcess.Exited += (sender, e) =>
            {
                lock (processes)
                {
                    processes.Remove(newProcess);
                }
            };

            return newProcess;
        }

        ~ProcessManager()
        {
            //Finalizer calls Dispose(false)
            Dispose(false);
        }

        public void Dispose()
        {
            //Dispose(true) is called by the public Dispose method
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                //Clean up all child processes
                disposed = true;
                // Kill failures, for example a process that exits between the check and the kill,
                // are ignored so the remaining processes are still handled.
                Process[] started;
                lock (processes)
                {
                    started = processes.ToArray();
                }
                foreach (var process in started)
                {
                    try
                    {
                        if (!process.HasExited)
                        {
                            process.Kill();
                        }
                    }
                    catch
                    {
                        //fail silently
                    }
                }

                // Finalisation is only suppressed on explicit Dispose; the finaliser path still
                // kills child processes.
                if (disposing)
                {
                    GC.SuppressFinalize(this);
                }
            }
        }
    }
}
