/*
 * Holds the nine folder and file paths that make up one roaming profile. XmlSerializer reads and
 * writes it with a ConfigData root element and one child element per property. IsNullOrEmpty
 * treats the profile as usable only when every path is set.
 */
using System.Xml.Serialization;

namespace Solbetia.RoamingProfilesConfigurator
{
    [XmlRoot(ElementName="ConfigData")]
    public class ConfigurationData
    {
        public string ProjectTemplatePath { get; set; }
        public string ProjectPath { get; set; }
        public string ReportTemplatePath { get; set; }
        public string CustomizeReportPath { get; set; }
        public string ReportOutputPath { get; set; }
        public string DesignDocumentTemplatePath { get; set; }
        public string DesignDocumentPath { get; set; }
        public string UserDefinedQueryPath { get; set; }

        public string   HubDownloadFolder { get; set; }

        /// <summary>
        /// Returns true for a null object or when any one of the nine paths is null or empty, and
        /// false only when all of them are filled in.
        /// </summary>
        public static bool IsNullOrEmpty(ConfigurationData data)
        {
            if (data == null)
                return true;

            if (!string.IsNullOrEmpty(data.ProjectTemplatePath)
                && !string.IsNullOrEmpty(data.ProjectPath)
                && !string.IsNullOrEmpty(data.ReportTemplatePath)
                && !string.IsNullOrEmpty(data.CustomizeReportPath)
                && !string.IsNullOrEmpty(data.ReportOutputPath)
                && !string.IsNullOrEmpty(data.DesignDocumentTemplatePath)
                && !string.IsNullOrEmpty(data.DesignDocumentPath)
                && !string.IsNullOrEmpty(data.UserDefinedQueryPath) 
                && !string.IsNullOrEmpty(data.HubDownloadFolder)) 
                return false;
            
            return true;
        }
    }
}
