using System;
using DxAPI;

namespace ObreLia.ftp
{
    /// <summary>
    /// Helper methods for FTP
    /// </summary>
    internal static class FTPHelper
    {
        // Progress Object
        private static FtpProgress m_FTPObject = null;
        private static readonly object MLock = new object();

        /// <summary>
        /// Create a custom progress object
        /// </summary>
        /// <returns></returns>
        public static FtpProgress CreateFTPObject()
        {
            lock (MLock)
            {
                // Hands out the single shared FtpProgress, so a second upload cannot start while
                // the first is running.
                if (m_FTPObject == null)
                    m_FTPObject = FtpProgress.FTPObject;

                return m_FTPObject;
            }
        }

        /// <summary>
        /// Simple method to decrypt password
        /// </summary>
        public static string DecryptPassword(string password)
        {
            string passDecrypted = string.Empty;

            try
            {
                // Any decryption failure yields an empty string instead of an exception.
                passDecrypted = DxAPI.Application.Decrypt(password);
            }
            catch { }
            return passDecrypted;
        }
    }
}
