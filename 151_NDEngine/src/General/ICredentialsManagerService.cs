/*
 * Defines the option sets used to set up discovery: the device profile kind, the ways a scan range
 * can be written, and the SNMP v3 authentication and privacy types. It also declares the interface
 * through which ping, SNMP v1, v2 and v3, and CLI credentials are registered. Each enum member
 * carries a System.ComponentModel description label, and the v3 credential method takes the two
 * SNMP v3 enums as its options.
 */
using System;

namespace NDEngine.General
{
    /// <summary>
    /// devices profile types (none/shallow/css/custom).
    /// </summary>
    public enum Profiles
    {
        /// <summary>
        /// empty profile
        /// </summary>
        [System.ComponentModel.Description("No Profiles Selected")]
        None,
        
        /// <summary>
        /// shallow profile
        /// </summary>
        [System.ComponentModel.Description("Shallow Profile")]
        Shallow,
        /// <summary>
        /// css profile
        /// </summary>
        [System.ComponentModel.Description("CSA Profile")]
        Csa,
        /// <summary>
        /// custom profile
        /// </summary>
        [System.ComponentModel.Description("Custom Profile")]
        Custom
    };

    /// <summary>
    /// ways of describing a scope range
    /// </summary>
    public enum ScopeRangeType
    {
        [System.ComponentModel.Description("IP To IP")]
        IPToIP,
        /// <summary>
        /// The label and the member name differ here: IPToCIDR is labeled IP/CIDR.
        /// </summary>
        [System.ComponentModel.Description("IP/CIDR")]
        IPToCIDR,
        [System.ComponentModel.Description("IP/SubnetMask")]
        IPToSubnetMask,
        [System.ComponentModel.Description("IP Advanced")]
        IPAdvanced
    };

    /// <summary>
    /// snmp v3 authentication types
    /// </summary>
    public enum SnmpV3AuthType
    {
        [System.ComponentModel.Description("None")]
        None,
        [System.ComponentModel.Description("SHA")]
        SHA,
        [System.ComponentModel.Description("MD5")]
        MD5
    };

    /// <summary>
    /// snmp v3 privacy types
    /// </summary>
    public enum SnmpV3EncType
    {
        [System.ComponentModel.Description("None")]
        None,
        [System.ComponentModel.Description("DES")]
        DES,
        [System.ComponentModel.Description("AES128")]
        AES128,
        [System.ComponentModel.Description("AES192")]
        AES192,
        [System.ComponentModel.Description("AES256")]
        AES256,
        /// <summary>
        /// The member is named TripleDES for the label 3DES, because a C# identifier cannot start
        /// with a digit.
        /// </summary>
        [System.ComponentModel.Description("3DES")]
        TripleDES
    };

    /// <summary>
    /// generic credentials service interface.
    /// </summary>
    public interface ICredentialsManagerService
    {        
        void AddPing(Int32 intRetries, Int32 intTimeoutMilliseconds);
        /// <summary>
        /// Default values on an interface method are bound from the static type of the call, so
        /// calls made through this interface get these values: SNMP v1 gets 4 retries and 1000 ms,
        /// while v2 and v3 get 1 retry and 2000 ms.
        /// </summary>
        void AddSnmpV1Cred(String strCommunity, Int32 intRetries = 4, Int32 intTimeoutMilliseconds = 1000);
        void AddSnmpV2Cred(String strCommunityRead, String strCommunityWrite, Boolean useGetBulk, Int32 bulkSize, Int32 intRetries = 1, Int32 intTimeoutMilliseconds = 2000);
        /// <summary>
        /// Authentication and privacy are chosen independently, each with its own password, and
        /// both enums have a None member.
        /// </summary>
        void AddSnmpV3Cred(String username, SnmpV3AuthType authenticationType, String authenticationPassword, SnmpV3EncType privacyType, String privacyPassword, Boolean useGetBulk, Int32 bulkSize, Int32 intRetries = 1, Int32 intTimeoutMilliseconds = 2000);        
        void AddCliCred(String userName, String password, String enablePassword, CliConnectionTypeEnum cliConnectionType, Int32 retries, Int32 timeoutMilliseconds);

    }
}
