/*
 * Loads CLI command definitions from XML files under the application's db\FILES folder into
 * CliCommand lists, and writes edited command lists back out as XML. ReadAllCommands collects
 * every Cli*.xml file, then optionally the CDS collection file, the running-config file and the
 * LinkXpert file. Each generic file goes through ReadCommands, which builds the CliFeature list
 * first and then maps each command element to a CliCommand. The CDS file has its own namespace and
 * a fixed feature, so it has a separate reader. Writing groups the commands' distinct features
 * into CliXmlData, which XmlSerializer writes to a node, a file or a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using EADAPI;
using Infragistics.Win.UltraWinGrid;
using NDDB;
using EADGUI.Helpers;

namespace EADGUI
{
    internal class CliXml
    {
        /// <summary>
        /// These paths begin with a backslash because they are appended directly to the
        /// executable's directory, e.g. C:\App becomes C:\App\db\FILES\MIBSMAP\RunningConfig.xml.
        /// </summary>
        private static readonly string CDS_XML_PATH = @"\db\FILES\MIBSMAP\CDWSCollectionInput-1.1.xml";
        public static readonly string CONFIG_XML_PATH = @"\db\FILES\MIBSMAP\RunningConfig.xml";
        public static readonly string LinkXpertCli_XML_PATH = @"\db\FILES\MIBSMAP\LinkXpertCli.xml";
        private static readonly string DB_FILES_PATH = @"\db\FILES";
        private static readonly string ACTIVE_ATTR = "active";
        private static readonly bool ACTIVE_DEFAULT = true;
        private static readonly string COMMAND_NODE = "command";
        private static readonly string COLLECTION_NODE = "collection";
        private static readonly string DXATTRIBUTE_ATTR = "dxAttribute";
        private static readonly string DXATTRIBUTEPREFIX_ATTR = "dxAttributePrefix";
        private static readonly string FEATURE_NODE = "feature";
        public static readonly string FEATURE_DEFAULT = "Custom";
        private static readonly string FEATURENAME_NODE = "featureName";
        private static readonly string OSTYPE_NODE = "osType";
        private static readonly string PRIVILEGED_ATTR = "privileged";
        private static readonly bool PRIVILEGED_DEFAULT = false;
        private static readonly string READONLY_ATTR = "readOnly";
        private static readonly bool READONLY_DEFAULT = true;
        private static readonly string SYSOBJID_NODE = "sysObjectId";
        private static readonly string SYSOBJIDS_NODE = "sysObjectIds";
        public static readonly string SYSOBJIDS_DEFAULT = "1.3.6.1.4.1.9.*";
        private static readonly string USERDEFINED_ATTR = "userDefined";
        private static readonly bool USERDEFINED_DEFAULT = false;
        private static readonly string VENDOR_NODE = "vendor";
        public static readonly string VENDOR_DEFAULT = "Cisco";
        private static readonly string VERSION_ATTR = "version";
        private static readonly string VERSION_DEFAULT = "1.0";
        private static readonly string CDS_VERSION = "1.1";
        private static readonly string MODE_NODE = "mode";
        private static readonly string CLI_NODE = "CLI";
        private static readonly string CDS_TELNET_ATTRIBUTE_PREFIX = "@CDS_CLI_";
        public static readonly string CDS_FEATURE_NAME = "CDS";
        public static readonly string CONFIG_FEATURE_NAME = "Solbetia Config";
        public static readonly string LinkXpertCli_FEATURE_NAME = "LinkXpert Cli";

        public CliXml()
        {
        }

        /// <summary>
        /// Results are concatenated in a fixed order with no de-duplication: every Cli*.xml file
        /// found recursively under db\FILES, then CDS, then running config, then LinkXpert. A
        /// missing db\FILES folder makes Directory.GetFiles throw here, since that call is outside
        /// any try.
        /// </summary>
        public static List<CliCommand> ReadAllCommands(bool readCds, bool readConfigFile,bool readLinkXpertCli)
        {
            DirectoryInfo info = new DirectoryInfo(Path.GetDirectoryName(Application.ExecutablePath) + DB_FILES_PATH);
            string[] cliXmlPaths = Directory.GetFiles(Path.GetDirectoryName(Application.ExecutablePath) + DB_FILES_PATH, "Cli*.xml", SearchOption.AllDirectories);

            var commands = new List<CliCommand>();
            foreach (var xmlPath in cliXmlPaths)
            {
                commands.AddRange(ReadCommands(xmlPath));
            }
            if (readCds)
                commands.AddRange(ReadCdsCommands());
            if (readConfigFile)
                commands.AddRange(ReadCommands(Path.GetDirectoryName(Application.ExecutablePath) + CONFIG_XML_PATH));
             if (readLinkXpertCli)
                commands.AddRange(ReadCommands(Path.GetDirectoryName(Application.ExecutablePath) + LinkXpertCli_XML_PATH));

            return commands;
        }

        /// <summary>
        /// Any load or parse exception, including one thrown while mapping elements, is reported
        /// through Trace.Assert and turns the whole file into an empty list rather than
        /// propagating.
        /// </summary>
        public static List<CliCommand> ReadCommands(string xmlPath)
        {
            try
            {
                XDocument doc = XDocument.Load(xmlPath);
                XElement root = doc.Root;
                var tempResult = ReadCommands(root);
                int testCount = tempResult.Count;
                return tempResult;
            }
            catch (Exception ex)
            {
                Trace.Assert(false, ex.ToString());
            }
            return new List<CliCommand>();
        }

        /// <summary>
        /// Features are built first, one per feature element. The name comes from the first
        /// featureName descendant. Version defaults to 1.0 and readOnly to true. The dxAttribute
        /// prefix defaults to the name plus an underscore, so a feature "Interfaces" with no prefix
        /// attribute gets "Interfaces_".
        /// </summary>
        public static List<CliCommand> ReadCommands(XElement doc)
        {
            var features =
                doc.Descendants(FEATURE_NODE).Select(f => new CliFeature(f.Descendants(FEATURENAME_NODE).First().Value,
                        GetNullableAttributeText(f.Attribute(VERSION_ATTR), VERSION_DEFAULT),
                        GetNullableAttributeBool(f.Attribute(READONLY_ATTR), READONLY_DEFAULT),
                        GetNullableAttributeText(f.Attribute(DXATTRIBUTEPREFIX_ATTR),
                                                 f.Descendants(FEATURENAME_NODE).First().Value + "_")))
                    .ToList();

            // Without features, no command could be matched by GetFeatureOfCommand, so the file
            // yields nothing even if it has command elements.
            if (features.Count() == 0)
                return new List<CliCommand>();

            // Each command needs both a collection ancestor and a feature ancestor, or First()
            // throws and the caller discards the file. Active defaults to true; privileged and
            // userDefined default to false. Missing osType or vendor become empty strings. The
            // default dxAttribute is the feature prefix plus the command text, e.g.
            // "Interfaces_show ip int".
            return doc.Descendants(COMMAND_NODE).Select(cmd =>
                            new CliCommand(GetNullableAttributeBool(cmd.Attribute(ACTIVE_ATTR), ACTIVE_DEFAULT),
                                           cmd.Value,
                                           GetFeatureOfCommand(features, cmd),
                                           GetCombinedText(cmd.Ancestors(COLLECTION_NODE).First().Descendants(SYSOBJIDS_NODE).FirstOrDefault(),
                                                           SYSOBJID_NODE, ""),
                                           GetNullableElementText(cmd.Ancestors(COLLECTION_NODE).First().Descendants(OSTYPE_NODE).FirstOrDefault(), ""),
                                           GetNullableElementText(cmd.Ancestors(COLLECTION_NODE).First().Descendants(VENDOR_NODE).FirstOrDefault(), ""),
                                           GetNullableAttributeBool(cmd.Attribute(PRIVILEGED_ATTR), PRIVILEGED_DEFAULT),
                                           GetNullableAttributeBool(cmd.Attribute(USERDEFINED_ATTR), USERDEFINED_DEFAULT),
                                           GetNullableAttributeText(cmd.Attribute(DXATTRIBUTE_ATTR), GetFeatureOfCommand(features, cmd).DxAttributePrefix + cmd.Value)
                        )).ToList();
        }

        /// <summary>
        /// CDS commands all share one read-only feature with version 1.1. Every command is active
        /// and not user-defined, and the vendor is always VENDOR_DEFAULT. Failures are handled like
        /// ReadCommands: assert, then return an empty list.
        /// </summary>
        public static List<CliCommand> ReadCdsCommands()
        {
            try
            {
                CliFeature cdsFeature = new CliFeature(CDS_FEATURE_NAME, CDS_VERSION, true, CDS_TELNET_ATTRIBUTE_PREFIX);

                XDocument cdsDoc = XDocument.Load(Path.GetDirectoryName(Application.ExecutablePath) + CDS_XML_PATH);

                // Uses the first namespace declaration attribute found anywhere in the document.
                // When there is none, the empty string converts to XNamespace.None and the element
                // names below stay unqualified.
                XNamespace cdsNamespace = GetNullableAttributeText(cdsDoc.Descendants().Attributes().Where(attr => attr.IsNamespaceDeclaration).FirstOrDefault(), "");

                return cdsDoc.Descendants(cdsNamespace + COMMAND_NODE).Select(cmd =>
                    new CliCommand(true,
                                   cmd.Value,
                                   cdsFeature,
                                   GetCombinedText(cmd.Ancestors(cdsNamespace + COLLECTION_NODE).First().Descendants(cdsNamespace + SYSOBJIDS_NODE).FirstOrDefault(), cdsNamespace + SYSOBJID_NODE,""),
                                   GetNullableElementText(cmd.Ancestors(cdsNamespace + COLLECTION_NODE).First().Descendants(cdsNamespace + OSTYPE_NODE).FirstOrDefault(),""),
                                   VENDOR_DEFAULT,
                                   GetNullableElementText(cmd.Ancestors(cdsNamespace + CLI_NODE).First().Descendants(cdsNamespace + MODE_NODE).FirstOrDefault(), "") == PRIVILEGED_ATTR,
                                   false,
                                   cdsFeature.DxAttributePrefix + cmd.Value
                        )).ToList();
            }
            catch (Exception ex)
            {
                Trace.Assert(false, ex.ToString());
            }
            return new List<CliCommand>();
        }

        /// <summary>
        /// Matching is by name only. If two features share a name, every command under either
        /// resolves to the first one in document order.
        /// </summary>
        private static CliFeature GetFeatureOfCommand(List<CliFeature> features, XElement cmd)
        {
            return features.Where(f => f.Name == cmd.Ancestors(FEATURE_NODE).First().Descendants(FEATURENAME_NODE).First().Value).First();
        }

        private static string GetNullableAttributeText(XAttribute attr, string defaultStr)
        {
            return attr != null ? attr.Value : defaultStr;
        }

        private static bool GetNullableAttributeBool(XAttribute attr, bool defaultBool)
        {
            // Only "1" or a case-insensitive "true" give true. Any other present value, such as
            // "yes" or "0", gives false, not the default.
            return attr != null ? (attr.Value == "1" || String.Compare(attr.Value, Boolean.TrueString, true) == 0) : defaultBool;
        }

        private static string GetNullableElementText(XElement elem, string defaultStr)
        {
            return elem != null ? elem.Value : defaultStr;
        }

        /// <summary>
        /// Joins the trimmed text of every childNode descendant with "; ", so children " a " and
        /// "b" give "a; b". With no such children it falls back to the element's whole text, and a
        /// null element gives defaultStr.
        /// </summary>
        private static string GetCombinedText(XElement elem, XName childNode, string defaultStr)
        {
            if (elem == null)
                return defaultStr;
            if (elem.NodeType != XmlNodeType.Text)
            {
                StringBuilder buffer = new StringBuilder(128);

                if (elem.Descendants(childNode).Any())
                {
                    foreach (var child in elem.Descendants(childNode))
                    {
                        string tempText = (string)child;
                        buffer.Append(tempText.Trim() + "; ");
                    }

                    // Drops the trailing "; " left by the final append.
                    if (buffer.Length > 0)
                        buffer.Length -= 2;
                }
                else
                {
                    buffer.Append(elem.Value);
                }

                return buffer.ToString();
            }
            else
                return elem.Value;
        }

        /// <summary>
        /// Only the distinct features of the commands are handed to CliXmlData, in order of first
        /// appearance. Distinct relies on CliFeature's own equality.
        /// </summary>
        private static CliXmlData GetXmlData(BindingList<CliCommand> commands)
        {
            return new CliXmlData(commands.Select(cmd => cmd.Feature).Distinct().ToList());
        }

        /// <summary>
        /// Serializes to a string, re-parses it, and appends the outer XML of its "data" element to
        /// parentNode's existing inner XML. Calling this twice on the same node therefore leaves
        /// two data elements.
        /// </summary>
        public static void WriteCommands(BindingList<CliCommand> commands, XmlNode parentNode)
        {
            var run = GetXmlData(commands);
            var serializer = new XmlSerializer(run.GetType());

            using (var writer = new StringWriter())
            {
                serializer.Serialize(writer, run);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(writer.ToString());
                parentNode.InnerXml = parentNode.InnerXml + (XmlService.GetElementByTagName(doc, "data")).OuterXml;
            }         
        }

        /// <summary>
        /// StreamWriter replaces any existing file at path.
        /// </summary>
        public static void WriteCommands(BindingList<CliCommand> commands, string path)
        {
            var run = GetXmlData(commands);
            var serializer = new XmlSerializer(run.GetType());

            using (TextWriter writer = new StreamWriter(path))
            {
                serializer.Serialize(writer, run);
                writer.Close();
            }
        }

        /// <summary>
        /// Because the underlying StringWriter reports UTF-16, the XML declaration in the returned
        /// string names utf-16 regardless of how the string is later saved.
        /// </summary>
        public static string CliCommandsToString(BindingList<CliCommand> commands)
        {
            var run = GetXmlData(commands);
            var serializer = new XmlSerializer(run.GetType());

            using (var writer = new StringWriter())
            {
                using (var xmlTextWriter = new XmlTextWriter(writer))
                {
                    serializer.Serialize(xmlTextWriter, run);
                    // Closing flushes the XML writer so that writer.ToString() below sees the
                    // complete document.
                    xmlTextWriter.Close();
                }
                return writer.ToString();
            }

        }
    }
}
