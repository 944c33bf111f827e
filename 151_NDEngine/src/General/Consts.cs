using System;
using System.Collections.Generic;
using System.Linq;

namespace NDEngine.General
{
    /// <summary>
    /// all the constants used during the NAK/NDE process
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// This is a plain const, so its value is compiled into every assembly that references it.
        /// Changing it means rebuilding those assemblies too. The same holds for every constant in
        /// this class.
        /// </summary>
        public const string SOLBETIA_WINDOW_TITLE = "Solbetia Discovery";
        public const Int32 INVALID_RUN_ID = -1;
        public const Int32 INVALID_SCHEMA_VERSION = -1;

        /// <summary>
        /// Node ids fall into three bands: -1 is invalid, 0 is the default placeholder, and 1 and
        /// above are valid. A validity check is therefore id &gt;= MIN_VALID_NODE_ID.
        /// </summary>
        public const Int32 INVALID_NODE_ID = -1;
        public const Int32 DEFAULT_NODE_ID = 0;
        public const Int32 MIN_VALID_NODE_ID = 1;

        /// <summary>
        /// This is the current schema version. The config and credentials tables each carry a
        /// SchemaVersion column, and INVALID_SCHEMA_VERSION (-1) is the sentinel kept apart from
        /// it.
        /// </summary>
        public const Int32 LATEST_SCHEMA_VERSION = 3;

        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_NODEID_COL = "NodeId";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_IPADDRESS_COL = "IpAddress";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_NAME_COL = "Name";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_SKU_COL = "SKU";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_SERIALNUMBER_COL = "SerialNumber";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_EXTERNALSERIALNUMBER_COL = "ExternalSerialNumber";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_SYSOID_COL = "SysOID";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_DESCRIPTION_COL = "Description";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_VENDOR_COL = "Vendor";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_RUNID_COL = "RunId";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_LOCATION_KEY_COL = "Location";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_MAC_ADDRESS_COL = "MACAddress";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_PHONE_DN_COL = "PhoneDn";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_SOFTWARE_VERSION_COL = "SoftwareVersion";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_IOS_VERSION_COL = "IOSVersion";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_CDPDEVICEID_COL = "CDPDeviceId";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_CDPPLATFORM_COL = "CDPPlatform";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_MATCHMAC_COL = "MatchMAC";
        /// <summary>
        /// table constant on nodes db
        /// </summary>
        public const string NODETABLE_CLI_VERSIONS_COL = "CLIVersions";

        /// <summary>
        /// table constant on quality report db
        /// </summary>
        public const string QR_ATTR_NAME_COL = "AttrName";
        /// <summary>
        /// table constant on quality report db
        /// </summary>
        public const string QR_ATTR_VAL_COL = "AttrVal";

        public const string ERRORS_WARNINGS_ATTR = "ErrosWarnings";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_NAME_KEY = "Name";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_LOCATION_KEY = "Location";

        /// <summary>
        /// const key for device attribute. 
        /// It should not be a property, because it is critical to keep this key
        /// as is, for backwards compatability
        /// </summary>
        public const string DEVICE_ATTRIBUTE_SYSOID_KEY = "SysOID";

        /// <summary>
        /// const key for device attribute. 
        /// It should not be a property, because it is critical to keep this key
        /// as is, for backwards compatability
        /// </summary>
        public const string DEVICE_ATTRIBUTE_DESCRIPTION_KEY = "Description";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_SERIALNUMBER_KEY = "SerialNumber";

        /// <summary>
        /// const key for device attribute. 
        /// It should not be a property, because it is critical to keep this key
        /// as is, for backwards compatability
        /// </summary>
        public const string DEVICE_ATTRIBUTE_SKU_KEY = "SKU";

        /// <summary>
        /// const key for device attribute. 
        /// It should not be a property, because it is critical to keep this key
        /// as is, for backwards compatability
        /// </summary>
        public const string DEVICE_ATTRIBUTE_VENDOR_KEY = "Vendor";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_SYSSERVICES_KEY = "SysServices";

        /// <summary>
        /// const key for device attribute. 
        /// It should not be a property, because it is critical to keep this key
        /// as is, for backwards compatability
        /// </summary>
        public const string DEVICE_ATTRIBUTE_MAC_ADDRESS = "MACAddress";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_PHONE_ON = "PhoneDn";

        /// <summary>
        /// const key for device attribute. 
        /// It should not be a property, because it is critical to keep this key
        /// as is, for backwards compatability
        /// </summary>
        public const string DEVICE_ATTRIBUTE_SOFTWARE_VERSION = "SoftwareVersion";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_IOS_VERSION = "IOSVersion";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_MEMORY_SIZE = "MemorySize";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_MEMORY_USED = "MemoryUsed";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_FLASH_MEMORY_SIZE = "FlashMemorySize";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_FLASH_MEMORY_FREE = "FlashMemoryFree";

        /// <summary>
        /// const key for device attribute. 
        /// It should not be a property, because it is critical to keep this key
        /// as is, for backwards compatability
        /// </summary>
        public const string DEVICE_ATTRIBUTE_CDP_DEVICE_ID = "CDPDeviceId";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_CDP_PLATFORM_ID = "CDPPlatform";

        /// <summary>
        /// const key for device attribute
        /// </summary>
        public const string DEVICE_ATTRIBUTE_CDP_VERSION = "CDVERSION";

        /// <summary>
        /// const key for device attribute. 
        /// It should not be a property, because it is critical to keep this key
        /// as is, for backwards compatability
        /// </summary>
        public const string DEVICE_ATTRIBUTE_MATCH_MAC = "MatchMAC";

        /// <summary>
        /// Comma delimited list of group of CLIs that succeeded on the device
        /// </summary>
        public const string DEVICE_ATTRIBUTE_CLI_VERSIONS = "CLIVersions";

        /// <summary>
        /// const attribute name
        /// </summary>                    
        public const string DEVICE_ATTRIBUTE_ALTERNATIVE_SKU_INFO = "AlternativeSKUInfo";

        /// <summary>
        /// const attribute name, set be the private mib handler to the enterprise root to use for node instances.
        /// Usually the root is the last oid in the sysOID
        /// </summary>                    
        public const string DEVICE_ATTRIBUTE_PRIVATE_MIB_ROOT_PARAMS = "PrivateMibRootParams";

        /// <summary>
        /// const attribute name, set be the private mib handler with the response from the walk of the cards
        /// </summary>                    
        public const string DEVICE_ATTRIBUTE_PRIVATE_MIB_CARDS_RESPONSE = "PrivateMibCardsResponse";

        /// <summary>
        /// const attribute name, set be the CSA processing in order to support any CSA attribute generically through a dynamic attribute name
        /// </summary>                    
        public const string DEVICE_ATTRIBUTE_CSA_KEYPREFIX = "CsaSnmpData_OID_";

        /// <summary>
        /// table constant on ipaddresstable
        /// </summary>
        public const string IP_ADDRESS_TABLE_IP_COL = "1";
        /// <summary>
        /// table constant on ipaddresstable
        /// </summary>
        public const string IP_ADDRESS_TABLE_MASK_COL = "3";
        /// <summary>
        /// table constant on arp table
        /// </summary>
        public const string ARP_TABLE_PHYS_ADDRESS_COL = "2";
        /// <summary>
        /// table constant on arp table
        /// </summary>
        public const string ARP_TABLE_IP_COL = "3";
        /// <summary>
        /// table constant on arp table
        /// </summary>
        public const string ARP_TABLE_ADDRESS_TYPE_COL = "4";

        /// <summary>
        /// These are the default ping settings. AddPing takes its timeout in milliseconds, so
        /// passing 5000 there means 5 seconds per attempt.
        /// </summary>
        public const Int32 DEFAULT_PING_RETRIES = 2;
        public const Int32 DEFAULT_PING_TIMEOUT = 5000;
        /// <summary>
        /// This has the same value as INVALID_NODE_ID, so a test for -1 matches both, and the two
        /// cannot be told apart by value alone.
        /// </summary>
        public const Int32 GLOBAL_NODE_ID = -1;

        public const string RUN_STATUS = "RunStatus";
        public const string RUN_STARTED = "Started";
        /// <summary>
        /// RUN_COMPLETED and COMPLETED_STATUS hold the same text, "Completed", so one stored value
        /// matches either constant.
        /// </summary>
        public const string RUN_COMPLETED = "Completed";
        public const string CURRENT_SEED = "CurrentSeed";
        public const string COMPLETED_DEVICE = "CompletedDevice";
        public const string COMPLETED_STATUS = "Completed";

        /// <summary>
        /// INVALID_CREDENTIAL_ID and UNINITIALIZED_CREDENTIALS_POS are both -1. One marks an id and
        /// the other a position, so keep the two uses apart by name.
        /// </summary>
        public const int INVALID_CREDENTIAL_ID = -1;
        /// <summary>
        /// These keys differ only in their protocol suffix, so SNMP and CLI responders stay under
        /// separate names.
        /// </summary>
        public const string RESPONDING_CREDENTIALS_SNMP = "RespondingCredentials_SNMP";
        public const string RESPONDING_CREDENTIALS_CLI = "RespondingCredentials_CLI";

        /// <summary>
        /// config table constants
        /// </summary>
        public const string CONFIG_TABLE_NAME_COL = "Name";
        /// <summary>
        /// Config rows are name/value pairs. Every *_PARAM_NAME constant below is a value written
        /// into the Name column, not a column of its own.
        /// </summary>
        public const string CONFIG_TABLE_VALUE_COL = "Value";
        public const string CONFIG_TABLE_SCHEMA_COL = "SchemaVersion";

        /// <summary>
        /// Each credentials record carries its own SchemaVersion next to Data and Type, so records
        /// can be read by the version they were written with.
        /// </summary>
        public const string CREDENTIALS_TABLE_ID_COLUMN = "RecordId";
        public const string CREDENTIALS_TABLE_DATA_COLUMN = "Data";
        public const string CREDENTIALS_TABLE_TYPE_COLUMN = "Type";
        public const string CREDENTIALS_TABLE_SCHEMA_VER_COLUMN = "SchemaVersion";
        public const int UNINITIALIZED_CREDENTIALS_POS = -1;

        /// <summary>
        /// name of the parameter as stored in the config table
        /// </summary>
        public const string PING_RETRIES_PARAM_NAME = "PingRetries";
        /// <summary>
        /// name of the parameter as stored in the config table
        /// </summary>
        public const string PING_TIMEOUT_PARAM_NAME = "PingTimeout";
        /// <summary>
        /// name of the parameter as stored in the config table
        /// </summary>
        public const string CLI_CONCURRENT_PARAM_NAME = "CliConcurrent";

        /// <summary>
        /// name of the parameter as stored in the config table
        /// </summary>
        public const string SEEDS_LIST_PARAM_NAME = "SeedsList";
        /// <summary>
        /// name of the parameter as stored in the config table
        /// </summary>
        public const string RANGES_LIST_PARAM_NAME = "RangesList";
        /// <summary>
        /// name of the parameter as stored in the config table
        /// </summary>
        public const string EXCLUDED_RANGES_LIST_PARAM_NAME = "ExcludedRangesList";

        public const string SNMP_CONTROLLER_MERAKI_PARAM_NAME = "SnmpMerakiControllerList";

        public const string REST_API_KEY_MERAKI_PARAM_NAME = "MerakiRestAPIKeyList";
        public const string PROFILE_PARAM_NAME = "Profile";
        public const string COLLECT_CONFIGURATION_PARAM_NAME = "CollectConfiguration";
        public const string COLLECT_CSA_PARAM_NAME = "CollectCsa";
        public const string COLLECT_HTTP_PARAM_NAME = "CollectHttp";
        public const string COLLECT_WIFI_INFO_PARAM_NAME = "CollectWiFiInfo";

        public const string DISABLE_PING_PARAM_NAME = "DisablePing";

        /// <summary>
        /// name of the parameter as stored in the config table
        /// </summary>
        public const string PING_FAIL_CONTINUE_PARAM_NAME = "PingFailContinue";
        /// <summary>
        /// name of the parameter as stored in the config table
        /// </summary>
        public const string FORCE_CLI_PARAM_NAME = "ForceCLI";

        public const string DOWNLOAD_CONFIG_FILES_PARAM_NAME = "DownloadConfigFiles";

        /// <summary>
        /// Comma delimited list of custom CLI commands to be passed onto CSA for download during discovery
        /// </summary>
        public const string CUSTOM_CLI_COMMANDS_PARAM_NAME = "CustomCLICommand";

        /// <summary>
        /// Comma delimited list of custom SNMP OIDs to be passed onto CSA for fetching during discovery
        /// </summary>
        public const string CUSTOM_SNMP_COMMANDS_PARAM_NAME = "CustomSNMPCommand";

        ///// <summary>
        ///// Name of the configuration parameter for the path that downloaded CLI outputs should be stored
        ///// </summary>
        public const string CLI_OUTPUT_FOLDER_PATH_PARAM_NAME = "CLIOutputFolderPath";

        ///// <summary>
        ///// Name of the configuration parameter for a prefix to be added onto .out file names so they can easily be identified by end users
        ///// </summary>
        public const string CLI_OUTPUT_PREFIX_PARAM_NAME = "CLICommandOutputFilePrefix";

        ///// <summary>
        ///// Name of the configuration parameter for the list of system generated CLI commands that should have their results stored.
        ///// </summary>
        public const string CLI_SYSTEMCOMMAND_TO_STORE_PARAM_NAME = "CLISystemCommandsToStore";

        /// <summary>
        /// This is an attribute key, not a config parameter name, even though it sits among them.
        /// </summary>
        public const string JUNIPER_CONFIG_CLI_ATTR = "JuniperConfigCliRes";

        /// <summary>
        /// The extended form is the same command with ip, ssid, username and devicetype appended.
        /// </summary>
        public const string SHOW_CLIENT_SUMMARY_CLI_COMMAND = "show client summary";
        public const string SHOW_CLIENT_SUMMARY_EXTENDED_CLI_COMMAND = "show client summary ip ssid username devicetype";
        /// <summary>
        /// The trailing space is part of the prefix. Appending a client id x gives "show client
        /// detail x"; without the space the two words would run together.
        /// </summary>
        public const string SHOW_CLIENT_DETAIL_PREFIX_CLI_COMMAND = "show client detail ";
        public const string GET_HARDWARE_NIC_CLI_COMMAND = "get hardware nic";
        public const string GET_SYSTEM_INTERFACE_CLI_COMMAND = "get system interface";

    }

    /// <summary>
    /// These members mirror the ENTITY-MIB PhysicalClass values 1 to 12, so a raw entPhysicalClass
    /// integer casts straight to a member. The explicit numbers must stay. There is no 0 member, so
    /// default(EntityPhysicalClass) is not a named value.
    /// </summary>
    public enum EntityPhysicalClass
    {
        Other = 1,
        Unknown = 2,
        Chassis = 3,
        Backplane = 4,
        Container = 5,
        PowerSupply = 6,
        Fan = 7,
        Sensor = 8,
        Module = 9,
        Port = 10,
        Stack = 11,
        Cpu = 12
    }
}
