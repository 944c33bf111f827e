/*
 * Judges downloaded files against a map from URL to expected hash. A URL with a non-empty hash is
 * valid only when Utils.CalculateHash of the file matches that hash, ignoring case, and any URL in
 * the map counts as mandatory. GetValidationStatus combines these two results into the Valid and
 * Continue flags that DownloadMgr reads.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using log4net;
using UpdaterUtils;

namespace DownLoadManager
{
    public class DownloadValidator : IDownloadValidator
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Dictionary<string, string> _urlToHashDict;

        /// <summary>
        /// A null map leaves the field null, which the checks treat as no hashes and no mandatory
        /// files.
        /// </summary>
        public DownloadValidator(Dictionary<string, string> urlToHashDict)
        {
            if (urlToHashDict != null)
            {
                _urlToHashDict = urlToHashDict;
            }
        }

        /// <summary>
        /// A missing map, an unlisted URL or an empty hash all pass; any exception while hashing
        /// makes the file invalid.
        /// </summary>
        private bool IsDownloadedFileValid(string url, string downloadedFilePath)
        {
            try
            {
                string expectedHash = null;
                if (_urlToHashDict == null || !_urlToHashDict.TryGetValue(url, out expectedHash))
                {
                    _log.DebugFormat("No hash was supplied for the file. <Url = {0}> <File = {1}>", url, downloadedFilePath);
                    return true;
                }

                if (string.IsNullOrEmpty(expectedHash))
                {
                    _log.DebugFormat("No hash was supplied for the file. <Url = {0}> <File = {1}>", url, downloadedFilePath);
                    return true;
                }

                var actualHash = Utils.CalculateHash(downloadedFilePath);
                if (!expectedHash.Equals(actualHash, StringComparison.InvariantCultureIgnoreCase))
                {
                    _log.ErrorFormat("Calculated file hash does not match the supplied hash - file is invalid. <Url = {0}> <File = {1}>", url, downloadedFilePath);
                    return false;
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to check if file is valid. <Url = {0}> <File = {1}> <Exception = {2}>", url, downloadedFilePath, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A URL listed with an empty hash still counts as mandatory, so a failed download of it
        /// stops the run.
        /// </summary>
        private bool IsFileMandatory(string url)
        {
            bool isMandatory = false;
            try
            {
                if (_urlToHashDict != null && _urlToHashDict.ContainsKey(url))
                {
                    isMandatory = true;
                    _log.ErrorFormat("File is mandatory. <File = {0}>", url);
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Exception while trying to check if file is mandatory. <Url = {0}> <Exception = {1}>", url, ex);
                isMandatory = false;
            }
            return isMandatory;
        }

        /// <summary>
        /// A valid file gives Valid|Continue. An invalid or failed file that is not listed gives
        /// Continue. An invalid or failed file that is listed gives None, which makes DownloadMgr
        /// cancel the run. Example: a listed URL whose download failed gives None.
        /// </summary>
        public ValidationStatus GetValidationStatus(string url, string fileName, bool downloadSuccess)
        {
            bool isValid = downloadSuccess; // download failure is same as invalid content...
            bool isMandatory = false;

            // Only do this is downloadSuccess is true so we can check file hash
            if (downloadSuccess)
                isValid = IsDownloadedFileValid(url, fileName);

            // if not a valid file, we might want to continue because this is not a mandatory file.
            if (!isValid)
                isMandatory = IsFileMandatory(url);

            ValidationStatus validationStatus = ValidationStatus.None;
            if (isValid)
            {
                validationStatus |= ValidationStatus.Valid | ValidationStatus.Continue;
            }
            else if (!isMandatory)
            {
                validationStatus |= ValidationStatus.Continue;
            }
            _log.DebugFormat("validationStatus: {0} (Url = {1})", validationStatus, url);

            return validationStatus;
        }
    }
}
