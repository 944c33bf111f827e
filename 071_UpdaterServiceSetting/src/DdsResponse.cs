/*
 * Holds a server reply to an update request: six lists of update packages split by kind, the
 * plugins that have CRs available, and a message, error code, runtime id and remaining license
 * days. HasUpdates and GetUpdatesCount summarize the lists and leave CR packages out unless asked.
 * GetAllPackagesUrlData flattens every package's URL entries in a fixed kind order, and
 * GetAllFilesPaths maps those entries to their local file paths. ToString joins one section per
 * non-empty list for logging.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using log4net;

namespace UpdaterServiceSetting
{
    public class DdsResponse
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Members after UserNotAuthorized take implicit consecutive values 2 through 12, so
        /// inserting or reordering them renumbers every later member; RedirectToOldDds is pinned
        /// explicitly and does not move.
        /// </summary>
        public enum ErrorCode
        {
            None = 0,

            UserNotAuthorized = 1,
            AccountNotActive,
            PasswordIsEmpty,
            UserNameIsEmpty,
            SerialNumberIsEmpty,
            UpdaterVersionIsEmpty,
            DesignXpertVersionIsEmpty,
            ContentDbIsEmpty,
            ContentFilesIsEmpty,
            UserInfoIsEmpty,
            DBUnderMaintenance,
            RequestFailed,

            RedirectToOldDds = 503,
        }

        public List<UpdatePackage> UpdaterPackages { get; set; }
        public List<UpdatePackage> SoftwarePackages { get; set; }
        public List<UpdatePackage> FilesPackages { get; set; }
        public List<UpdatePackage> DbPackages { get; set; }
        public List<PluginUpdatePackage> PluginPackages { get; set; }
        public List<CrUpdatePackage> CrPackages { get; set; }
        public List<string> PluginsThatHaveAvailableCrs { get; set; }

        public string ServerMessage { get; set; }
        public ErrorCode ServerErrorCode { get; set; }
        public string RuntimeId { get; set; }
        public int LicenseRemainingDays { get; set; }

        /// <summary>
        /// Every list starts empty rather than null because HasUpdates, GetUpdatesCount and
        /// GetAllPackagesUrlData use Any, Count and enumeration without null checks; a list later
        /// set to null makes the first two throw.
        /// </summary>
        public DdsResponse()
        {
            UpdaterPackages = new List<UpdatePackage>();
            SoftwarePackages = new List<UpdatePackage>();
            FilesPackages = new List<UpdatePackage>();
            DbPackages = new List<UpdatePackage>();
            PluginPackages = new List<PluginUpdatePackage>();
            CrPackages = new List<CrUpdatePackage>();
            PluginsThatHaveAvailableCrs = new List<string>();
        }

        /// <summary>
        /// CR packages count only when includeCrs is true; PluginsThatHaveAvailableCrs never
        /// affects the result.
        /// </summary>
        public bool HasUpdates(bool includeCrs = false)
        {
            var retVal = (UpdaterPackages.Any() || SoftwarePackages.Any() || FilesPackages.Any() || DbPackages.Any() ||
                          PluginPackages.Any());
            if (includeCrs)
            {
                retVal = retVal || CrPackages.Any();
            }
            return retVal;
        }

        /// <summary>
        /// Adds the list sizes; e.g. 1 updater, 2 DB and 3 CR packages give 3 by default and 6 with
        /// includeCrs.
        /// </summary>
        public int GetUpdatesCount(bool includeCrs = false)
        {
            var retVal = (UpdaterPackages.Count + SoftwarePackages.Count + FilesPackages.Count + DbPackages.Count +
                          PluginPackages.Count);
            if (includeCrs)
            {
                retVal += CrPackages.Count;
            }
            return retVal;
        }

        public List<string> GetAllFilesPaths()
        {
            var result = new List<string>();
            try
            {
                // Entries whose FilePathOnDisk was never set contribute null items; any exception,
                // such as a null entry in a package's list, leaves the result as the initial empty
                // list rather than a partial one.
                result = GetAllPackagesUrlData().Select(item => item.FilePathOnDisk).ToList();
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }
            return result;
        }

        public List<UrlData> GetAllPackagesUrlData()
        {
            // Order is updater, software, files, DB, plugin, then CR packages; because entries are
            // appended kind by kind, an exception such as a package with a null UrlDataList is
            // logged and the entries gathered before it are still returned.
            var result = new List<UrlData>();
            try
            {
                IEnumerable<UrlData> urlsList = GetAllUrlsFromPackagesList(UpdaterPackages);
                result.AddRange(urlsList);

                urlsList = GetAllUrlsFromPackagesList(SoftwarePackages);
                result.AddRange(urlsList);

                urlsList = GetAllUrlsFromPackagesList(FilesPackages);
                result.AddRange(urlsList);

                urlsList = GetAllUrlsFromPackagesList(DbPackages);
                result.AddRange(urlsList);


                // Plugin and CR package lists are accepted as IEnumerable<UpdatePackage> through
                // generic covariance, since both types derive from UpdatePackage.
                urlsList = GetAllUrlsFromPackagesList(PluginPackages);
                result.AddRange(urlsList);

                urlsList = GetAllUrlsFromPackagesList(CrPackages);
                result.AddRange(urlsList);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }
            return result;
        }

        private IEnumerable<UrlData> GetAllUrlsFromPackagesList(IEnumerable<UpdatePackage> updatePackages)
        {
            var result = new List<UrlData>();
            // Each package's UrlDataList must be non-null, since AddRange throws on null; the
            // caller's catch handles that.
            foreach (UpdatePackage p in updatePackages)
            {
                result.AddRange(p.UrlDataList);
            }
            return result;
        }

        public override string ToString()
        {
            // Sections appear only for non-null, non-empty lists, in the same kind order as
            // GetAllPackagesUrlData; the delimiter flag is true once an earlier section was
            // written, so sections are separated by CRLF with none before the first, and with
            // nothing to show the result is empty.
            string retVal = string.Empty;

            if (UpdaterPackages != null && UpdaterPackages.Any())
            {
                retVal += GetPackagesListAsString("Updater", UpdaterPackages,
                                                  !string.IsNullOrEmpty(retVal));
            }

            if (SoftwarePackages != null && SoftwarePackages.Any())
            {
                retVal += GetPackagesListAsString("Software", SoftwarePackages,
                                                  !string.IsNullOrEmpty(retVal));
            }

            if (FilesPackages != null && FilesPackages.Any())
            {
                retVal += GetPackagesListAsString("Files Content", FilesPackages,
                                                  !string.IsNullOrEmpty(retVal));
            }

            if (DbPackages != null && DbPackages.Any())
            {
                retVal += GetPackagesListAsString("DB Content", DbPackages,
                                                  !string.IsNullOrEmpty(retVal));
            }

            if (PluginPackages != null && PluginPackages.Any())
            {
                retVal += GetPackagesListAsString("Plugin", PluginPackages,
                                                  !string.IsNullOrEmpty(retVal));
            }

            if (CrPackages != null && CrPackages.Any())
            {
                retVal += GetPackagesListAsString("CR", CrPackages,
                                                  !string.IsNullOrEmpty(retVal));
            }

            // Plugin names are joined with " , ", e.g. two names give "<Plugins with available
            // CRs: A , B>".
            if (PluginsThatHaveAvailableCrs != null && PluginsThatHaveAvailableCrs.Any())
            {
                if (!string.IsNullOrEmpty(retVal))
                {
                    retVal += "\r\n";
                }

                retVal +=
                    string.Format("<Plugins with available CRs: {0}>", string.Join(" , ", PluginsThatHaveAvailableCrs));
            }

            return retVal;
        }

        private string GetPackagesListAsString(string packageTypeStr, IEnumerable<UpdatePackage> updatePackages,
                                               bool addDelimiterBeforeList)
        {
            string result = string.Empty;
            if (addDelimiterBeforeList)
            {
                result += "\r\n";
            }

            // Each package's ToString goes on its own tab-indented line under the header, e.g. two
            // DB packages give "<DB Content Packages: " then two indented package lines, the last
            // ending with ">".
            result += string.Format("<{0} Packages: \r\n\t{1}>", packageTypeStr,
                                    string.Join("\r\n\t", updatePackages));
            return result;
        }
    }
}
