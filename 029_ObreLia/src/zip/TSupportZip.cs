using System;
using System.IO;
using Chilkat;

namespace ObreLia.zip
{
    /// <summary>
    /// Send files in a directory into a .zip file format
    /// </summary>
    public class TSupportZip : IZip
    {
        // String pattern for zip files
        private const string ZIP_FILE_PATTERN = "*.txt.*;*.npz.*" + ";*.npr.*;*.ndr.*";

        // IZip object
        private static IZip m_zipObject = null;
        /// <summary>
        /// Guards lazy creation so concurrent callers of ZipObject always receive the same single
        /// instance.
        /// </summary>
        private static readonly object MLock = new object();

        /// <summary>
        /// Create a zip object
        /// </summary>
        internal static IZip ZipObject
        {
            get
            {
                // The null check and assignment sit inside the lock so two threads cannot each
                // create an instance.
                lock (MLock)
                {
                    if (m_zipObject == null)
                        m_zipObject = new TSupportZip();

                    return m_zipObject;
                }
            }
        }

        /// <summary>
        /// Zip file(s)
        /// </summary>
        public bool Zip(string[] files, string zipDirectory, string zipFileName)
        {
            bool bOk = true;
            string strErrMsg;

            try
            {
                // An existing archive of the same name is removed first so the new zip starts
                // empty rather than appending to old content.
                if (File.Exists(zipFileName))
                    FileHelper.Delete(zipFileName);

                // Create an instance of the .Net Zip by Chilkat component.
                Chilkat.Zip zipObject = new Chilkat.Zip();

                // Get the unlock password
                string strZipPassward = ZipHelper.ZipPassword;

                // Unlock the component.
                zipObject.UnlockComponent(strZipPassward);

                // Assigns a new file name for the zip.
                zipObject.NewZip(zipFileName);

                // Sets the source of files directory to be zipped
                zipObject.AppendFromDir = zipDirectory;

                // Append the files matching each pattern
                foreach (string pattern in ZIP_FILE_PATTERN.Split(';'))
                    if (!string.IsNullOrEmpty(pattern))
                        zipObject.AppendFiles(pattern, false);

                // Save the new zip to the file system.
                bOk = zipObject.WriteZipAndClose();
                // On failure the Chilkat error text is read here but not passed on; callers see
                // only the false result.
                if (!bOk)
                    strErrMsg = zipObject.LastErrorText;
            }
            catch
            {
                bOk = false;
                // Any exception, including from the delete or unlock steps, is replaced by one
                // generic localized message, so the original exception detail is not kept.
                throw new Exception(string.Format(Resource.IDS_ERROR_CREATE_ZIP));
            }

            return bOk;
        }
    }
}
