/*
 * Declares the contracts for the roaming profile model, which moves ConfigurationData between
 * defaults, XML files and zip archives, and for the zip helper that packs a folder into an archive
 * and extracts it again.
 */
using JalreTix;
using ZenraFen;
using System.Resources;
using System.Xml.Linq;

namespace Solbetia.RoamingProfilesConfigurator
{
    #region Classes

    #region IRoamingModel
    public interface IRoamingModel
    {
        bool Initalize();
        bool ResetData(ref ConfigurationData data);
        bool SaveData(ref ConfigurationData data, ref string errMsg);
        /// <summary>
        /// bDefaultData selects the default archive; an empty fullPath leaves the choice of archive
        /// to the implementation.
        /// </summary>
        bool Import(ref ConfigurationData data, ref string errMsg, bool bDefaultData=false, string fullPath = "");
        bool Export(ref ConfigurationData data, ref string errMsg, string fullPath = "");
        bool CreateDefaultData(ref ConfigurationData data);
        bool LoadXml(ref XDocument doc, ref string errMsg);
        string LoadNodeData(string name);
    }
    #endregion

    #region IRoamingZip
    public interface IRoamingZip
    {
        bool Zip(string zipFileName, string folderPath, ref string errMsg);
        bool Extract(string zipFileName, string folderPath, ref string errMsg);
    }
    #endregion
    #endregion
}
