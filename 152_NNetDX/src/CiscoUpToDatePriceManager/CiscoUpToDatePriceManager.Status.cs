using System.IO;

namespace CiscoUpToDatePriceManager
{
    /// <summary>
    /// The state of Cisco's up-to-date price file as the application-info status reports it (117):
    /// when the file was last updated, and whether a download of it is running.
    /// </summary>
    public partial class CiscoUpToDatePriceManager
    {
        /// <summary>
        /// No download runs through the manager: the file is replaced as a whole by the host's
        /// updater, so none is ever in progress here.
        /// </summary>
        public bool IsDownloading { get; private set; }

        /// <summary>The price file, whose last write time is its last update; null when it is gone.</summary>
        public FileInfo GetLastUpdateTimeFileInfo()
        {
            return File.Exists(_priceFile) ? new FileInfo(_priceFile) : null;
        }
    }
}
