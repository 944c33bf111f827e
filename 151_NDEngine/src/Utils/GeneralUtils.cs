/*
 * Static helpers for logged file copy and delete that return a bool rather than throwing, lazy
 * chunking of sequences, folders under the application base directory, MAC string spacing and a
 * guarded setter. The MIBSMAP and NDResources folders are both built under the DB/files path
 * returned by GetFilesDirectoryPath.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using log4net;
using NDEngine;
using NDEngine.Utils;

namespace NDEngine.Utils
{
    public class GeneralUtils
    {
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Creates the destination folder, copies with overwrite and confirms that the target
        /// exists. Exceptions are logged and give false, and the finally block logs the outcome and
        /// elapsed time on every path, including the early return.
        /// </summary>
        public static bool CopyFile(string sourceFileName, string copyFileName)
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            bool copySucceeded = false;
            try
            {
                _log.InfoFormat("Starting to copy file. <From = {0}> <To = {1}>.", sourceFileName, copyFileName);
                string dirPath = Path.GetDirectoryName(copyFileName);
                // A bare file name such as a.txt has an empty directory part, so it is refused.
                if (string.IsNullOrEmpty(dirPath))
                {
                    _log.ErrorFormat("Could not get directory path. <File = {0}>", sourceFileName);
                    return false;
                }
                Directory.CreateDirectory(dirPath);
                File.Copy(sourceFileName, copyFileName, true);
                copySucceeded = File.Exists(copyFileName);
                return copySucceeded;
            }
            catch (Exception e)
            {
                _log.ErrorFormat("Error in copy file. <File = {0}> <Exception = {1}>", sourceFileName, e);
            }
            finally
            {
                sw.Stop();
                _log.InfoFormat("{0} copying file. <From = {1}> <To = {2}> <Elapsed time = {3}>", copySucceeded ? "Succeeded" : "Failed", sourceFileName, copyFileName, sw.Elapsed);
            }
            return false;
        }
        /// <summary>
        /// Empty paths and missing files count as already deleted and give true.
        /// </summary>
        public static bool DeleteFile(string fileToDelete)
        {
            if (string.IsNullOrEmpty(fileToDelete) || !File.Exists(fileToDelete))
            {
                return true;
            }
            try
            {
                // File.Delete fails on read-only files, so the flag is cleared first; setting
                // Normal also drops any other attributes.
                if (File.GetAttributes(fileToDelete).HasFlag(FileAttributes.ReadOnly))
                {
                    File.SetAttributes(fileToDelete, FileAttributes.Normal);
                }
                File.Delete(fileToDelete);
                return true;
            }
            catch (Exception ex)
            {
                _log.WarnFormat("Error while trying to delete the file. <File = {0}> <Message = {1}>", fileToDelete, ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Five items with size 2 give [1,2], [3,4], [5]. Each chunk is a deferred Take over a
        /// growing chain of Skips, so the source is re-enumerated for every chunk. The chunksize
        /// must be positive, or source never advances.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Chunk<T>(IEnumerable<T> source, int chunksize)
        {
            while (source.Any())
            {
                yield return source.Take(chunksize);
                source = source.Skip(chunksize);
            }
        }

        public static string GetFilesDirectoryPath()
        {
            string baseDirPath = AppDomain.CurrentDomain.BaseDirectory;
            return Path.Combine(baseDirPath, "DB", "files");
        }
        public static string GetMIBSMAPDirectoryPath()
        {
            return Path.Combine(GetFilesDirectoryPath(), "MIBSMAP");
        }
        public static string GetNDResourcesDirectoryPath()
        {
            return Path.Combine(GetFilesDirectoryPath(), "NDResources");
        }

        #region Mac address
        /// <summary>
        /// Upper-cases the ToSyncMACAddress result and puts a space after every second character
        /// except the last, so aabbccddeeff becomes AA BB CC DD EE FF.
        /// </summary>
        public static string FixMacAddress(string mac)
        {
            mac = mac.ToSyncMACAddress().ToUpper();
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < mac.Length; i++)
            {
                builder.Append(mac[i]);

                if ((i + 1) % 2 == 0 && i + 1 != mac.Length)
                {
                    builder.Append(' ');
                }
            }
            return builder.ToString();
        }
        #endregion

        #region Infrastructure
        /// <summary>
        /// Sets val only if it is non-empty, passes verifyMethod when one is given, and the current
        /// value is empty. An existing value is therefore never overwritten.
        /// </summary>
        public static void Setter(Func<string> getMethod, Action<string> setMethod, string val, Func<string, bool> verifyMethod = null)
        {
            if (string.IsNullOrEmpty(val))
            {
                return;
            }

            if (verifyMethod != null)
            {
                if (!verifyMethod(val))
                {
                    return;
                }
            }
            if (!string.IsNullOrEmpty(getMethod()))
            {
                return;
            }
            setMethod(val);
        }
        #endregion
    }
}
