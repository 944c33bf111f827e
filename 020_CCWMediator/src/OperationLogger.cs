/*
 * Writes communication logs as files under the user's application data folder, in a month_day_year
 * folder per day with an Async subfolder for messages flagged ForAsync. WriteOperationMessage
 * saves a message's text to a file named by time, thread id, operation and direction. LogObject
 * serializes an object with DataContractSerializer into a named subfolder. LogVerifyUplpodInfo
 * dumps the buffers of failed upload verifications into a timestamped folder. The two instance
 * writers trace exceptions instead of throwing; the static dump has no such guard.
 */
using System;
using System.IO;
using System.Threading;
using System.IO.Compression;
using System.Collections.Generic;
using System.Linq;

// ReSharper disable once CheckNamespace
namespace CCWMediator
{
    using System.Diagnostics;

    /// <summary>
    /// Core Communication Operation logger
    /// </summary>
    public class OperationLogger
    {
        /// <summary>
        /// ctor OperationLogger
        /// </summary>
        /// <param name="enable"></param>
        public OperationLogger(bool enable = true)
        {
            // Enable gates only WriteOperationMessage; LogObject writes whatever its value.
            Enable = enable;
            // The trailing backslash matters, because the helpers below append names directly and
            // CreateDir splits on backslashes.
            LogDirectory = $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\SampleVendor\\DesignXpert\\log\\CCW\\";
        }

        /// <summary>
        /// 是否保存日志
        /// </summary>
        public bool Enable { get; set; }
        private readonly string LogDirectory;
        private string GetFileFullPath(LogInfo logInfo)
        {
            var now = DateTime.Now;
            var baseDir = this.GetLogDirectory(now, logInfo.ForAsync);
            // The operation and direction are concatenated into the format string itself. Example:
            // at 14:03:07.250 on thread 9, operation "a:b", direction "In" and no extension give
            // "14_03_07_250__9a_bIn.xml", with the colon replaced by an underscore.
            return string.Format("{0}{1:HH_mm_ss_fff_}_{2}" + logInfo.Operation.Replace(':', '_') + logInfo.Direction + (!string.IsNullOrEmpty(logInfo.FileExtension) ? logInfo.FileExtension : ".xml"), baseDir, now, Thread.CurrentThread.ManagedThreadId.ToString());
        }

        private string GetObjLogsDir(DateTime now, string subFolderName)
        {
            // Only the subfolder is created here; GetLogDirectory has already built the dated
            // folder above it.
            string path = string.Format("{0}{1}", GetLogDirectory(now,false), subFolderName);
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);

            return path + "\\";
        }

        private string GetObjLogFullPath(string subFolderName)
        {
            var now = DateTime.Now;
            var baseDir = this.GetObjLogsDir(now, subFolderName);

            // Same time-and-thread naming without operation or direction, always with ".xml".
            return string.Format("{0}{1:HH_mm_ss_fff_}_{2}.xml", baseDir, now, Thread.CurrentThread.ManagedThreadId.ToString());
        }

        private string GetLogDirectory(DateTime now, bool forAsync)
        {
            var daily = string.Format("{0:MM_dd_yyyy}", now);
            string val = LogDirectory + daily + "\\";
            // Async messages get their own subfolder inside the day's folder.
            if (forAsync)
                val += @"Async\";

            CreateDir(val);
            return val;
        }

        private static void CreateDir(string curDir)
        {
            // The path must end in a backslash. Example: "C:\a\b\" creates "C:", "C:\a" and
            // "C:\a\b" in turn, then stops once pos reaches the length. Without the trailing
            // backslash, IndexOf returns -1 and Substring throws.
            int pos = 0;
            do
            {
                pos = curDir.IndexOf("\\", pos);
                var dir = curDir.Substring(0, pos);
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                pos++;
            }
            while (pos < curDir.Length && pos > 0);
        }

        /// <summary>
        /// WriteOperationMessage
        /// </summary>
        public void WriteOperationMessage(LogInfo logInfo, EventLogEntryType severity)
        {
            try
            {
                // The trace line is emitted even when Enable is false.
                Trace.WriteLine($"WriteOperationMessage: {logInfo.Direction} {logInfo.Operation} {Thread.CurrentThread.ManagedThreadId}");                 
                if(Enable)
                {
                    // StreamWriter overwrites any existing file with the same name.
                    using (TextWriter textWriter = new StreamWriter(GetFileFullPath(logInfo)))
                    {
                        textWriter.Write(logInfo.Text);
                        textWriter.Close();
                    }
                }
            }
            catch(Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }       

        public void LogObject(object obj, string subFolderName)
        {
            try
            {
                string fullPath = GetObjLogFullPath(subFolderName);
                // CreateNew fails if a second object is logged on the same thread within the same
                // millisecond, and that exception is only traced.
                using (FileStream fs = new FileStream(fullPath, FileMode.CreateNew, FileAccess.Write))
                {
                    // The serializer is built for the object's runtime type, so obj must be
                    // data-contract serializable. A null obj throws, and the exception is caught
                    // below.
                    System.Runtime.Serialization.DataContractSerializer dcs = new System.Runtime.Serialization.DataContractSerializer(obj.GetType());
                    dcs.WriteObject(fs, obj);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Returns null for null input or when every entry has status Valid. Otherwise returns the
        /// folder holding one file per non-empty buffer and a missing-list file per entry.
        /// </summary>
        public static string LogVerifyUplpodInfo(IEnumerable<VerifyUploadInfo> infoList)
        {
            if (infoList == null)
                return null;

            // Only entries whose status is not Valid are dumped.
            var errList = infoList.Where(cur => cur.Status != VerifyEstimateTypeStatus.Valid)
                                  .ToList();
            if (!errList.Any())
                return null;

            // The stamp ends at seconds, so dumps within the same second share a folder, and files
            // for the same ID are overwritten by File.WriteAllText.
            string path = $"{Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)}\\SampleVendor\\DesignXpert\\log\\CCW\\CCWUploadVerifyErrors\\{DateTime.Now:yyyy_MM_dd_HH_mm_s}\\";
            CreateDir(path);
            foreach(var info in errList)
            {
                if(!string.IsNullOrEmpty(info.UploadRequestBuffer))
                    File.WriteAllText(Path.Combine(path, info.ID + "_upload_request.xml"), info.UploadRequestBuffer);

                if(!string.IsNullOrEmpty(info.UploadResponseBuffer))
                    File.WriteAllText(Path.Combine(path, info.ID + "_upload_response.xml"), info.UploadResponseBuffer);

                if(!string.IsNullOrEmpty(info.DownloadRequestBuffer))
                    File.WriteAllText(Path.Combine(path, info.ID + "_download_request.xml"), info.DownloadRequestBuffer);

                if(!string.IsNullOrEmpty(info.DownloadResponseBuffer))
                    File.WriteAllText(Path.Combine(path, info.ID + "_download_response.xml"), info.DownloadResponseBuffer);

                // Each uncovered SKU entry becomes one "key value" line.
                if (info.UncoveredSKUs != null && info.UncoveredSKUs.Any())
                {
                    File.WriteAllLines(Path.Combine(path, info.ID + "_missing_list.txt"), 
                                        info.UncoveredSKUs.Select(cur => $"{cur.Key} {cur.Value}")
                                            .ToArray());

                }       
            }

            return path;
        }
    }
}
