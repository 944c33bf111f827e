/*
 * Declares the parser contracts for CLI command output, all built on ICLIPasrser. Parsers that
 * take a string[] read results by position. Parsers that take a Dictionary read results keyed by
 * command text, and those also inherit ICLIInheritedMethodNodeGetter to describe the commands they
 * need. The brute-force matching contracts decide whether a device should be probed over CLI and
 * check collected output against match criteria. ShowGetRule implements most of these contracts in
 * one class.
 */
using System;
using System.Collections.Generic;
using CSAWrapper.Cli;
using NDEngine.General;
using NDEngine.Output;
using Device = NDEngine.General.Device;
using NDEngine.CLI.ParsingRules;

namespace NDEngine.CLI
{
    /// <summary>
    /// Signature for an asynchronous CLI reply: the result status, the multi-command data and the
    /// request that issued the commands.
    /// </summary>
    public delegate void CliAsyncResponseCallback(AsyncResult asyncResult, NDClientWrapper.MultiCommandCallbackData result, BaseRequest request);

    public interface ICLISysNameParser : ICLIPasrser
    {
        string ParseSysName(string[] results);
    }

    public interface ICLIInvetoryParser : ICLIPasrser
    {
        INode ParseInventory(string[] results);
    }

    public interface ICLIAddressesParser : ICLIPasrser
    {
        IEnumerable<Tuple<string, string>> ParseAddresses(string[] results);
    }

    public interface ICLIInheritedMethodNodeGetter : ICLIPasrser
    {
        /// <summary>
        /// Returns the command plans that must run before the named parse method. ShowGetRule
        /// answers for "ParseBatfishFile" and "ParseIntefaces" and returns null for any other name.
        /// </summary>
        InheritedMethodNode[] GetInheritedMethodNode(string methodName);
    }

    public interface ICLIBatfishFileEx : ICLIInheritedMethodNodeGetter, ICLIPasrser
    {
        string ParseBatfishFile(Dictionary<string, string> results);
    }

    public interface ICLIIntefacesParser : ICLIPasrser
    {
        IEnumerable<InterfaceInfo> ParseIntefaces(string[] results);
    }

    public interface ICLIIntefacesParserEx : ICLIInheritedMethodNodeGetter, ICLIPasrser
    {
        IEnumerable<InterfaceInfo> ParseIntefaces(Dictionary<string, string> results);
    }

    public interface ICLISWInfoParser : ICLIPasrser
    {
        SWInfo ParseSWInfo(string[] results);
    }

    public interface ICLIAPNeighboursParser : ICLIPasrser
    {
        IEnumerable<HierachicalInfo.InventoryInfoEx> ParseAPNeighbours(string[] results);
    }

    public interface ICLIConnectivityNodesParser : ICLIPasrser
    {
        IEnumerable<ConnetivitySearchNode> ParseConnectivityNodes(string[] results);
    }

    public interface ICLIBruteForceMatching : ICLIPasrser
    {
        /// <summary>
        /// Decides whether brute-force CLI matching should be tried for the device. The flag is
        /// passed by ref so an implementation can write it back; the base implementation leaves it
        /// untouched.
        /// </summary>
        bool IsInvokeBruteForce(Device device, NDClientWrapper.CLIServerVersionInfo cLIServerVersionInfo, ref bool IsMatchdeBySNMP);
        bool IsMatchedBySNMP(Device device);

        bool CanBeUsedForSmartLogic { get; }
        bool EnforceEnable { get; }
        CLISmartMatchCriteria MatchFeatureCriteria { get; }

        /// <summary>
        /// Checks collected outputs, keyed by command text, against the configured command
        /// criteria.
        /// </summary>
        bool IsMatchCommands(Dictionary<string, string> results);
    }

    public interface ICLIBruteForceMatchingDelayed : ICLIBruteForceMatching, ICLIPasrser
    {
        /// <summary>
        /// Supplies delegates that pick commands by prefix and derive further commands from earlier
        /// results.
        /// </summary>
        DelayedMatchingCommandInfo DelayedMatchingInfo { get; }
    }

    public interface ICLIConfigFileParser : ICLIPasrser
    {
        string ParseConfigFile(string[] results);
    }

    public interface ICLIConfigFileParserEx : ICLIInheritedMethodNodeGetter, ICLIPasrser
    {
        string ParseConfigFile(Dictionary<string, string> results);
    }

    public interface ICLIArpDistributionParser : ICLIPasrser
    {
        ArpDistributionData ParseDistributionData(string[] results);
    }

    public interface ICLIWifiClientParser : ICLIInheritedMethodNodeGetter, ICLIPasrser
    {
        IEnumerable<string> ParseWiFiClients(Dictionary<string, string> resultsMap);
    }
}
