using System.Collections.Generic;
using RenveRix.common.xml;
using static RenveRix.common.xml.DxToSystem;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    /// <summary>
    /// What the Attachments screen shows: the files the system XML uploads on check-in (project
    /// file, ConfigSets, reports) and whether missing attributes are reported.
    /// </summary>
    public class AttachmentsData
    {
        public List<DXFile> DXFiles = new List<DXFile>();
        public bool WarnOnMissingAttributes = true;

        public void LoadDataFromXml(string sysXmlPath)
        {
            ECMXml xml = new ECMXml(sysXmlPath);
            DXFiles = xml.DxToECM == null ? new List<DXFile>() : new List<DXFile>(xml.DxToECM.DxFiles);
            WarnOnMissingAttributes = xml.WarnOnMissingAttributes;
        }
    }
}
