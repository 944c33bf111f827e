/*
 * Storage contract for discovery results, keyed mainly by integer node id. Most writes take a run
 * number or run id, and most reads take an optional run number that defaults to -1. It covers
 * devices, per-device and global attributes, expansion tables, LLDP data, IP addresses, CLI
 * output, state statuses, credentials, SNMP controller data, temporary MAC addresses and REST API
 * data. Lifecycle methods open, prepare, save and close the database, and schema methods read the
 * version and upgrade from it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using NDCliClient;
using NDEngine.General;

namespace NDEngine.DbDal
{
    /// <summary>
    /// The explicit numbers keep each member's value fixed even if members are reordered.
    /// </summary>
    public enum DiscoveryEntityDataType
    {
        SNMP_MERAKI_CONTROLLER_DATA = 0,
        MERAKI_REST_API_DATA = 1
    }

    public interface IDbDal
    {
        bool OpenDb();

        bool IsDbOpen();
        string GetDbPath();

        string GetSrcFilePath();

        // create/update device in database
        int CreateDeviceInDb(int nodeId, string deviceIp, string deviceName, int runId);
        /// <summary>
        /// Takes the same arguments as CreateDeviceInDb but returns nothing, whereas creation
        /// returns an int.
        /// </summary>
        void UpdateDeviceInDb(int nodeId, string deviceIp, string deviceName, int runId);

        void UpdateDeviceRunNumber(int nodeId, int runNumber, string ipAddr);

        // set/get device attributes
        void SaveDeviceAttributeToDb(int nodeId, string deviceIp, string attributeName, string attributeValue, int runId);
        void SaveDeviceAttributesToDb(int nodeId, string deviceIp, Dictionary<string, string> attributesNamesAndValues, int runId);
        /// <summary>
        /// The default of -1 is passed on whenever a caller omits the run number, and the other
        /// getters follow the same convention.
        /// </summary>
        string GetAttrVal(int nodeId, string attrName, int runNumber = -1);
        Dictionary<int, DataTable> GetAllAttrDataTables(string attrName, int runNumber = -1);
        Dictionary<int, string> GetAllAttrValues(string attrName, int runNumber = -1);
        Dictionary<string, string> GetAttrByPrefix(int nodeId, string prefix, int runNumber = -1);
        /// <summary>
        /// Returns an outer map keyed by int, with each entry holding the prefixed attribute names
        /// and their values.
        /// </summary>
        Dictionary<int, Dictionary<string, string>> GetAllAttrsByPrefix(string prefix, int runNumber = -1);
        IEnumerable<int> GetNodesByAttrAndVal(string attrName, string attrVal, int runNumber = -1);

        // DB-global attribute setting
        void SaveGlobalAttribute(string attributeName, string attributeValue, int runNumber);
        string GetGlobalAttribute(string attributeName, int runNumber = -1);

        // save/load expansion table (table dynamically created for discovery results)
        void SaveExpansionTable(int nodeId, string tableName, DataTable tableData, int runId);
        /// <summary>
        /// Two overloads: one loads a named table for a node, and the other takes no arguments.
        /// </summary>
        DataTable LoadExpansionTable(int nodeId, string tableName);
        DataTable LoadExpansionTable();

        // save/load lldp data

        Dictionary<string, string> GetLLDPData(int nodeId, int runNumber = -1);
        Dictionary<int, Dictionary<string, string>> GetAllLLDPData(int runNumber = -1);
        void SaveLLDPData(int nodeId, Dictionary<string, string> data, int runNumber);

        // save/load IP addresses
        void SaveIpAddresses(int nodeId, List<string> ipList, int runId);
        /// <summary>
        /// The Try methods report success through the bool return; existId is passed by ref, so the
        /// implementation can write an id back to the caller.
        /// </summary>
        bool TrySaveIpAddresses(int nodeId, DataTable ipsDataTable, ref int existId, int runId);
        /// <summary>
        /// Takes the same Tuple&lt;string, string&gt; shape that ICLIAddressesParser.ParseAddresses
        /// returns.
        /// </summary>
        bool TrySaveIpAddressesCLI(int nodeId, IEnumerable<Tuple<string, string>> toInsest, ref int existId, int runId);
        DataTable LoadIpAddresses(int nodeId);
        int AddressExists(string address, int runNumber = -1);
        Dictionary<string, IEnumerable<int>> AddressToNodes();
        Dictionary<string, IEnumerable<int>> AddressMaskToNodesToNodes();

        Dictionary<int, IEnumerable<Tuple<string, string>>> GetAllAdresesForNodes();

        IEnumerable<Tuple<string, string>> GetAllAddresses();

        // save cli data
        void SaveCliData(int nodeId, List<CliCommandResult> cliCommandsResults, int runId);
        /// <summary>
        /// Overloaded: this form returns the output for one command, while the form below returns
        /// every command for the node.
        /// </summary>
        string GetCliDataEx(int nodeId, string commandText);
        Dictionary<string, string> GetCliData(int nodeId, int runNumber = -1);

        /// <summary>
        /// List&lt;CliAttrNode&gt; keys compare by reference, because List does not override
        /// Equals, so a lookup must use the same list instance held in the dictionary.
        /// </summary>
        Dictionary<string, Dictionary<List<CliAttrNode>, string>> GetCliDataEx(int nodeId);
        List<CliCommandResult> GetCliDataListEx(int nodeId, int runNumber = -1);

        // save state machine summary
        int SaveConfigurationSummary(string strConfiguration);

        int GetLatestRunNumber();

        // prepare database for discovery
        void PrepareDb();

        // run physical connections summary
        void RunPhysicalConnectionsSummary();

        // close database
        void CloseDb(bool bSave);

        DataTable GetAllDevicesNodes();

        int GetNodeIdByIp(string ipAddress);

        int GetNodeIdByIps(int nodeIdToIgnore, List<string> ipAddresses);

        int GetSchemaVersion();

        /// <summary>
        /// Takes the version obtained from GetSchemaVersion and reports success through the bool
        /// return.
        /// </summary>
        bool UpgradeSchemaToLatestVersion(int intCurrentSchemaVersion);
        void DeleteDeviceByNodeId(int nodeId);
        void SaveStatesStatuses(int nodeId, Dictionary<string, AsyncResult.ResultValue> statesDict, int runNumber);
        /// <summary>
        /// Each state name maps to its saved result value paired with an int.
        /// </summary>
        Dictionary<string, Tuple<AsyncResult.ResultValue, int>> LoadStatesStatuses(int nodeId);
        List<string> GetExistingAttributes(int nodeId, List<string> attrList);
        void SaveToParamsTable(DataTable paramsTable);
        DataTable LoadParamsTable();
        void DeleteAllCredentials();
        void SaveExistingCredential(int id, string credentialJson, string type, int order, int schemaVersion);
        /// <summary>
        /// Returns an int for the new row, while SaveExistingCredential updates a row by its given
        /// id.
        /// </summary>
        int SaveNewCredential(string credentialJson, string type, int order, int schemaVersion);
        DataTable LoadCredentialsTableByOrder();

        void Save();
        bool HasCLIExData(int id);
        void ClearTempTables();
        void AddSNMPControllerInfo(string key, string oid, string data, int runNumber);
        Dictionary<string, string> GetSnmpConrollerInfo(string snmpKey, int runNumber = -1);
        Dictionary<string, Dictionary<string, string>> GetAllSnmpConrollerInfo(int runNumber = -1);
        IEnumerable<string> GetAllSNMPControllerInfoForOID(string oid, int runNumber = -1);

        void AddTempMacAddresses(int nodeId, IEnumerable<string> macAddresses, int runNumber);
        IEnumerable<int> GetNodeIdsByMacAddresFromTemp(string macAddress, int runNumber = -1);

        void AddMerakiRestAPIInfo(int keyIndex, string url, string data, bool status, string reason, int runNumber);
        IEnumerable<string> GetMerakiRestAPIForUrlPostfix(string urlPostfix, int runNumber = -1);
        Dictionary<string, string> GetMerakiRestAPIForUrlPostfixMap(string urlPostfix, int runNumber = -1);
        DataTable GetMerakiRestAPIDT();


        int GetAndInsertIfNeedSharedStringId(string key, int runNumber);
        /// <summary>
        /// Counts entries for one of the two DiscoveryEntityDataType kinds.
        /// </summary>
        int GetDiscoveryEntityCount(DiscoveryEntityDataType discoveryEntityDataType);
    }
}
