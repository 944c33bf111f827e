// Stands in for the discovery of the host's native auto-discovery engine (112): the run configuration EADGUI
// hands over (its NDConfiguration: seeds and hops, include subnets, device ranges and advanced ranges, excluded
// subnets and devices, SNMP communities and v3 users, Telnet/SSH logins and protocol order, ping settings) is
// turned into a configuration of the suite's managed discovery engine (NDEngine, 151), which discovers into
// <discovery file>.sqlite; each device found goes to the run log, the counts to the file's statistics, and the
// run ends through the quit event.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using NDEngine;
using NDEngine.General;
using NDEngine.General.Managers;
using NDEngine.Models;
using NDEngine.Utils;

internal partial class ADEngine
{
    internal const string NothingToDiscoverMessage = "Nothing to discover: no seed, subnet or device range is set.";

    /// <summary>The run configuration EADGUI sent with the run (see SetRuntimeConfig), kept for the run.</summary>
    private string RuntimeConfig
    {
        get { return store.Root.Element("RuntimeConfig").Value; }
    }

    /// <summary>The settings of a run configuration (NDConfiguration.LocalParameters), by name.</summary>
    internal static Dictionary<string, string> ReadParameters(string config)
    {
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        XDocument doc = XDocument.Parse(config);
        foreach (XElement item in doc.Descendants("LocalParameters").Elements("item"))
        {
            string key = (string)item.Element("key");
            if (key != null) parameters[key.Trim()] = ((string)item.Element("value") ?? "").Trim();
        }
        return parameters;
    }

    private static string Param(Dictionary<string, string> p, string name, string defaultValue = "")
    {
        string value;
        return p.TryGetValue(name, out value) && value.Length > 0 ? value : defaultValue;
    }

    private static int IntParam(Dictionary<string, string> p, string name, int defaultValue)
    {
        int value;
        return int.TryParse(Param(p, name), out value) ? value : defaultValue;
    }

    private static string[] Items(string list)
    {
        return list.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(i => i.Trim()).Where(i => i.Length > 0).ToArray();
    }

    /// <summary>The Telnet/SSH page's login fields: split on the commas that no "\" escapes, each field unescaped.</summary>
    private static string[] Fields(string list)
    {
        return Regex.Split(list, @"(?<=(?<!\\)(?:\\\\)*),").Select(f => Regex.Replace(f, @"\\([\\,])", "$1")).ToArray();
    }

    /// <summary>"address/mask" or "from-to" or one address, as the network tab writes them.</summary>
    private static ScopeRangeModel Range(string item)
    {
        if (item.Contains("/"))
        {
            string[] parts = item.Split('/');
            return new ScopeRangeModel(ScopeRangeType.IPToSubnetMask) { RangeStartSerialize = parts[0], RangeSubnetMaskSerialize = parts[1] };
        }
        string[] ends = item.Split('-');
        return new ScopeRangeModel(ScopeRangeType.IPToIP) { RangeStartSerialize = ends[0], RangeEndSerialize = ends.Length > 1 ? ends[1] : ends[0] };
    }

    /// <summary>The discovery engine's configuration for the settings; null when they name nothing to discover.</summary>
    internal static DiscoveryConfiguration ToDiscoveryConfiguration(Dictionary<string, string> p)
    {
        DiscoveryConfiguration c = new DiscoveryConfiguration { Profile = Profiles.Custom, ForceCLI = true };
        c.PingRetries = IntParam(p, "PingRetry", c.PingRetries);
        c.PingTimeout = IntParam(p, "PingTimeout", c.PingTimeout);

        string[] seeds = Items(Param(p, "SeedRouter")), hops = Items(Param(p, "nHops"));
        for (int i = 0; i < seeds.Length; i++)
        {
            int hop;
            c.SeedInfos.Add(new ScopeSeedModel(seeds[i], i < hops.Length && int.TryParse(hops[i], out hop) ? hop : -1));
        }
        foreach (string subnet in Items(Param(p, "SubnetsList"))) c.RangeIps.Add(Range(subnet));
        foreach (string range in Items(Param(p, "AdvancedRangeList")))
            c.RangeIps.Add(new ScopeRangeModel(ScopeRangeType.IPAdvanced) { AdvancedRange = range });
        string devices = Param(p, "ImportedDeviceList");
        if (devices.Length > 0)
        {
            foreach (XElement device in XDocument.Parse(devices).Descendants().Where(d => d.Attribute("IPAddress") != null))
            {
                string from = (string)device.Attribute("IPAddress"), to = (string)device.Attribute("ToIPAddress");
                c.RangeIps.Add(Range(string.IsNullOrEmpty(to) ? from : from + "-" + to));
            }
        }
        foreach (string excluded in Items(Param(p, "ExcludeSubnets")).Concat(Items(Param(p, "ExcludeDevices"))))
            c.ExcludedRangeIps.Add(Range(excluded));
        if (!c.HasScopeParams()) return null;

        int retries = IntParam(p, "SNMPRetry", 2), timeout = IntParam(p, "SNMPTimeout", 5000);
        foreach (string entry in Param(p, "SNMPCommunity").Split(new[] { " ," }, StringSplitOptions.RemoveEmptyEntries))
        {
            Dictionary<string, string> f = entry.Split(new[] { " ;" }, StringSplitOptions.None)
                .Where(kv => kv.Contains("=")).Select(kv => kv.Replace("\\,", ",").Replace("\\;", ";"))
                .ToDictionary(kv => kv.Substring(0, kv.IndexOf('=')).Trim(), kv => kv.Substring(kv.IndexOf('=') + 1));
            string version;
            if (!f.TryGetValue("snmpVer", out version)) continue;
            SnmpCredentialModel snmp = new SnmpCredentialModel { Retries = retries, Timeout = timeout, Version = version == "v1" ? 1 : version == "v3" ? 3 : 2 };
            if (snmp.Version == 3)
            {
                snmp.Username = f.ContainsKey("user") ? f["user"] : "";
                snmp.SnmpV3AuthType = ParseEnum(f, "authProtocol", SnmpV3AuthType.None);
                snmp.SnmpV3EncType = ParseEnum(f, "privProtocol", SnmpV3EncType.None);
                snmp.AuthenticationPassword = f.ContainsKey("authPassword") ? f["authPassword"] : "";
                snmp.PrivacyPassword = f.ContainsKey("privPassword") ? f["privPassword"] : "";
            }
            else
                snmp.CommunityRead = f.ContainsKey("community") ? f["community"] : "";
            c.SnmpCredentials.Add(snmp);
        }

        string order = Param(p, "ProtocolOrder");
        List<CliConnectionTypeEnum> protocols = new List<CliConnectionTypeEnum>();
        if (order == "Telnet Only" || order == "Telnet First") protocols.Add(CliConnectionTypeEnum.Telnet);
        if (order.StartsWith("SSH") || order == "Telnet First") protocols.Add(CliConnectionTypeEnum.SSH);
        if (order == "SSH First") protocols.Add(CliConnectionTypeEnum.Telnet);
        string[] users = Fields(Param(p, "TelnetUsername")), passwords = Fields(Param(p, "TelnetPassword")), enables = Fields(Param(p, "TelnetEnablePassword"));
        int cliTimeout = IntParam(p, "TelnetTimeout", 5000), cliRetries = IntParam(p, "TelnetRetry", 2);
        foreach (CliConnectionTypeEnum protocol in protocols)
        {
            for (int i = 0; i < users.Length && i < passwords.Length; i++)
            {
                if (passwords[i].Length == 0) continue;
                c.CliCredentials.Add(new CliCredentialModel(users[i] == "NoUser" ? "" : users[i], passwords[i], i < enables.Length ? enables[i] : "")
                { CliConnectionType = protocol, Timeout = cliTimeout, Retries = cliRetries });
            }
        }
        return c;
    }

    private static T ParseEnum<T>(Dictionary<string, string> f, string key, T defaultValue) where T : struct
    {
        T value;
        return f.ContainsKey(key) && Enum.TryParse(f[key].Replace("-", ""), true, out value) ? value : defaultValue;
    }

    /// <summary>
    /// Runs the discovery of the run configuration on a worker thread; false when the run was given none
    /// (then the native engine, not part of this build, would have been needed).
    /// </summary>
    private bool Discover(SynchronizationContext context, Action<string, string, bool, bool> quit)
    {
        string config = RuntimeConfig;
        if (string.IsNullOrEmpty(config)) return false;
        Action<string, string, bool, Action> end = (message, logMessage, abort, record) =>
        {
            SendOrPostCallback raise = s =>
            {
                if (!Running) return;
                Running = false;
                if (record != null) record();
                Log(logMessage, abort);
                quit(message, logMessage, abort, false);
            };
            if (context != null) context.Post(raise, null);
            else raise(null);
        };
        DiscoveryConfiguration discovery;
        try
        {
            discovery = ToDiscoveryConfiguration(ReadParameters(config));
        }
        catch (Exception e)
        {
            end("The discovery settings cannot be read: " + e.Message, "The discovery settings cannot be read: " + e.Message, true, null);
            return true;
        }
        if (discovery == null)
        {
            end(NothingToDiscoverMessage, NothingToDiscoverMessage, true, () => Set("Attributes", "Statistics", NothingToDiscoverMessage));
            return true;
        }
        string db = FilePath + ".sqlite", settings = FilePath + ".discovery.json";
        File.WriteAllText(settings, discovery.ToJsonString());
        Thread worker = new Thread(() =>
        {
            try
            {
                if (File.Exists(db)) File.Delete(db);
                Discovery.ClearDeviceLists();
                BatchRunner.RunDiscoveryLogic(db, true, settings, DiscoveryManager.DiscoveryMode.IP);
                DataTable nodes = Discovery.DbDal == null ? null : Discovery.DbDal.GetAllDevicesNodes();
                Discovery.CloseDBNoSave();
                if (nodes == null)
                {
                    end("The discovery database " + db + " could not be made.", "The discovery database could not be made.", true, null);
                    return;
                }
                foreach (DataRow node in nodes.Rows)
                {
                    string errors = node["ErrosWarnings"] as string;
                    Log("Discovered " + node["IpAddress"] + " " + node["Name"] + " " + node["Vendor"] +
                        (string.IsNullOrEmpty(errors) ? "" : " (" + errors.Trim() + ")"), false);
                }
                int answered = nodes.Rows.Cast<DataRow>().Count(n => !string.IsNullOrEmpty(n["SysOID"] as string));
                string statistics = nodes.Rows.Count + " device(s) discovered, " + answered + " answered SNMP; results in " + db;
                int count = nodes.Rows.Count;
                end("Discovery completed: " + statistics, "Discovery completed: " + statistics, false, () =>
                {
                    Set("Attributes", "UpdatedNodes", count.ToString());
                    Set("Attributes", "Statistics", statistics);
                });
            }
            catch (Exception e)
            {
                Discovery.CloseDBNoSave();
                end("The discovery failed: " + e.Message, "The discovery failed: " + e.Message, true, null);
            }
        }) { IsBackground = true, Name = "EAD discovery" };
        worker.Start();
        return true;
    }
}
