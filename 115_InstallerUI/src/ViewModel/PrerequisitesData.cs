namespace InstallerUI.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using System.Xml.Serialization;
    using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

    /// <summary>
    /// Define the specific configuration for prerequisites
    /// </summary>
    [Serializable]
    public class PrerequisitesData
    {
        /// <summary>
        /// Gets or sets the prerequisite
        /// </summary>
        [XmlElement("PrerequisiteData")]
        public List<PrerequisiteData> Prerequisites { get; set; }

        /// <summary>
        /// Load the prerequisites data
        /// </summary>
        /// <param name="resourceName">The resource file name</param>
        /// <returns>The object with prerequisites</returns>
        public static PrerequisitesData LoadPrerequisitesFile(string resourceName)
        {
            // Every failure, including a missing resource or malformed XML, is logged and becomes
            // a null return, so callers must handle null.
            try
            {
                Assembly thisExe = Assembly.GetExecutingAssembly();
                XmlSerializer deserializer = new XmlSerializer(typeof(PrerequisitesData));
                // resourceName must be the full, case-sensitive manifest resource name. If nothing
                // matches, the stream is null and XmlReader.Create throws into the catch below.
                using (Stream fileStream = thisExe.GetManifestResourceStream(resourceName))
                using (XmlReader reader = XmlReader.Create(fileStream))
                {
                    // A root element that does not match PrerequisitesData is not logged; it just
                    // falls through to the null return.
                    if (deserializer.CanDeserialize(reader))
                    {
                        return deserializer.Deserialize(reader) as PrerequisitesData;
                    }
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error, "Exception while loading prerequisites list: " + ex);
            }

            // In case there is anything raised in the reading process.
            return null;
        }
    }
}
