/*
 * Holds the settings for a discovery run and moves them between three forms: a JSON string from
 * ToJsonString, rows written by SaveConfigToDb through Discovery.DbDal, and the same rows read
 * back by LoadFromDb. Scalar settings and JSON-encoded lists share one parameter table of name,
 * value and schema version. Each SNMP and CLI credential is stored as its own row, and its record
 * id is kept in the model's Id. DiscoveryState is a separate static table that maps the Shallow
 * discovery type to the names of its states.
 */
using CSAWrapper;
using CSAWrapper.Cli;
using log4net;
using NDEngine.CLI;
using NDEngine.General;
using NDEngine.Models;
using Newtonsoft.Json;
using BraroZo.NDEngine.Utils;
using DataTable = System.Data.DataTable;
using Timer = System.Timers.Timer;

using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using NDEngine.Utils;

namespace NDEngine.General
{
    public class DiscoveryConfiguration
    {
        /// <summary>
        /// One logger for the class, named after the declaring type found by reflection; it is
        /// static, so all instances share it.
        /// </summary>
        protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public int PingRetries { get; set; }

        public int PingTimeout { get; set; }

        public int NumConcurrentCLIRequests { get; set; }

        public Profiles Profile { get; set; }

        public List<ScopeSeedModel> SeedInfos { get; set; }

        public List<ScopeRangeModel> RangeIps { get; set; }

        public List<ScopeRangeModel> ExcludedRangeIps { get; set; }

        /// <summary>
        /// The setter is private, so outside code edits these lists in place; LoadFromDb appends
        /// stored credentials to them without clearing them first.
        /// </summary>
        public List<SnmpCredentialModel> SnmpCredentials { get; private set; }

        public List<CliCredentialModel> CliCredentials { get; private set; }

        public List<RestAPIKeyModel> MerakiRestAPIKeys { get; set; }

        public List<HostBasedSnmpCredentialModel> SNMPMerakiControllers { get; set; }

        public List<SNMPCommand> SNMPCommandsList { get; set; }

        /// <summary>
        /// Also has a private setter, but LoadFromDb replaces the whole list when a stored
        /// CustomCLICommand value parses.
        /// </summary>
        public List<CliCommand> CliCommandsList { get; private set; }

        public bool CollectConfiguration { get; set; }

        public bool CollectCsa { get; set; }

        public bool CollectHttp { get; set; }

        public bool CollectWiFiInfo { get; set; }

        public bool DisablePing { get; set; }

        public string CLICommandOutputFolderPath { get; set; }

        public string CLICommandOutputFilePrefix { get; set; }

        public List<string> CLISystemCommandsToStore { get; set; }

        public bool PingFailureContinue { get; set; }

        public bool ForceCLI { get; set; }

        /// <summary>
        /// This attribute keeps the flag out of the ToJsonString output, yet it is still written to
        /// and read from the database as the DownloadConfigFiles row.
        /// </summary>
        [JsonIgnore]
        public bool DownloadConfigFiles { get; set; }

        public DiscoveryConfiguration()
        {
            // Every list starts empty rather than null, so the Count loops in SaveConfigToDb and
            // the appends in LoadFromDb work on a fresh instance.
            SnmpCredentials = new List<SnmpCredentialModel>();
            CliCredentials = new List<CliCredentialModel>();

            SeedInfos = new List<ScopeSeedModel>();
            RangeIps = new List<ScopeRangeModel>();
            ExcludedRangeIps = new List<ScopeRangeModel>();
            SNMPMerakiControllers = new List<HostBasedSnmpCredentialModel>();
            MerakiRestAPIKeys = new List<RestAPIKeyModel>();

            CliCommandsList = new List<CliCommand>();
            SNMPCommandsList = new List<SNMPCommand>();

            // These defaults, 2 ping retries and a 5000 timeout, hold until LoadFromDb or a caller
            // sets other values.
            PingRetries = 2;
            PingTimeout = 5000;

            // The CLI default is used only when it has a value above zero; otherwise
            // NumConcurrentCLIRequests stays at its int default of 0.
            int? numOfCLIRequests = CLI.CliRequest.DefaultNumOfCLIRequests;
            if (numOfCLIRequests.HasValue && numOfCLIRequests > 0)
                NumConcurrentCLIRequests = numOfCLIRequests.Value;

            CLICommandOutputFilePrefix = string.Empty;
        }

        /// <summary>
        /// Each credential and Meraki model gets PrepareForSave before the whole object is
        /// serialized; any exception is logged and an empty string is returned in place of JSON.
        /// </summary>
        public string ToJsonString()
        {
            try
            {
                if (SnmpCredentials != null)
                {
                    foreach (var s in SnmpCredentials)
                    {
                        s.PrepareForSave();
                    }
                }
                if (CliCredentials != null)
                {
                    foreach (var s in CliCredentials)
                    {
                        s.PrepareForSave();
                    }
                }
                SNMPMerakiControllers?.ForEach(c => c.PrepareForSave());
                MerakiRestAPIKeys?.ForEach(c => c.PrepareForSave());
                return JsonConvert.SerializeObject(this);
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// All credentials are deleted first and then rewritten. If a later step throws, the
        /// exception is logged and rethrown, so the caller learns the database can be left with
        /// no credentials or only some of them.
        /// </summary>
        public void SaveConfigToDb()
        {
            try
            {
                // saving parameters
                int currSchemaVer = 1;

                //Delete All Credentials
                Discovery.DbDal.DeleteAllCredentials();

                // Each setting becomes one row of Name, Value and SchemaVersion; scalar rows are
                // tagged with currSchemaVer, list rows with a model's SchemaVersion.
                DataTable paramsTable = new DataTable();
                paramsTable.Columns.Add("Name", typeof(string));
                paramsTable.Columns.Add("Value", typeof(string));
                paramsTable.Columns.Add("SchemaVersion", typeof(int));

                // Profile is stored by enum name, which LoadFromDb turns back with Enum.Parse;
                // numbers and flags go into the string Value column and are read back with
                // Convert.ToInt32 and Convert.ToBoolean.
                paramsTable.Rows.Add("Profile", Profile.ToString(), currSchemaVer);
                paramsTable.Rows.Add("PingRetries", PingRetries, currSchemaVer);
                paramsTable.Rows.Add("PingTimeout", PingTimeout, currSchemaVer);
                paramsTable.Rows.Add("CliConcurrent", NumConcurrentCLIRequests, currSchemaVer);
                paramsTable.Rows.Add("CollectConfiguration", CollectConfiguration, currSchemaVer);
                paramsTable.Rows.Add("CollectCsa", CollectCsa, currSchemaVer);
                paramsTable.Rows.Add("CollectHttp", CollectHttp, currSchemaVer);
                paramsTable.Rows.Add("CollectWiFiInfo", CollectWiFiInfo, currSchemaVer);
                paramsTable.Rows.Add("DisablePing", DisablePing, currSchemaVer);
                // A null path is stored as empty text; on load an empty value is skipped, so the
                // property keeps its constructor value.
                paramsTable.Rows.Add("CLIOutputFolderPath", CLICommandOutputFolderPath ?? string.Empty, currSchemaVer);
                paramsTable.Rows.Add("CLICommandOutputFilePrefix", CLICommandOutputFilePrefix ?? string.Empty, currSchemaVer);
                // A null list is written as the JSON text null, which LoadFromDb deserializes back
                // to null.
                paramsTable.Rows.Add("CLISystemCommandsToStore", JsonConvert.SerializeObject(CLISystemCommandsToStore), currSchemaVer);
                paramsTable.Rows.Add("PingFailContinue", PingFailureContinue, currSchemaVer);
                paramsTable.Rows.Add("ForceCLI", ForceCLI, currSchemaVer);
                paramsTable.Rows.Add("DownloadConfigFiles", DownloadConfigFiles, currSchemaVer);

                string seedListStr = JsonConvert.SerializeObject(SeedInfos);
                paramsTable.Rows.Add("SeedsList", seedListStr, ScopeSeedModel.SchemaVersion);

                string rangeListStr = JsonConvert.SerializeObject(RangeIps);
                paramsTable.Rows.Add("RangesList", rangeListStr, ScopeRangeModel.SchemaVersion);

                // Controllers and keys are prepared before serializing, the same step ToJsonString
                // takes.
                SNMPMerakiControllers?.ForEach(c => c.PrepareForSave());
                string MerakiControllerListStr = JsonConvert.SerializeObject(SNMPMerakiControllers);
                // This row and the list rows below it reuse ScopeRangeModel.SchemaVersion as their
                // version tag.
                paramsTable.Rows.Add("SnmpMerakiControllerList", MerakiControllerListStr, ScopeRangeModel.SchemaVersion);

                MerakiRestAPIKeys?.ForEach(c => c.PrepareForSave());
                string MerakiRestAPIKeyListStr = JsonConvert.SerializeObject(MerakiRestAPIKeys);
                paramsTable.Rows.Add("MerakiRestAPIKeyList", MerakiRestAPIKeyListStr, ScopeRangeModel.SchemaVersion);

                string excludeRangeListStr = JsonConvert.SerializeObject(ExcludedRangeIps);
                paramsTable.Rows.Add("ExcludedRangesList", excludeRangeListStr, ScopeRangeModel.SchemaVersion);

                // Save Command lists
                var cliCmdValues = JsonConvert.SerializeObject(CliCommandsList);
                paramsTable.Rows.Add("CustomCLICommand", cliCmdValues, ScopeRangeModel.SchemaVersion);

                var snmpCmdValues = JsonConvert.SerializeObject(SNMPCommandsList);
                paramsTable.Rows.Add("CustomSNMPCommand", snmpCmdValues, ScopeRangeModel.SchemaVersion);

                // save the params in the DB
                Discovery.DbDal.SaveToParamsTable(paramsTable);

                // Saving credentials
                for (int i = 0; i < SnmpCredentials.Count; i++)
                {
                    // The loop index i is passed with each credential, so its list position is
                    // stored along with it.
                    var snmpCred = SnmpCredentials[i];
                    snmpCred?.PrepareForSave();
                    var dataStr = JsonConvert.SerializeObject(snmpCred);
                    // Id -1 marks a credential that has not been stored yet: it is inserted and
                    // the returned record id is written back, so a later save takes the
                    // SaveExistingCredential branch.
                    if (snmpCred.Id != -1)
                    {
                        Discovery.DbDal.SaveExistingCredential(snmpCred.Id, dataStr, ConnectionType.SNMP.ToString(), i, SnmpCredentialModel.SchemaVersion);
                    }
                    else
                    {
                        snmpCred.Id = Discovery.DbDal.SaveNewCredential(dataStr, ConnectionType.SNMP.ToString(), i, SnmpCredentialModel.SchemaVersion);
                    }

                }

                // Follows the same insert-or-update rule as the SNMP loop, tagged with the CLI
                // connection type name that LoadFromDb parses back.
                for (int i = 0; i < CliCredentials.Count; i++)
                {
                    var cliCred = CliCredentials[i];
                    cliCred?.PrepareForSave();
                    var dataStr = JsonConvert.SerializeObject(cliCred);
                    if (cliCred.Id != -1)
                    {
                        Discovery.DbDal.SaveExistingCredential(cliCred.Id, dataStr, ConnectionType.CLI.ToString(), i, CliCredentialModel.SchemaVersion);
                    }
                    else
                    {
                        cliCred.Id = Discovery.DbDal.SaveNewCredential(dataStr, ConnectionType.CLI.ToString(), i, CliCredentialModel.SchemaVersion);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("<Exception = {0}>", ex);
                throw;
            }
        }

        /// <summary>
        /// Applies each stored parameter row to the matching property, then appends the stored
        /// credentials. Returns false if either table is null; when only the credentials table is
        /// null, the parameters have already been applied. A row that fails to convert is logged
        /// and skipped and leaves that property unchanged, so one bad value does not stop the rest.
        /// </summary>
        public bool LoadFromDb()
        {
            DataTable paramsTable = Discovery.DbDal.LoadParamsTable();
            if (paramsTable == null) { return false; }

            foreach (DataRow dataRow in paramsTable.Rows)
            {
                string name = null;
                string value = null;
                try
                {
                    name = (string)dataRow["Name"];
                    value = (string)dataRow["Value"];
                    // The schema version is read for each row but used only in the
                    // unknown-parameter warning.
                    int currSchemaVer = Convert.ToInt32(dataRow["SchemaVersion"]);
                    switch (name)
                    {
                        case "Profile":
                            // An unknown enum name throws here and the row's handler catches it,
                            // so Profile keeps its previous value.
                            Profile = (Profiles)Enum.Parse(typeof(Profiles), value);
                            break;
                        case "PingRetries":
                            PingRetries = Convert.ToInt32(value);
                            break;
                        case "PingTimeout":
                            PingTimeout = Convert.ToInt32(value);
                            break;
                        case "CliConcurrent":
                            NumConcurrentCLIRequests = Convert.ToInt32(value);
                            break;
                        case "CollectConfiguration":
                            CollectConfiguration = Convert.ToBoolean(value);
                            break;
                        case "CollectCsa":
                            CollectCsa = Convert.ToBoolean(value);
                            break;
                        case "SeedsList":
                            SeedInfos = JsonConvert.DeserializeObject<List<ScopeSeedModel>>(value);
                            break;
                        case "RangesList":
                            RangeIps = JsonConvert.DeserializeObject<List<ScopeRangeModel>>(value);
                            break;
                        case "ExcludedRangesList":
                            ExcludedRangeIps = JsonConvert.DeserializeObject<List<ScopeRangeModel>>(value);
                            break;
                        case "SnmpMerakiControllerList":
                            SNMPMerakiControllers = JsonConvert.DeserializeObject<List<HostBasedSnmpCredentialModel>>(value);
                            break;
                        case "MerakiRestAPIKeyList":
                            MerakiRestAPIKeys = JsonConvert.DeserializeObject<List<RestAPIKeyModel>>(value);
                            break;
                        case "CollectHttp":
                            CollectHttp = Convert.ToBoolean(value);
                            break;
                        case "CollectWiFiInfo":
                            CollectWiFiInfo = Convert.ToBoolean(value);
                            break;
                        case "DisablePing":
                            DisablePing = Convert.ToBoolean(value);
                            break;
                        case "CustomCLICommand":
                            // This row has its own handler: an empty value leaves the list as it
                            // was, and text that fails to parse is logged while the list keeps its
                            // previous contents.
                            try
                            {
                                if (!string.IsNullOrEmpty(value))
                                    CliCommandsList = JsonConvert.DeserializeObject<List<CliCommand>>(value);
                            }
                            catch (Exception ex)
                            {
                                _log?.Error(ex.ToString());
                            }
                            break;

                        case "CustomSNMPCommand":
                            try
                            {
                                if (!string.IsNullOrEmpty(value))
                                    SNMPCommandsList = JsonConvert.DeserializeObject<List<SNMPCommand>>(value);
                            }
                            catch (Exception ex)
                            {
                                _log?.Error(ex.ToString());
                            }
                            break;

                        case "CLIOutputFolderPath":
                            try
                            {
                                // Empty text is skipped, so the constructor's values stay in
                                // place: null for the folder path and string.Empty for the prefix.
                                if (!string.IsNullOrEmpty(value))
                                {
                                    CLICommandOutputFolderPath = value;
                                }
                            }
                            catch (Exception ex)
                            {
                                _log?.Error(ex.ToString());
                            }
                            break;
                        case "CLICommandOutputFilePrefix":
                            try
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    CLICommandOutputFilePrefix = value;
                                }
                            }
                            catch (Exception ex)
                            {
                                _log?.Error(ex.ToString());
                            }
                            break;
                        case "CLISystemCommandsToStore":
                            try
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    CLISystemCommandsToStore = JsonConvert.DeserializeObject<List<string>>(value);
                                }
                            }
                            catch (Exception ex)
                            {
                                _log?.Error(ex.ToString());
                            }
                            break;
                        case "PingFailContinue":
                            PingFailureContinue = Convert.ToBoolean(value);
                            break;
                        case "ForceCLI":
                            ForceCLI = Convert.ToBoolean(value);
                            break;
                        case "DownloadConfigFiles":
                            DownloadConfigFiles = Convert.ToBoolean(value);
                            break;
                        // A row whose name has no case here is logged as a warning and otherwise
                        // ignored.
                        default:
                            _log.WarnFormat("Unknown parameter. <ParamName = {0}> <ParamValue = {1}> <SchemaVersion = {2}>", name, value, currSchemaVer);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Exception while trying to load parameter. <ParamName = {0}> <ParamValue = {1}> <Exception = {2}>", name, value, ex);
                }
            }

            var credentialsTable = Discovery.DbDal.LoadCredentialsTableByOrder();
            if (credentialsTable == null) { return false; }

            foreach (DataRow dataRow in credentialsTable.Rows)
            {
                try
                {
                    // RecordId becomes the model's Id, so SaveConfigToDb updates this record
                    // through SaveExistingCredential instead of inserting a new one.
                    int credRecId = Convert.ToInt32(dataRow["RecordId"]);
                    string data = (string)dataRow["Data"];
                    // Type holds the ConnectionType name written at save time; an unknown name
                    // makes Enum.Parse throw, and the row is logged and skipped.
                    var connType = (ConnectionType)Enum.Parse(typeof(ConnectionType), (string)dataRow["Type"]);
                    switch (connType)
                    {
                        case ConnectionType.SNMP:
                            var snmpCred = JsonConvert.DeserializeObject<SnmpCredentialModel>(data);
                            snmpCred.Id = credRecId;
                            // The credential is appended to the list already in memory, so loading
                            // twice adds each credential twice.
                            SnmpCredentials.Add(snmpCred);
                            break;
                        case ConnectionType.CLI:
                            var cliCred = JsonConvert.DeserializeObject<CliCredentialModel>(data);
                            cliCred.Id = credRecId;
                            CliCredentials.Add(cliCred);
                            break;
                        // ConnectionType values other than SNMP and CLI are logged and not loaded.
                        default:
                            _log.WarnFormat("Unsupported credential type. <Type = {0}> <RecordId = {1}>", connType, credRecId);
                            break;
                    }
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("<Exception = {0}>", ex);
                }
            }
            return true;
        }

        public bool IsCSA()
        {
            // Example: Profile Csa gives true whatever CollectCsa is; Profile Custom gives true
            // only with CollectCsa set; any other profile gives false.
            return Profile == Profiles.Csa || (Profile == Profiles.Custom && CollectCsa);
        }

        public bool HasCloudParams()
        {
            // True when either Meraki list exists and has at least one entry; a null list counts
            // as empty.
            return (SNMPMerakiControllers != null && SNMPMerakiControllers.Any()) || (MerakiRestAPIKeys != null && MerakiRestAPIKeys.Any());
        }

        public bool HasScopeParams()
        {
            // True when there is at least one seed or one range; a null list counts as empty.
            return (SeedInfos != null && SeedInfos.Any()) || (RangeIps != null && RangeIps.Any());
        }

    }

    /// <summary>
    /// A static lookup from a discovery type number to the names of its states, built once by the
    /// static constructor.
    /// </summary>
    internal static class DiscoveryState
    {

        public enum DiscoveryType
        {
            Shallow = 1
        }

        public enum ShallowStates
        {
            Ping = 1,
            SNMP = 2
        }


        private static Dictionary<int, string[]> _discoveryStates;
        /// <summary>
        /// Returns the dictionary itself, not a copy, so changes made through it are seen by every
        /// caller.
        /// </summary>
        public static Dictionary<int, string[]> States
        {
            get
            {
                return _discoveryStates;
            }
        }

        static DiscoveryState()
        {
            _discoveryStates = new Dictionary<int, string[]>();
            // Enum.GetNames orders names by value, so key 1 maps to ["Ping", "SNMP"] and a state's
            // position is its value minus one.
            _discoveryStates.Add((int)DiscoveryType.Shallow, Enum.GetNames(typeof(ShallowStates)));
        }
    }

}
