/*
 * Checks whether each prerequisite from an XML definition is present on the machine and splits the
 * results into installed and missing lists for the Prerequisites page. A prerequisite counts as
 * installed as soon as one of four checks succeeds, tried in order: registry values, registry
 * subkey search, file presence and Windows Update history. CheckPrerequisitesRequested runs the
 * checks on a background task and applies the results on the UI thread through the host, enabling
 * Next only when nothing is missing or the skip flag is set. AreAllPrerequisitesInstalled gives
 * the same verdict synchronously. Failures are logged and become "not installed", an empty list or
 * null rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using InstallerUI.Resources;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using Microsoft.Win32;
using WUApiLib;

namespace InstallerUI.ViewModel
{
    public class PrerequisitesControlViewModel : InnerViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Leaves CurrentOsVersion null and the skip flag false, and has no host, so the base-class
        /// button setters only log errors.
        /// </summary>
        public PrerequisitesControlViewModel()
        {
        }

        /// <summary>
        /// Has no host, so use AreAllPrerequisitesInstalled with it; CheckPrerequisitesRequested
        /// hands its results back through the host.
        /// </summary>
        public PrerequisitesControlViewModel(bool skipPrerequisitesCheck)
        {
            _skipPrerequisitesCheck = skipPrerequisitesCheck;
            CurrentOsVersion        = GetCurrentOsVersionFriendlyName();
        }

        public PrerequisitesControlViewModel(InnerControlViewModel innerViewModel, bool skipPrerequisitesCheck) : base(
            innerViewModel)
        {
            _skipPrerequisitesCheck = skipPrerequisitesCheck;
            CurrentOsVersion        = GetCurrentOsVersionFriendlyName();
        }

        #endregion Constructors

        #region Private Data Members

        /// <summary>
        /// When true, missing prerequisites are still listed but do not keep Next disabled.
        /// </summary>
        private readonly bool _skipPrerequisitesCheck;

        private bool _notInstalledPrereqsExist;

        private bool _installedPrereqsExist;

        private string _currentOsVersion;

        private string _prereqsInnerText =
            UiMessagesResource.PREREQUISITES_PAGE_INNER_TEXT;

        private ObservableCollection<PrerequisiteData> _notInstalledPrereqsList =
            new ObservableCollection<PrerequisiteData>();

        private ObservableCollection<PrerequisiteData> _installedPrereqsList =
            new ObservableCollection<PrerequisiteData>();

        #endregion Private Data Members

        #region Public Properties

        /// <summary>
        /// Friendly OS name, computed once in the constructors. It is null when the name couldn't
        /// be read, and InternalCheckPrerequisites then clears IsAppeandCurrentOsVersion on every
        /// prerequisite.
        /// </summary>
        public String CurrentOsVersion
        {
            get { return this._currentOsVersion; }
            set
            {
                if (this._currentOsVersion != value)
                {
                    this._currentOsVersion = value;
                    RaisePropertyChanged("CurrentOsVersion");
                }
            }
        }

        public String PrereqsInnerText
        {
            get { return this._prereqsInnerText; }
            set
            {
                if (this._prereqsInnerText != value)
                {
                    this._prereqsInnerText = value;
                    this.RaisePropertyChanged(() => PrereqsInnerText);
                }
            }
        }

        public ObservableCollection<PrerequisiteData> NotInstalledPrereqsList
        {
            get { return this._notInstalledPrereqsList; }
            set
            {
                if (_notInstalledPrereqsList != value)
                {
                    _notInstalledPrereqsList = value;
                    this.RaisePropertyChanged(() => NotInstalledPrereqsList);
                }
            }
        }

        /// <summary>
        /// Set after each check from the missing list; together with the skip flag it decides
        /// whether Next is enabled.
        /// </summary>
        public Boolean NotInstalledPrereqsExist
        {
            get { return this._notInstalledPrereqsExist; }
            set
            {
                if (this._notInstalledPrereqsExist != value)
                {
                    this._notInstalledPrereqsExist = value;
                    this.RaisePropertyChanged(() => NotInstalledPrereqsExist);
                }
            }
        }

        public ObservableCollection<PrerequisiteData> InstalledPrereqsList
        {
            get { return this._installedPrereqsList; }
            set
            {
                if (_installedPrereqsList != value)
                {
                    _installedPrereqsList = value;
                    this.RaisePropertyChanged(() => InstalledPrereqsList);
                }
            }
        }

        public Boolean InstalledPrereqsExist
        {
            get { return this._installedPrereqsExist; }
            set
            {
                if (this._installedPrereqsExist != value)
                {
                    this._installedPrereqsExist = value;
                    this.RaisePropertyChanged(() => InstalledPrereqsExist);
                }
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Copies the prerequisites loaded from the named resource into a new list, so later
        /// removals by the caller leave the loaded collection untouched. Any failure is logged and
        /// yields an empty list, which the checks treat as nothing to verify.
        /// </summary>
        public List<PrerequisiteData> LoadPrerequisitesList()
        {
            try
            {
                List<PrerequisiteData> prereqsList = new List<PrerequisiteData>();

                var prerequisitesData = PrerequisitesData.LoadPrerequisitesFile("InstallerUI.Resources.PrerequisitesData.xml");
                prereqsList.AddRange(prerequisitesData.Prerequisites);

                return prereqsList;
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while loading Prerequisites List: {0}", ex);
            }

            return new List<PrerequisiteData>();
        }

        /// <summary>
        /// Runs in two phases. On the calling thread it clears both lists and disables Refresh,
        /// then it runs InternalCheckPrerequisites on a background task. The sorting of results
        /// into the bound collections is posted back through the host's RunOnUiThread. Refresh is
        /// re-enabled in the finally block whether or not populating the lists succeeded.
        /// </summary>
        public void CheckPrerequisitesRequested()
        {
            ClearPrerequisitesLists();
            RefreshButtonEnabled = false;

            Task.Factory.StartNew(() =>
            {
                // Null if the check threw. The foreach below then throws, and the catch logs the
                // exception and shows the error text in PrereqsInnerText.
                List<PrerequisiteData> prereqsList = InternalCheckPrerequisites();

                _innerViewModel.RunOnUiThread(() =>
                {
                    try
                    {
                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "Starting to populate the prerequisites UI lists (and determine if we can continue)");

                        foreach (var prereq in prereqsList)
                        {
                            if (prereq.IsInstalled)
                            {
                                InstalledPrereqsList.Add(prereq);
                            }
                            else
                            {
                                NotInstalledPrereqsList.Add(prereq);
                            }
                        }

                        InstalledPrereqsExist =
                            InstalledPrereqsList != null && InstalledPrereqsList.Any();

                        NotInstalledPrereqsExist =
                            NotInstalledPrereqsList != null && NotInstalledPrereqsList.Any();

                        // Example: two missing prerequisites with the skip flag off give
                        // canContinue false, so Next stays disabled. With the flag on, Next is
                        // enabled while the missing list is still shown.
                        var canContinue = !NotInstalledPrereqsExist || _skipPrerequisitesCheck;
                        NextButtonEnabled = canContinue;

                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "<allPrereqsInstalled = {0}> <_skipPrerequisitesCheck = {1}>",
                            !NotInstalledPrereqsExist, _skipPrerequisitesCheck);

                        if (canContinue)
                        {
                            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                                "All prerequisites are installed on the machine - can contiune.");
                        }
                        else
                        {
                            DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                                "Missing prerequisites - cannot continue the install.");
                        }
                    }
                    catch (Exception ex)
                    {
                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "Exception while trying to check for prerequisites: {0}", ex);
                        PrereqsInnerText =
                            "An error has occured during the prerequisites check - please contact Solbetia tech support.";
                    }
                    finally
                    {
                        RefreshButtonEnabled = true;
                    }
                });
            }).ContinueWith((result) =>
            {
                // Runs only if the background task itself faults. InternalCheckPrerequisites
                // catches its own errors, so this covers failures in handing the results to the
                // host.
                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "Exception while trying to check for prerequisites: {0}", result.Exception);
            },TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Resets the page before a new run so that results from an earlier check aren't mixed in.
        /// </summary>
        private void ClearPrerequisitesLists()
        {
            InstalledPrereqsList.Clear();
            NotInstalledPrereqsList.Clear();
            InstalledPrereqsExist    = false;
            NotInstalledPrereqsExist = false;
        }

        #region PrerequisitesCheckMethods

        /// <summary>
        /// On Windows 10 or later, entries flagged ExcludeOnWin10 are dropped first; each remaining
        /// entry then gets IsInstalled from CheckIfInstalled. The loaded objects are updated in
        /// place and the same list is returned. It returns null only when something outside the
        /// per-item checks throws, after setting the error text.
        /// </summary>
        public List<PrerequisiteData> InternalCheckPrerequisites()
        {
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                "Starting to check prerequisites!");

            try
            {
                var allPrereqs = LoadPrerequisitesList();

                if (IsWin10Os())
                {
                    int count = allPrereqs.RemoveAll(prerequisiteData => prerequisiteData.ExcludeOnWin10);

                    DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                        "{0} items were removed from the prerequisites list because they are not checked in windows 10.",
                        count);
                }

                foreach (var prereq in allPrereqs)
                {
                    prereq.IsInstalled = CheckIfInstalled(prereq);

                    // Without an OS name the flag is cleared, whatever the XML set.
                    if (String.IsNullOrWhiteSpace(this.CurrentOsVersion))
                    {
                        prereq.IsAppeandCurrentOsVersion = false;
                    }
                }

                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "Finished checking prerequisites!");
                return allPrereqs;
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "Exception while trying to check for prerequisites: {0}", ex);
                PrereqsInnerText =
                    "An error has occured during the prerequisites check - please contact Solbetia tech support.";
            }

            return null;
        }

        /// <summary>
        /// Synchronous form of the same verdict. A null result means the check failed and gives
        /// false. An empty list makes All return true, so with no definitions loaded the answer is
        /// true. Example: three entries with one missing and the skip flag off give false.
        /// </summary>
        public bool AreAllPrerequisitesInstalled()
        {
            var allPrereqs = InternalCheckPrerequisites();

            if (allPrereqs == null) return false;

            var allInstalled = allPrereqs.All(prereqData => prereqData.IsInstalled);
            var canContinue  = allInstalled || _skipPrerequisitesCheck;

            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                "<allPrereqsInstalled = {0}> <_skipPrerequisitesCheck = {1}>",
                allInstalled, _skipPrerequisitesCheck);

            return canContinue;
        }

        /// <summary>
        /// Tries the four detection methods in order and stops at the first that reports true. An
        /// exception from any of them, such as a null FolderOrFileList or KbsList reaching its
        /// foreach, is logged and counts as not installed.
        /// </summary>
        private bool CheckIfInstalled(PrerequisiteData prerequisiteData)
        {
            var precheckName = prerequisiteData.DisplayName;

            DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                "Starting to check if the prerequisite is installed: '{0}'", precheckName);

            try
            {
                bool isInstalled = CheckIfAtLeastOneRegKeyExists(prerequisiteData);

                if (!isInstalled)
                {
                    isInstalled = SearchKeyInRegistryFolders(prerequisiteData);
                }

                if (!isInstalled)
                {
                    isInstalled = CheckIfAtLeastOneFolderOrFileExists(prerequisiteData);
                }

                if (!isInstalled)
                {
                    isInstalled = CheckIfKbInstalled(prerequisiteData);
                }

                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "Prerequisite '{0}' is installed? {1}",
                    precheckName, isInstalled);

                return isInstalled;
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while checking if prerequisite '{0}' is installed: {1}",
                    precheckName, ex);
                return false;
            }
        }

        /// <summary>
        /// Only entries with SearchByFolders set take part, and a null or empty list gives false.
        /// Each entry searches the direct subkeys of Key for a KeyName value that contains KeyVal,
        /// and the first match wins. KeyVal is lowered here because SearchKeyInRegistry lowers the
        /// registry value before the substring test.
        /// </summary>
        private bool SearchKeyInRegistryFolders(PrerequisiteData prerequisiteData)
        {
            if (prerequisiteData == null ||
                prerequisiteData.RegistryDataList == null ||
                !prerequisiteData.RegistryDataList.Any())
            {
                return false;
            }

            foreach (var regData in prerequisiteData.RegistryDataList)
            {
                if (regData.SearchByFolders)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                        "Starting to check registry prerequisite key: '{0}' <Key = {1}> <KeyName = {2}>",
                        regData.Description, regData.Key, regData.KeyName);

                    if (SearchKeyInRegistry(regData.Key, regData.KeyName, regData.KeyVal.ToLower(), regData.Is64Bit))
                        return true;
                    continue;
                }
            }

            return false;
        }

        /// <summary>
        /// Walks the entries in order, including those marked SearchByFolders, and returns true at
        /// the first one that passes its comparison; a failing entry falls through to the next. A
        /// missing key or value reads as an empty string, which fails every kind of comparison. Any
        /// exception, such as a null RegistryDataList or a malformed MinimumVersion, ends the whole
        /// loop in the catch and gives false.
        /// </summary>
        private bool CheckIfAtLeastOneRegKeyExists(PrerequisiteData prerequisiteData)
        {
            try
            {
                foreach (var regData in prerequisiteData.RegistryDataList)
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                        "Starting to check registry prerequisite key: '{0}' <Key = {1}> <KeyName = {2}>",
                        regData.Description, regData.Key, regData.KeyName);

                    var retVal = GetValFromRegistry(regData.Key, regData.KeyName, String.Empty, regData.Is64Bit);

                    if (!String.IsNullOrEmpty(regData.ExpectedValue))
                    {
                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "Registry prerequisite key '{0}': Registry key has expected value. <ExpectedValue = {1}> <RetVal = {2}>",
                            regData.Description, regData.ExpectedValue, retVal);

                        // Case is ignored, so an ExpectedValue of "yes" matches a stored "Yes".
                        if (regData.ExpectedValue.Equals(retVal, StringComparison.InvariantCultureIgnoreCase))
                        {
                            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                                "Registry key has expected value. <ExpectedValue = {0}> <RetVal = {1}>",
                                regData.ExpectedValue, retVal);
                            return true;
                        }

                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "Registry key does NOT have expected value. <ExpectedValue = {0}> <RetVal = {1}>",
                            regData.ExpectedValue, retVal);
                    }
                    else if (regData.MinimumValue > 0)
                    {
                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "Registry prerequisite key '{0}': Registry key has expected minimum value. <MinimumValue = {1}> <RetVal = {2}>",
                            regData.Description, regData.MinimumValue, retVal);

                        // A zero or negative MinimumValue never reaches this branch. The value is
                        // parsed from its string form, so a DWORD of 7 reads as "7". Example:
                        // MinimumValue 5 passes with 7 and fails with 3, and a non-numeric value
                        // fails the parse; both failures move on to the next entry.
                        int intRetVal = 0;
                        if (int.TryParse(retVal, out intRetVal))
                        {
                            if (intRetVal >= regData.MinimumValue)
                            {
                                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                                    "Registry key value is above the minimue <MinimumValue = {0}> <RetVal = {1}>",
                                    regData.MinimumValue, retVal);
                                return true;
                            }

                            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                                "Registry key value is NOT above the minimum <MinimumValue = {0}> <RetVal = {1}>",
                                regData.MinimumValue, retVal);
                        }
                        else
                        {
                            DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                                "Failed to parse the returned value as int - assuming it's not a valid value.");
                        }
                    }
                    else if (!String.IsNullOrEmpty(regData.MinimumVersion))
                    {
                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "Registry prerequisite key '{0}': Registry key has expected minimum version. <MinimumVersion = {1}> <RetVal = {2}>",
                            regData.Description, regData.MinimumVersion, retVal);

                        // A MinimumVersion that Version can't parse throws here, ending the loop
                        // in the outer catch. Example: MinimumVersion "4.5" with a stored "4.6.1"
                        // passes, since 4.6.1 >= 4.5; a stored "4.0" falls through to the next
                        // entry.
                        var minimumVersion = new Version(regData.MinimumVersion);
                        var retVersion     = new Version();
                        if (Version.TryParse(retVal, out retVersion))
                        {
                            if (retVersion >= minimumVersion)
                            {
                                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                                    "Registry key value is above the minimum version <MinimumVersion = {0}> <RetVal = {1}>",
                                    minimumVersion, retVal);
                                return true;
                            }

                            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                                "Registry key value is NOT above the minimum version <MinimumVersion = {0}> <RetVal = {1}>",
                                minimumVersion, retVal);
                        }
                        else
                        {
                            DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                                "Failed to parse the returned value as version - assuming it's not a valid value.");
                        }
                    }
                    else
                    {
                        // With no comparison configured, any non-empty value counts as installed.
                        if (!String.IsNullOrEmpty(retVal))
                        {
                            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                                "Registry prerequisite key '{0}': Registry key exists - {1}",
                                regData.Description, retVal);
                            return true;
                        }

                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "Registry prerequisite key '{0}': Registry key empty or does not exist - <Key = {1}> <KeyName = {2}>",
                            regData.Description, regData.Key, regData.KeyName);
                    }
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "Exception while checking prerequisite key values <Prerequisite = {0}> <Exception = {1}>",
                    prerequisiteData.DisplayName, ex);
            }

            return false;
        }

        /// <summary>
        /// Opens HKLM in the requested registry view, so the 32-bit or 64-bit location is read
        /// whatever the bitness of this process. It returns defaultVal when the key or value is
        /// missing or the read throws, and non-string values come back through ToString.
        /// </summary>
        private string GetValFromRegistry(string keyPath, string keyName, string defaultVal, Boolean is64Bit)
        {
            string retValue = defaultVal;
            try
            {
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                    is64Bit ? RegistryView.Registry64 : RegistryView.Registry32))
                using (var prereqKey = hklm.OpenSubKey(keyPath))
                {
                    if (prereqKey != null)
                    {
                        var regRetVal = prereqKey.GetValue(keyName);
                        if (regRetVal != null)
                        {
                            retValue = regRetVal.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while trying to get value from registry <KeyPath = {0}> <KeyName = {1}> <Exception = {2}>",
                    keyPath, keyName, ex);
            }
            return retValue;
        }

        /// <summary>
        /// Looks only at the direct subkeys of keyPath and returns true when one of them has a
        /// keyName value whose lowered text contains keyVal; the caller must pass keyVal already
        /// lowered. Example: keyVal "runtime" matches a value "Foo Runtime 2.1". A missing keyPath
        /// leaves prereqKey null, and the resulting exception is logged and gives false.
        /// </summary>
        private bool SearchKeyInRegistry(string keyPath, string keyName, string keyVal, Boolean is64Bit)
        {
            try
            {
                using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine,
                    is64Bit ? RegistryView.Registry64 : RegistryView.Registry32))
                using (var prereqKey = hklm.OpenSubKey(keyPath))
                {
                    var subKeys = prereqKey.GetSubKeyNames();
                    foreach (var subKeyName in subKeys)
                    {
                        var subkey = prereqKey.OpenSubKey(subKeyName);
                        if (subkey != null)
                        {
                            var regRetVal = subkey.GetValue(keyName);
                            if (regRetVal != null && regRetVal.ToString().ToLower().Contains(keyVal))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while trying to get value from registry <KeyPath = {0}> <KeyName = {1}> <Exception = {2}>",
                    keyPath, keyName, ex);
            }
            return false;
        }

        /// <summary>
        /// Returns true for the first entry whose file exists; entries without File, or with a
        /// special-folder name that doesn't parse, are skipped. Only files count, because
        /// File.Exists is false for a directory. Example: DotNetEnvironmentSpecialFolder
        /// "programfiles" parses without regard to case to ProgramFiles and is joined with File.
        /// With only Folder set, Folder and File are joined. With neither, File is checked as
        /// given, and a relative path resolves against the current directory.
        /// </summary>
        private bool CheckIfAtLeastOneFolderOrFileExists(PrerequisiteData prerequisiteData)
        {
            foreach (var folderOrFile in prerequisiteData.FolderOrFileList)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "Starting to check file/folder prerequisite key: '{0}'", folderOrFile.Description);

                if (String.IsNullOrEmpty(folderOrFile.File))
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                        "File attribute is null or empty.");
                    continue;
                }

                var filePath = folderOrFile.File;

                if (!String.IsNullOrEmpty(folderOrFile.DotNetEnvironmentSpecialFolder))
                {
                    Environment.SpecialFolder specialFolder;

                    if (!Enum.TryParse(folderOrFile.DotNetEnvironmentSpecialFolder, true, out specialFolder))
                    {
                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "DotNetEnvironmentSpecialFolder parsing failed. <DotNetEnvironmentSpecialFolder = {0}>",
                            folderOrFile.DotNetEnvironmentSpecialFolder);
                        continue;
                    }

                    var procFilesPath = Environment.GetFolderPath(specialFolder);
                    filePath = System.IO.Path.Combine(procFilesPath, folderOrFile.File);
                }
                else if (!String.IsNullOrEmpty(folderOrFile.Folder))
                {
                    filePath = System.IO.Path.Combine(folderOrFile.Folder, folderOrFile.File);
                }

                var checkExists = System.IO.File.Exists(filePath);

                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "Prerequisite file exists? {0} <File = {1}>",
                    checkExists, filePath);

                if (checkExists)
                {
                    return true; // At least one file exists - OK
                }
            }

            return false;
        }

        /// <summary>
        /// True if any listed KB is found as successfully installed. Each IsKbInstalled call reads
        /// the full update history again.
        /// </summary>
        private bool CheckIfKbInstalled(PrerequisiteData prerequisiteData)
        {
            foreach (var kbData in prerequisiteData.KbsList)
            {
                if (IsKbInstalled(kbData.Kb))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the whole Windows Update history through the Windows Update Agent COM API and
        /// looks for an entry whose title contains kbName, ignoring case. A title match counts only
        /// if it was an installation that succeeded; uninstall or failed entries are skipped and
        /// the search goes on. Any COM failure is logged and gives false.
        /// </summary>
        private Boolean IsKbInstalled(String kbName)
        {
            try
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "Starting to check if KB is installed: {0}", kbName);
                UpdateSession uSession = new UpdateSession();
                IUpdateSearcher uSearcher = uSession.CreateUpdateSearcher();
                int count = uSearcher.GetTotalHistoryCount();

                IUpdateHistoryEntryCollection historyEntries = uSearcher.QueryHistory(0, count);
                for (Int32 i = 0; i < count; i++)
                {
                    IUpdateHistoryEntry entry = historyEntries[i];
                    var title = entry.Title;

                    if (!String.IsNullOrEmpty(title) &&
                        title.IndexOf(kbName, StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                            "Found the KB in title! <Title = {0}> <Description = {1}> <Operation = {2}> <ResultCode = {3}> <Date = {4}>",
                            title, entry.Description, entry.Operation, entry.ResultCode, entry.Date);

                        if (entry.Operation == UpdateOperation.uoInstallation &&
                            entry.ResultCode == OperationResultCode.orcSucceeded)
                        {
                            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                                "'{0}' is installed! <Title = {1}>", kbName, title);

                            return true;
                        }
                    }
                }

                DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                    "{0} is NOT installed", kbName);
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while trying to check if KB is installed <KB = {0}> <Exception = {1}>", kbName, ex);
            }

            return false;
        }

        /// <summary>
        /// Example: an Environment.OSVersion.Version of 10.0.19041.0 compares greater than new
        /// Version(10, 0), because the unset build of the latter counts as -1; 6.3.9600.0 does not.
        /// </summary>
        private bool IsWin10Os()
        {
            var osVersion = Environment.OSVersion.Version;
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                "OS version: {0}", osVersion);

            var isWin10 = osVersion > new Version(10, 0);
            DesignXpertWizardViewModel.LogMessage(LogLevel.Standard,
                "Is windows 10? {0}", isWin10);

            return isWin10;
        }

        /// <summary>
        /// Builds a label from ProductName with "Microsoft" removed, then CSDVersion if it is
        /// present, then x64 or x86 for the OS bitness. Example: "Microsoft Windows 7 Professional"
        /// with "Service Pack 1" on 64-bit gives " Windows 7 Professional Service Pack 1 x64",
        /// keeping the space left by the removal. It returns null when ProductName is blank or
        /// reading fails; an absent ProductName value casts to null, and Replace then throws into
        /// the catch.
        /// </summary>
        private static string GetCurrentOsVersionFriendlyName()
        {
            try
            {
                StringBuilder sb = new StringBuilder();

                String OSname = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName").Replace("Microsoft", "");
                String CSDVersionAndBits = HKLM_GetString(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "CSDVersion");
                if (!String.IsNullOrWhiteSpace(OSname))
                {
                    sb.Append(OSname);
                    if (!String.IsNullOrWhiteSpace(CSDVersionAndBits))
                    {
                        sb.Append(" " + CSDVersionAndBits);
                    }

                    if (Environment.Is64BitOperatingSystem)
                    {
                        sb.Append(" x64");
                    }
                    else
                    {
                        sb.Append(" x86");
                    }

                    return sb.ToString();
                }
                else
                {
                    DesignXpertWizardViewModel.LogMessage(LogLevel.Debug,
                        "Unable to find current OS friendly name for OSVersion {0}", Environment.OSVersion.Version.ToString());
                }
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while trying to get current OS friendly name: {0}", ex);
            }

            return null;
        }

        /// <summary>
        /// Reads a string value from HKLM without choosing a registry view. A missing key gives an
        /// empty string and a missing value gives null. A non-string value makes the cast throw,
        /// which is logged and gives an empty string.
        /// </summary>
        private static string HKLM_GetString(string path, string key)
        {
            try
            {
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(path);
                if (rk == null) return String.Empty;
                return (string)rk.GetValue(key);
            }
            catch (Exception ex)
            {
                DesignXpertWizardViewModel.LogMessage(LogLevel.Error,
                    "Exception while opening registry key: {0}", ex);
                return String.Empty;
            }
        }

        #endregion PrerequisitesCheckMethods

        #endregion Public Methods
    }
}
