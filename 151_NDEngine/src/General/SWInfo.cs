/*
 * Turns device version text into an SWInfo that holds an image name, a version and an OS type
 * label. ParseCLIVersion first labels the text with ExtractOsTypeFromSysDesc and then tries a
 * "Software (image), Version x" pattern. Only when that pattern does not match at all does it try
 * a looser "Version x" or "kernel JUNOS x" pattern. The list overload passes each string through
 * the single-string overload and keeps the first result that is not null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace NDEngine.General
{
    public class SWInfo
    {
        public string Version { get; set; }

        public string ImageName { get; set; }

        public string OsType { get; set; }

        /// <summary>
        /// Select is lazy, so FirstOrDefault stops parsing at the first string that gives a result,
        /// and later strings are never parsed or logged. A null list makes Select throw
        /// ArgumentNullException, while an empty list or one where every string fails returns null.
        /// </summary>
        public static SWInfo ParseCLIVersion(IEnumerable<string> cliversionList, Action<string> logInfo)
        {
            IEnumerable<SWInfo> info = cliversionList.Select(cur => ParseCLIVersion(cur, logInfo));
            return info?.FirstOrDefault(cur => cur != null);
        }

        public static string ExtractOsTypeFromSysDesc(string desc)
        {
            if (string.IsNullOrEmpty(desc))
            {
                return string.Empty;
            }

            const string iosXR = "IOS XR";
            const string ios = "IOS";
            const string WSCatS = @"\s(WS-[^\s]+)";
            const string nxos = "NX-OS";
            const string junos = "JUNOS";

            string osType = string.Empty;
            // Order matters here: text containing "IOS XR" also contains "IOS", so the longer
            // pattern must be tested first. Matching is case-sensitive, and text that matches none
            // of the patterns gives an empty string.
            if (Regex.IsMatch(desc, iosXR))
            {
                osType = "IOX";
            }
            else if (Regex.IsMatch(desc, ios))
            {
                osType = "IOS";
            }
            else if (Regex.IsMatch(desc, WSCatS))
            {
                osType = "CATOS";//e.g WS-C6504-E, WS-C3750X-24 ,  etc..
            }
            else if (Regex.IsMatch(desc, nxos))
            {
                osType = "NXOS";
            }
            else if (Regex.IsMatch(desc, junos))
            {
                osType = "JUNOS";
            }

            return osType;
        }

        public static SWInfo ParseCLIVersion(string cliversion, Action<string> logInfo)
        {
            if (string.IsNullOrEmpty(cliversion))
            {
                return null;
            }

            var osType = ExtractOsTypeFromSysDesc(cliversion);

            try
            {
                // Example: for "X Software (IMG-A), Version 1.2(3)b, RELEASE" the image group is
                // "IMG-A" and the version is "1.2(3)b". The version stops at a comma, space, tab,
                // CR, LF or '^'. Exactly two characters, the first not '(', must come right before
                // "Software".
                const string ovlanRegEx =
                    @"[^\(].Software[ \t]+\((?<imageName>[^\)]+)\)([, \t].)Version[ \t]+(?<version>[^,^\t^\r^\n^ ]+)";
                var matchOVlan = Regex.Match(cliversion, ovlanRegEx);
                if (matchOVlan.Success)
                {
                    string osSoftware = matchOVlan.Groups["imageName"]?.Value?.Trim();
                    string osVersion = matchOVlan.Groups["version"]?.Value?.Trim();
                    // If this pattern matched but either group trims to empty, the method returns
                    // null without trying the second pattern.
                    if (!string.IsNullOrEmpty(osSoftware) && !string.IsNullOrEmpty(osVersion))
                    {
                        return new SWInfo { ImageName = osSoftware, Version = osVersion, OsType = osType };
                    }
                }
                else//try another, hopefully it is junos
                {
                    // The second pattern leaves ImageName empty and keeps only the token after
                    // "Version" or "kernel JUNOS".
                    const string junosRegEx = @"(Version|kernel JUNOS)[ \t]+(?<version>[^,^\t^\r^\n^ ]+)";
                    var matchJunos = Regex.Match(cliversion, junosRegEx);
                    if (matchJunos.Success)
                    {
                        string osVersion = matchJunos.Groups["version"]?.Value?.Trim();
                        if (!string.IsNullOrEmpty(osVersion))
                        {
                            return new SWInfo { ImageName = string.Empty, Version = osVersion, OsType = osType };
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is passed to logInfo when one is given, and the method then
                // returns null.
                logInfo?.Invoke(ex.ToString());
            }

            return null;
        }
    }
}
