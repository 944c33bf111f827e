using System;
using System.Diagnostics;
using System.IO;

namespace EADGUI
{
    /// <summary>
    /// Runs the SNMP walk tool for SNMPWalkDlg, one walk at a time: its output goes to the output
    /// file and its errors to the error file. DataRetriveEvent tells of the first output (the
    /// device answers), ExitEvent of the end, with true when the tool exited with 0.
    /// </summary>
    internal class snmpwalkProcess
    {
        private static readonly snmpwalkProcess s_instance = new snmpwalkProcess();
        private readonly object _gate = new object();
        private Process _process;

        public static snmpwalkProcess Instance
        {
            get { return s_instance; }
        }

        public event ExitEventHandler ExitEvent;

        public event EventHandler DataRetriveEvent;

        public string OutputFileName { get; private set; }

        public string ErrorFileName { get; private set; }

        public bool Exited
        {
            get
            {
                lock (_gate)
                {
                    return _process == null || _process.HasExited;
                }
            }
        }

        /// <summary>Starts the tool and waits for its end; a tool that cannot start ends the walk as failed.</summary>
        public void Run(ProcessStartInfo psi, string outputFileName, string errorFileName)
        {
            OutputFileName = outputFileName;
            ErrorFileName = errorFileName;
            bool ok = false;
            try
            {
                using (StreamWriter output = new StreamWriter(outputFileName, false))
                using (StreamWriter errors = new StreamWriter(errorFileName, false))
                using (Process process = new Process { StartInfo = psi })
                {
                    bool first = true;
                    process.OutputDataReceived += (s, e) =>
                    {
                        if (e.Data == null) return;
                        lock (output) output.WriteLine(e.Data);
                        if (first)
                        {
                            first = false;
                            DataRetriveEvent?.Invoke(this, EventArgs.Empty);
                        }
                    };
                    process.ErrorDataReceived += (s, e) =>
                    {
                        if (e.Data != null) lock (errors) errors.WriteLine(e.Data);
                    };
                    lock (_gate)
                    {
                        process.Start();
                        _process = process;
                    }
                    process.BeginOutputReadLine();
                    process.BeginErrorReadLine();
                    process.WaitForExit();
                    ok = process.ExitCode == 0;
                    lock (_gate) _process = null;
                }
            }
            catch (Exception e)
            {
                try { File.AppendAllText(errorFileName, e.Message + Environment.NewLine); } catch (IOException) { }
            }
            ExitEvent?.Invoke(this, ok);
            ExitEvent = null;
        }

        /// <summary>Ends the running tool.</summary>
        public void Abort()
        {
            lock (_gate)
            {
                if (_process != null && !_process.HasExited)
                {
                    _process.Kill();
                }
            }
        }
    }
}
