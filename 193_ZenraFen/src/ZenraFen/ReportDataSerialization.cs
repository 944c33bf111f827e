/*
 * Writes a report-data object to a binary file in the application's startup folder, then starts an
 * executable from that folder with the file path as its argument, and waits up to a timeout.
 * Spaces in the path are masked as asterisks, and MaskToString undoes that masking.
 * SerializeReportData has to run before RunProcess so the file exists. DeSerializeReportData reads
 * such a file back, including the input file and flags set by Init.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenraFen
{
    /// <summary>
    /// serialization of report data to file and call to excel and vb extension
    /// </summary>
    [Serializable]
    public abstract class ReportDataSerialization 
    {
        protected static ReportDataSerialization CurrInst = null;
        protected const string BINARY_FILE_NAME = "reportData.bin";
        protected const string PROCESS_EXE_FILE_NAME = "ElterixReportProcess.exe";

        public bool PasteData { get; set; }
        public string InputFile { get; private set; }
        public bool OpenIt { get; set; }
        public bool FormatPdf { get; private set; }

        internal string GetReportProcessFileExe
        {
            get
            {
                return Path.Combine(StartPath, PROCESS_EXE_FILE_NAME);
            }
        }
        internal string StringToMask(string str)
        {
            // Spaces become asterisks so the path stays one command-line argument; for example
            // "C:\My App\reportData.bin" becomes "C:\My*App\reportData.bin". Null or empty input
            // is returned unchanged.
            return string.IsNullOrEmpty(str) ? str : str.Replace(" ", "*");
        }
        
        internal static string BinaryFileName
        {
            get
            {
                return Path.Combine(StartPath, BINARY_FILE_NAME);
            }
        }

        internal static string StartPath
        {
            get
            {
                return Application.StartupPath;
            }
        }

        public static string MaskToString(string str)
        {
            return string.IsNullOrEmpty(str) ? str : str.Replace("*", " ");
        }

        /// <summary>
        /// initialize  the data
        /// </summary>
        /// <param name="inputFile">excel in/out file name</param>
        /// <param name="bOpenIt">open excel file after report generation</param>
        /// <param name="bFormatPdf">format excel file for pdf</param>
        public void Init(string inputFile, bool bOpenIt = false, bool bFormatPdf = false)
        {
            InputFile = inputFile;
            OpenIt = bOpenIt;
            FormatPdf = bFormatPdf;
        }

        public static bool SerializeReportData(ReportDataSerialization data)
        {
            Stream stream = null;
            try
            {
                IFormatter formatter = new BinaryFormatter();
                // FileMode.Create overwrites any earlier file, so each call replaces the
                // previously saved data.
                stream = new FileStream(BinaryFileName, FileMode.Create, FileAccess.Write, FileShare.Write);
                formatter.Serialize(stream, data);
            }
            catch (Exception)
            {
                // Any failure, such as opening, writing or a member that cannot be serialized, is
                // reported only as false. The finally block still closes the stream.
                return false;
            }
            finally
            {
                stream?.Close();
            }
            return true;
        }

        public static ReportDataSerialization DeSerializeReportData(string fileName)
        {
            Stream stream = null;
            ReportDataSerialization reportData = null;
            try
            {
                IFormatter formatter = new BinaryFormatter();
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                reportData = (ReportDataSerialization)formatter.Deserialize(stream);
            }
            catch
            {
            }
            finally
            {
                stream?.Close();
            }
            // Null comes back when the file is missing or unreadable, or when it holds an object
            // that is not this type. Callers must check for null.
            return reportData;
        }

        public bool RunProcess(int timeOut, ProceeRunType type)
        {
            ProcessStartInfo procStartInfo = new ProcessStartInfo
            {
                FileName = GetReportProcessFileExe,
                Arguments = StringToMask(BinaryFileName),
                UseShellExecute = false
            };

            try
            {
                // Start the process with the info we specified.
                // Call WaitForExit and then the using statement will close.

                
                using (Process proc = Process.Start(procStartInfo))
                {
                    if (proc != null)
                    {
                        // The timeout is in milliseconds, so 5000 waits at most five seconds
                        // before checking whether the process has exited.
                        proc.WaitForExit(timeOut);

                        // A process still running after the timeout is killed and the method
                        // returns false. If Kill throws, the outer catch also turns that into
                        // false.
                        if (!proc.HasExited)
                        {
                            try
                            {
                                proc.Kill();
                            }
                            catch (Exception x)
                            {
                                throw x;
                            }
                            return false;
                        }
                    }
                    // True only when a process was started and exited within the timeout. Its exit
                    // code is not checked.
                    return proc != null;
                }
            }
            catch
            {
                // Start failures, such as a missing executable, end here and give false.
                return false;
            }
        }
    }
}
