/*
 * Describes one application or plugin entry for display. It holds the entry's id and license, and
 * the current, available and prepared versions with a description for each. Child entries form a
 * tree through Children, and flags for download, build, consume and error state come with a status
 * message. There is no behavior; callers fill and read the properties directly.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UpdaterServiceSetting
{
    [DebuggerDisplay(
        "Name {Name} Description {Description} Children {Children.Count} CurrentVersion {CurrentVersion} AvailableVersion {AvailableVersion} PreparedVersion {PreparedVersion}  StatusMessage {StatusMessage}")]
    public class ClientVersionInfo
    {
        public Guid AppId { get; set; }
        public LicenseInfo LicenseInfo { get; set; }

        public string Name { get; set; }

        public string CurrentVersion { get; set; }

        public string AvailableVersion { get; set; }
        
        public bool HasAvailableCRs { get; set; }

        public bool IsPlugin { get; set; }

        public string CurrentDescription { get; set; }

        public string AvailableDescription { get; set; }

        public string PreparedDescription { get; set; }

        public string PreparedVersion { get; set; }

        public List<ClientVersionInfo> Children { get; set; }
        public bool IsDownloading { get; set; }
        public bool IsBuilding { get; set; }
        public bool IsConsuming { get; set; }
        public bool HasError { get; set; }
        public string StatusMessage { get; set; }
    }
}
