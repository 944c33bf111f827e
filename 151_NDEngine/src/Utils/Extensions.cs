using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using NDEngine.Output;

namespace NDEngine.Utils
{
    /// <summary>
    /// String, MAC address, CLI text and enum helpers the parsers and the export call as extensions (or as
    /// Extensions.X(...)).
    /// </summary>
    public static class Extensions
    {
        #region MAC addresses

        private static readonly Regex MacGroupsRegex = new Regex(@"^[0-9A-Fa-f]{1,12}([:\-. ][0-9A-Fa-f]{1,12})*$", RegexOptions.Compiled);

        /// <summary>
        /// The one form MACs are compared and indexed in: hex digits only, lower case. "00:1A:2B:3C:4D:5E",
        /// "001a.2b3c.4d5e", "00-1a-2b-3c-4d-5e" and the SNMP hex "00 1a 2b 3c 4d 5e" all give "001a2b3c4d5e";
        /// six single-digit groups ("0:1a:2b:3:4d:5e") are padded first.
        /// </summary>
        public static string ToSyncMACAddress(this string mac)
        {
            if (mac == null)
                return null;
            var trimmed = mac.Trim();
            var groups = trimmed.Split(new[] { ':', '-', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (groups.Length == 6 && groups.All(g => g.Length <= 2))
            {
                trimmed = string.Concat(groups.Select(g => g.PadLeft(2, '0')));
            }
            return trimmed.Replace(":", "").Replace("-", "").Replace(".", "").Replace(" ", "").Replace("\t", "").ToLowerInvariant();
        }

        /// <summary>
        /// True for text written as a MAC address in any of the usual notations (twelve hex digits once the
        /// separators are taken out); a host name or an interface name is not.
        /// </summary>
        public static bool IsValidMAC(this string mac)
        {
            if (string.IsNullOrWhiteSpace(mac) || !MacGroupsRegex.IsMatch(mac.Trim()))
                return false;
            var sync = mac.ToSyncMACAddress();
            return sync.Length == 12 && sync.All(Uri.IsHexDigit);
        }

        /// <summary>
        /// "001a2b3c4d5e" (any notation) shown as "00:1A:2B:3C:4D:5E"; text that is no MAC is returned as given.
        /// </summary>
        public static string ToDisplayMACAddress(this string mac)
        {
            if (!mac.IsValidMAC())
                return mac;
            var sync = mac.ToSyncMACAddress().ToUpperInvariant();
            return string.Join(":", Enumerable.Range(0, 6).Select(i => sync.Substring(i * 2, 2)));
        }

        /// <summary>
        /// MACs that name no interface: empty, all zeros or broadcast.
        /// </summary>
        public static bool IgnoreMACAddress(this string mac)
        {
            var sync = mac.ToSyncMACAddress();
            return string.IsNullOrEmpty(sync) || sync.All(c => c == '0') || sync.All(c => c == 'f');
        }

        public static string FixMacAddress(this string mac)
        {
            return GeneralUtils.FixMacAddress(mac);
        }

        #endregion

        #region CLI text

        private static readonly Regex AnsiEscapeRegex = new Regex(@"\x1B\[[0-9;?]*[A-Za-z]|\x1B[()][A-Za-z0-9]|\x1B[=>]", RegexOptions.Compiled);
        private static readonly Regex PagerRegex = new Regex(@"-{2,}\s*\(?[Mm]ore[^\r\n-]*\)?\s*-{2,}>?|More or \(q\)uit current module or <ctrl-z> to abort|<--- More --->", RegexOptions.Compiled);

        /// <summary>
        /// Takes out what the terminal session put into a command's output besides the output: escape
        /// sequences, pager prompts ("--More--" and the like), characters erased by backspaces, NULs and bells.
        /// </summary>
        public static string RemoveUnexpectedCLI(this string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            var withoutEscapes = PagerRegex.Replace(AnsiEscapeRegex.Replace(text, ""), "");
            var sb = new StringBuilder(withoutEscapes.Length);
            foreach (var c in withoutEscapes)
            {
                if (c == '\b')
                {
                    if (sb.Length > 0 && sb[sb.Length - 1] != '\n' && sb[sb.Length - 1] != '\r')
                        sb.Length--;
                }
                else if (c >= ' ' || c == '\r' || c == '\n' || c == '\t')
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The value of "key" in one line of "key : value", "key ..... value" or "key value" form: the line,
        /// trimmed, must begin with the key (case ignored) followed by a separator. When the line is in
        /// "label : value" form the key must be the whole label ("Port ID" gives nothing for
        /// "Port ID type : Interface name"); a header ending in ':' gives the text before that colon. Null when
        /// the line does not hold the key or the value is empty.
        /// </summary>
        public static string ExtractFromLine(this string line, string key)
        {
            if (string.IsNullOrEmpty(line) || string.IsNullOrEmpty(key))
                return null;
            var trimmed = line.Trim();
            if (!trimmed.StartsWith(key, StringComparison.InvariantCultureIgnoreCase))
                return null;

            var rest = trimmed.Substring(key.Length);
            string value;
            if (rest.StartsWith("."))
            {
                value = rest.TrimStart('.', ' ', '\t', ':');
            }
            else
            {
                if (rest.Length > 0 && !char.IsWhiteSpace(rest[0]) && rest[0] != ':' && rest[0] != '=')
                    return null;
                var r = rest.TrimStart();
                if (r.StartsWith(":") || r.StartsWith("="))
                {
                    value = r.Substring(1);
                }
                else if (r.IndexOf(':') >= 0 && r.IndexOf(':') != r.Length - 1)
                {
                    return null;
                }
                else
                {
                    value = r.TrimEnd(':');
                }
            }
            value = value.Trim();
            return value.Length == 0 ? null : value;
        }

        /// <summary>
        /// The first non-empty value of "keyWord" in a command's output, each line read as ExtractFromLine
        /// reads it ("hostname lab-sw1", "Serial Number : X", "sw-version: 9.1.0").
        /// </summary>
        public static string ExtractByKeyWordFromText(this string text, string keyWord)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            foreach (var line in text.RemoveUnexpectedCLI().Split('\r', '\n'))
            {
                var value = line.ExtractFromLine(keyWord);
                if (!string.IsNullOrEmpty(value))
                    return value;
            }
            return null;
        }

        #endregion

        #region Software versions

        /// <summary>
        /// Splits a Cisco sysDescr ("Cisco IOS Software, C2960 Software (C2960-LANBASEK9-M), Version 12.2(55)SE5,
        /// RELEASE SOFTWARE (fc1)") into the software name ("Cisco IOS Software"), the release text
        /// ("RELEASE SOFTWARE (fc1)"), the version ("12.2(55)SE5") and the image ("C2960-LANBASEK9-M"). Parts not
        /// found are left as given.
        /// </summary>
        public static void ParseSysDesc(string sysDesc, ref string ver, ref string rev, ref string bld, ref string img)
        {
            if (string.IsNullOrEmpty(sysDesc))
                return;
            var firstLine = sysDesc.Split('\r', '\n').FirstOrDefault(c => !string.IsNullOrWhiteSpace(c)) ?? sysDesc;
            var parts = firstLine.Split(',').Select(c => c.Trim()).ToList();
            ver = parts[0];

            var imageMatch = Regex.Match(firstLine, @"\(([A-Za-z0-9_\-\.]+)\)");
            if (imageMatch.Success)
                img = imageMatch.Groups[1].Value;

            var versionIndex = parts.FindIndex(c => c.StartsWith("Version ", StringComparison.InvariantCultureIgnoreCase));
            if (versionIndex >= 0)
            {
                bld = parts[versionIndex].Substring("Version ".Length).Trim().Split(' ')[0];
                if (versionIndex + 1 < parts.Count)
                    rev = parts[versionIndex + 1];
            }
        }

        public static string GetSWVersionForCisco(this string sysDesc)
        {
            string ver = null, rev = null, bld = null, img = null;
            ParseSysDesc(sysDesc, ref ver, ref rev, ref bld, ref img);
            return bld;
        }

        /// <summary>
        /// The JUNOS release in a Juniper sysDescr ("... kernel JUNOS 12.3R6.6, Build date ..." gives "12.3R6.6";
        /// "JUNOS [15.1X49-D70.3]" gives "15.1X49-D70.3").
        /// </summary>
        public static string GetSWVersionForJuniper(this string sysDesc)
        {
            if (string.IsNullOrEmpty(sysDesc))
                return null;
            var m = Regex.Match(sysDesc, @"JUNOS\s*\[?\s*([0-9][^\s,\]]*)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : null;
        }

        #endregion

        #region Interfaces

        /// <summary>
        /// ifOperStatus (RFC 2863) as the CLI parsers write it: 1 "up", 2 "down", ...
        /// </summary>
        public static string FromSnmpIntfStarus(this int status)
        {
            switch (status)
            {
                case 1: return "up";
                case 2: return "down";
                case 3: return "testing";
                case 5: return "dormant";
                case 6: return "notPresent";
                case 7: return "lowerLayerDown";
                default: return "unknown";
            }
        }

        /// <summary>
        /// ifAdminStatus (RFC 2863): 1 "up", 2 "down", 3 "testing".
        /// </summary>
        public static string FromAdminSnmpIntfStatus(this int status)
        {
            switch (status)
            {
                case 1: return "up";
                case 2: return "down";
                case 3: return "testing";
                default: return "unknown";
            }
        }

        /// <summary>
        /// The exported fields of an interface only (what InterfaceInfoBase holds), without its tree links.
        /// </summary>
        public static InterfaceInfoBase ToIntfInfoBase(this InterfaceInfo info)
        {
            if (info == null)
                return null;
            return new InterfaceInfoBase
            {
                macAddress = info.macAddress,
                ipAddresses = info.ipAddresses,
                snmpPortStatus = info.snmpPortStatus,
                portStatus = info.portStatus,
                snmpAdminStatus = info.snmpAdminStatus,
                portAdmintStatus = info.portAdmintStatus,
                speed = info.speed,
                name = info.name
            };
        }

        #endregion

        #region General

        /// <summary>
        /// An enum value for a log line or the UI: its Description attribute, else its name with words split
        /// ("IPArea" gives "IP Area", "MerakiRestAPI" gives "Meraki Rest API").
        /// </summary>
        public static string GetDisplayStr(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name);
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            if (description != null)
                return description.Description;
            return Regex.Replace(name, @"(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
        }

        /// <summary>
        /// An API key as it may appear in a log: its last four characters only.
        /// </summary>
        public static string GetAPIKeyDisplaly(this string apiKey)
        {
            if (string.IsNullOrEmpty(apiKey))
                return apiKey;
            return apiKey.Length <= 4 ? new string('*', apiKey.Length) : new string('*', 8) + apiKey.Substring(apiKey.Length - 4);
        }

        public static int CountChar(this string str, char c)
        {
            return str?.Count(cur => cur == c) ?? 0;
        }

        /// <summary>
        /// One tuple per first item (the first one seen wins), e.g. one mask per address.
        /// </summary>
        public static IEnumerable<Tuple<string, string>> ToDistinctByFirst(this IEnumerable<Tuple<string, string>> source)
        {
            return source?.Where(c => c != null).GroupBy(c => c.Item1).Select(g => g.First());
        }

        /// <summary>
        /// Index of the first item that matches, or -1.
        /// </summary>
        public static int IndexOf<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            int index = 0;
            foreach (var item in source)
            {
                if (predicate(item))
                    return index;
                index++;
            }
            return -1;
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static IEnumerable<IEnumerable<T>> Chunk<T>(this IEnumerable<T> source, int chunksize)
        {
            return GeneralUtils.Chunk(source, chunksize);
        }

        #endregion
    }
}
