/*
 * Holds one recent-project entry: name, file URL, time and source path, as read back from the
 * persistence XML.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ZenneLia.desktop
{
    [ExcludeFromCodeCoverage]
    public class ECMProjectInfo
    {
        public string ProjectName = "";
        public string FileURL = "";
        /// <summary>
        /// Items are sorted newest first by this value and written back with ToString.
        /// </summary>
        public DateTime Time;
        public string SourceFilePath = "";

        [ExcludeFromCodeCoverage]
        public ECMProjectInfo(string projectName, string fileUrl, DateTime time, string sourceFilePath)
        {
            this.ProjectName = projectName;
            this.FileURL = fileUrl;
            this.Time = time;
            this.SourceFilePath = sourceFilePath;
        }
    }
}
