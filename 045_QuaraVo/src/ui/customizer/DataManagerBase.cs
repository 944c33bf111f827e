namespace QuaraVo.ui.customizer
{
    ///<summary>
    /// Base of each connector customizer's data manager: it carries the settings between the
    /// system XML and the wizard screens, and holds the password that protects the XML.
    ///</summary>
    public abstract class DataManagerBase
    {
        /// <summary>
        /// The system XML the customizer edits
        /// </summary>
        protected string _sysXmlPath = "";

        protected DataManagerBase(string sysXmlPath)
        {
            _sysXmlPath = sysXmlPath;
        }

        /// <summary>
        /// Loads the screens from the system XML
        /// </summary>
        public abstract void Xml2Customizer(string sysXmlPath);

        /// <summary>
        /// Copies the data of the other screens into the summary screen
        /// </summary>
        public abstract void UpdateSummaryScreen();

        /// <summary>
        /// Reloads the screens' data from the system
        /// </summary>
        public abstract void Refresh();

        /// <summary>
        /// The password of the protected XML (empty when not protected)
        /// </summary>
        public abstract string Password { get; set; }
    }
}
