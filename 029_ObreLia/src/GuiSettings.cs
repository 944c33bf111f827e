/*
 * Holds the choices made in the support dialog: subject, description, which files to send, and
 * whether to send by mail or FTP. The values are fixed at construction. TSupportMng keeps one per
 * Run and reads these flags while copying files and choosing the transport.
 */
namespace ObreLia
{
    public class GuiSettings
    {
        public enum fileSelectedOptions
        {
            SEND_PROJECT,
            SEND_DISCOVERYDATA,
            SEND_BOTH,
            NONE
        }

        public enum SendfileOptions
        {
            OPTION_1,
            OPTION_2
        }

        private string m_subject;
        private string m_desc;
        private fileSelectedOptions m_fileSelected;
        private SendfileOptions m_sendOption;
        public GuiSettings(string subject, string desc,
            fileSelectedOptions fileSelected, SendfileOptions sendOption)
        {
            m_subject = subject;
            m_desc = desc;
            m_fileSelected = fileSelected;
            m_sendOption = sendOption;
        }

        public string Subject
        {
            get { return m_subject; }
        }

        public string Description
        {
            get { return m_desc; }
        }

        /// <summary>
        /// SEND_BOTH sets this and DiscoveryFileSelected together. NONE leaves both false, so
        /// TSupportMng copies nothing and reports a copy error.
        /// </summary>
        public bool ProjectFileSelected
        {
            get
            {
                if (m_fileSelected.Equals(fileSelectedOptions.SEND_PROJECT)
                    || m_fileSelected.Equals(fileSelectedOptions.SEND_BOTH))
                    return true;

                return false;
            }
        }

        public bool DiscoveryFileSelected
        {
            get
            {
                if (m_fileSelected.Equals(fileSelectedOptions.SEND_DISCOVERYDATA)
                    || m_fileSelected.Equals(fileSelectedOptions.SEND_BOTH))
                    return true;
                return false;
            }
        }

        /// <summary>
        /// For the two declared values, exactly one of this and SendByFtpSelected is true.
        /// TSupportMng.SendFile reads only this one and uploads by FTP otherwise.
        /// </summary>
        public bool SendByEmailSelected
        {
            get
            {
                if (m_sendOption.Equals(SendfileOptions.OPTION_1))
                    return true;
                return false;
            }
        }

        public bool SendByFtpSelected
        {
            get
            {
                if (m_sendOption.Equals(SendfileOptions.OPTION_2))
                    return true;
                return false;
            }
        }
    }
}
