/*
 * Loads error descriptions from a comma-separated text file into memory and looks them up by error
 * text. CDSErrorReader hands out one shared instance through GetCDSErrorReader. InitErrorList must
 * run on that instance before ErrorDescription can find anything, and each call adds to the same
 * dictionary without clearing it. CDSError is the plain record that each line becomes.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace CDSAPI
{
    /// <summary>
    /// One parsed line. The default constructor leaves all three strings empty rather than null.
    /// </summary>
    class CDSError
    {
        private string m_ErrorCode;
        private string m_ErrorText;
        private string m_ErrorDescription;

        public CDSError()
        {
            m_ErrorCode = string.Empty;
            m_ErrorDescription = string.Empty;
            m_ErrorText = string.Empty;
        }

        public string ErrorCode
        {
            get { return m_ErrorCode; }
            set { m_ErrorCode = value; }
        }

        public string ErrorText
        {
            get { return m_ErrorText; }
            set { m_ErrorText = value; }
        }

        public string ErrorDescription
        {
            get { return m_ErrorDescription; }
            set { m_ErrorDescription = value; }
        }
    }

    class CDSErrorReader
    {
        #region Private members

        /// <summary>
        /// Created on the first GetCDSErrorReader call and returned on every later one.
        /// </summary>
        private static CDSErrorReader s_CDSErrorReader = null;

        /// <summary>
        /// Keyed by the second field of each line (ErrorText), so a later line with the same text
        /// replaces the earlier entry.
        /// </summary>
        private Dictionary<string, CDSError> m_ErrorList;

        #endregion

        #region Public methods

        /// <summary>
        /// Used to create an instance of this class (This class will be a singleton)
        /// </summary>
        /// <returns>The error reader instance</returns>
        public static CDSErrorReader GetCDSErrorReader()
        {
            if (s_CDSErrorReader == null)
                s_CDSErrorReader = new CDSErrorReader();
            return s_CDSErrorReader;
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public CDSErrorReader()
        {
            m_ErrorList = new Dictionary<string, CDSError>();
        }

        public void InitErrorList(string FileName)
        {

            using (StreamReader sReader = new StreamReader(FileName))
            {
                string sLine = string.Empty;
                while ((sLine = sReader.ReadLine()) != null)
                {

                    // A line of only spaces is not empty, so it reaches Split, yields one field
                    // and is skipped below.
                    if (!sLine.Equals(string.Empty))
                    {
                        string[] tokens = sLine.Split(new char[] { ',' }, 3);
                        // Commas after the second one stay in the description; a line with fewer
                        // than three fields is skipped.
                        if (tokens.Length < 3)
                            continue;
                        CDSError cdsError = new CDSError();

                        cdsError.ErrorCode = tokens[0].Trim();
                        cdsError.ErrorText = tokens[1].Trim();
                        cdsError.ErrorDescription = tokens[2].Trim();

                        // For the line "E12, Timeout, No reply, retry" the entry has code "E12",
                        // text "Timeout" and description "No reply, retry", and is stored under
                        // "Timeout".
                        m_ErrorList[cdsError.ErrorText] = cdsError;
                    }
                }
                sReader.Close();
            }
        }

        public string ErrorDescription(string ErrorText)
        {
            if (m_ErrorList == null)
                return string.Empty;

            // Every "[0]" is removed before lookup, so "Timeout[0]" finds the entry stored under
            // "Timeout". An unknown text yields an empty string.
            string res = ErrorText.Replace("[0]", "");

            if (m_ErrorList.ContainsKey(res))
                return m_ErrorList[res].ErrorDescription;
            return string.Empty;
        }

        #endregion
    }
}
