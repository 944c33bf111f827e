using System;
using System.IO;
using Chilkat;

namespace ObreLia.zip
{
    /// <summary>
    /// Helper methods related to zip objects
    /// </summary>
    internal static class ZipHelper
    {
        // IZip object
        private static IZip m_ZipObject = null;
        private static readonly object MLock = new object();

        /// <summary>
        /// Create IZip Object
        /// </summary>
        /// <returns></returns>
        public static IZip CreateZipObject()
        {
            // Caches the shared TSupportZip instance; both locks are taken in the same order each
            // time, so they cannot deadlock each other.
            lock (MLock)
            {
                if (m_ZipObject == null)
                    m_ZipObject = TSupportZip.ZipObject;

                return m_ZipObject;
            }
        }

        /// <summary>
        /// Directory path for zip files
        /// </summary>
        public static string TempDirecoryPath => Environment.GetFolderPath(
            Environment.SpecialFolder.LocalApplicationData) + Path.DirectorySeparatorChar + 
            string.Format(Resource.IDS_ZIP_DIRECTORY_NAME);

        /// <summary>
        /// Get the password to unlock Chilkat component
        /// </summary>
        public static string ZipPassword => string.Format(Resource.IDS_ZIP_CHILKA_PASSWORD);

        /// <summary>
        /// Return zip file name
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static string ZipFileName(string fileName)
        {
            // The archive name is built from the registered user name, the given name and the
            // current local time.
            string userName = DxAPI.Application.ActiveApplication.GetRegistrationUserName;

            // The local date and time text has ':' and '/' replaced by '-', because those
            // characters are not allowed in Windows file names. Any other characters the culture's
            // format produces are left as they are.
            return userName + "-" + fileName + "(" + DateTime.Now.ToString().
                Replace(':', '-').Replace('/', '-') + ")";
        }
    }
}
