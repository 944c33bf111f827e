/*
 * Holds the host, credentials, target folder and source file that FtpProgress reads for one
 * upload, and declares the event delegates shared by the upload, mail and status code.
 */
using System;

namespace ObreLia.ftp
{
    public class FtpSettings
    {
        #region Properties

        private string m_HostName;
        public string HostName
        {
            get { return m_HostName; }
            set { m_HostName = value; }
        }

        private string m_UserName;
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_Password;
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        private string m_TargetFolder;
        /// <summary>
        /// An empty string places the file at the host root; any other value is inserted with a
        /// slash between host and file name.
        /// </summary>
        public string TragetFolder
        {
            get { return m_TargetFolder; }
            set { m_TargetFolder = value; }
        }

        private string m_SourceFile;
        public string SourceFile
        {
            get { return m_SourceFile; }
            set { m_SourceFile = value; }
        }
        #endregion Properties
    }

    // Fatal ftp error event
    public delegate bool FtpErrorEventHandler(object sender, string errMsg,
        params bool[] options);
}

namespace ObreLia
{
    #region Delegates
    // Progress status event
    public delegate void StatusChangesEventHandler(object sender,
        string statusStr, params FileHelper.STATUS[] options);

    // error event
    public delegate bool ErrorEventHandler(object sender, string status, params
        bool[] options);
    #endregion Delegates
}
