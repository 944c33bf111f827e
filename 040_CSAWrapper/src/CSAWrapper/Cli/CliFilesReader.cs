/*
 * Builds the in-memory list of CLI commands by parsing XML files under DB/files next to the
 * executing assembly. Init reads the CDS collection file when asked, then every Cli*.xml file,
 * then at most one DI data file, all appending into a single list; InitRuningConfig reads one
 * running-config file the same way. Each XML command goes through AddCriteriaToCommand, which
 * keeps one CliCommand per command text and attribute name and appends the file's feature criteria
 * to it. The static HasCLIDiData flag records whether the last Init call loaded a DI data file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;

namespace CSAWrapper.Cli
{
    public static class CliFilesReader
    {
        private const string CDS_XML_FILENAME = "CDWSCollectionInput-1.1.xml";
        private const string RUNNINGCONFIG_XML_FILE_NAME = "RUNNINGCONFIG.XML";
        private const string MODE_PRIVILEGED_TEXT = "privileged";
        private const string FEATURE_NAME_NODENAME = "featureName";
        private const string COLLECTION_NODENAME = "collection";
        private const string CRITERIA_NODENAME = "criteria";
        private const string OSTYPE_NODENAME = "osType";
        private const string VENDOR_NODENAME = "vendor";
        private const string SYSOBJECTIDS_SYSOBJECTID_NODENAME = "sysObjectIds/sysObjectId";
        private const string COMMANDS_COMMAND_NODENAME = "commands/command";

        /// <summary>
        /// One logger for the class, named after its declaring type.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Static and reset at the start of each Init call, so it describes only the most recent
        /// call; it becomes true only when the favorites file or the plain DI data file was parsed
        /// without error.
        /// </summary>
        public static bool HasCLIDiData { get; private set; }

        /// <summary>
        /// Returns a fresh list on every call, and read failures are logged, not thrown, so the
        /// result may hold commands from only some files. Order matters: a command met again with
        /// the same text and attribute name keeps the privileged flag of its first occurrence, so
        /// CDS entries come first, then the Cli*.xml scan, then the DI data file.
        /// </summary>
        public static List<CliCommand> Init(bool readCds)
        {
            HasCLIDiData = false;
            var result = new List<CliCommand>();

            var assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            // Read CDS
            if (readCds)
            {
                var cdsFile = Path.Combine(assemblyFolder, "DB", "files", "MIBSMAP", CDS_XML_FILENAME);
                if (File.Exists(cdsFile))
                {
                    // ref lets the reader append into the shared result list; a missing CDS file
                    // is skipped without logging, and only a read failure is logged.
                    if (!ReadCdsCommandsFromFile(cdsFile, ref result))
                    {
                        _log.Error($"Unable to read CLI Commands from CDS file <FilePath={cdsFile}>");
                    }
                }
            }

            // Read CLI
            var cliCommandFilesPaths = Directory.GetFiles(Path.Combine(assemblyFolder, "DB", "files"), "Cli*.xml",
                SearchOption.AllDirectories);
            // The DI data file is held back from the scan so it is read at most once, after every
            // other CLI file, and only when no favorites file exists.
            string cliDIDataFilePath = null;
            foreach (var filePath in cliCommandFilesPaths)
            {
                // The name compare ignores case, so a file named CliDiDataCommands.xml is set
                // aside as well.
                if (Path.GetFileName(filePath)
                    .Equals("CLIDIDATACOMMANDS.XML", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    cliDIDataFilePath = filePath;
                    continue;
                }
                _log.Info($"CLI XML file {filePath}");
                if (!ReadCliCommandsFromFile(filePath, ref result))
                {
                    _log.Error($"Unable to read CLI Commands from CLI file <FilePath={filePath}>");
                }
            }

            // Read Favorites to override the commands
            var favoriteCliFilePath = Path.Combine(assemblyFolder, "DB", "files",
                "favorites", "DIDATA", "NGCLIDIDATACOMMANDS.XML");
            // The favorites file takes precedence over CLIDIDATACOMMANDS.XML, so at most one of
            // the two is read. Its commands are merged through AddCriteriaToCommand, so commands
            // already loaded gain its criteria rather than being replaced.
            if (File.Exists(favoriteCliFilePath))
            {
                _log.Info($"CLI XML file {favoriteCliFilePath}");
                if (!ReadCliCommandsFromFile(favoriteCliFilePath, ref result))
                {
                    _log.Error($"Unable to read CLI Commands from CLI file <FilePath={favoriteCliFilePath}>");
                }
                else
                {
                    HasCLIDiData = true;
                }
            }
            else if (!string.IsNullOrEmpty(cliDIDataFilePath))
            {
                if (!ReadCliCommandsFromFile(cliDIDataFilePath, ref result))
                {
                    _log.Error($"Unable to read CLI Commands from CLI file <FilePath={cliDIDataFilePath}>");
                }
                else
                {
                    HasCLIDiData = true;
                }
            }


            return result;
        }

        /// <summary>
        /// Reads only MIBSMAP/RUNNINGCONFIG.XML, in the CLI feature format rather than the CDS
        /// format, into a new list. It returns an empty list when the file is absent and leaves
        /// HasCLIDiData untouched.
        /// </summary>
        public static List<CliCommand> InitRuningConfig()
        {
            var result = new List<CliCommand>();

            var assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var cdsFile = Path.Combine(assemblyFolder, "DB", "files", "MIBSMAP", RUNNINGCONFIG_XML_FILE_NAME);
            if (File.Exists(cdsFile))
            {
                if (!ReadCliCommandsFromFile(cdsFile, ref result))
                {
                    _log.Error($"Unable to read CLI Commands from CDS file <FilePath={cdsFile}>");
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false for a missing file, a file with no qualifying feature, or any exception;
        /// commands appended before an exception stay in the list. Expects /data/features/feature
        /// elements, each with an optional featureName and collection children holding criteria
        /// (osType, vendor, sysObjectIds/sysObjectId) and commands/command.
        /// </summary>
        private static bool ReadCliCommandsFromFile(string strCliFilePath, ref List<CliCommand> lstAllCommands)
        {
            try
            {
                // Checking if the XML file exists
                if (!File.Exists(strCliFilePath))
                {
                    _log.Error($"The XML configuration file <{strCliFilePath}> does not exists");
                    return false;
                }

                var xPath = XDocument.Load(strCliFilePath);
                // These documents use no namespace, so an empty namespace manager is enough for
                // the XPath calls.
                var namespaceResolver = new XmlNamespaceManager(new NameTable());
                // The [*] predicate keeps only feature elements that have at least one child
                // element.
                var lstFeatureNodes = xPath.XPathSelectElements("/data/features/feature[*]", namespaceResolver)
                                           .ToList();

                if (lstFeatureNodes.Count == 0)
                {
                    _log.Error($"No commands - The XML configuration file {strCliFilePath} does not contain any features");
                    return false;
                }

                foreach (var feature in lstFeatureNodes)
                {
                    // A feature without featureName gets an empty prefix rather than null.
                    var strFeatureName = string.Empty;
                    var nodeFeatureName =
                        feature.XPathSelectElement(FEATURE_NAME_NODENAME, namespaceResolver);
                    if (nodeFeatureName != null)
                    {
                        strFeatureName = nodeFeatureName.Value;
                    }

                    var lstCollectionSections =
                        feature.XPathSelectElements(COLLECTION_NODENAME, namespaceResolver);
                    foreach (var collectionSection in lstCollectionSections)
                    {
                        // Getting criteria
                        var xeCriteria =
                            collectionSection.XPathSelectElement(CRITERIA_NODENAME,
                                namespaceResolver);
                        var xeOsType =
                            xeCriteria.XPathSelectElement(OSTYPE_NODENAME, namespaceResolver);
                        var xeVendor =
                            xeCriteria.XPathSelectElement(VENDOR_NODENAME, namespaceResolver);
                        var sysObjectIds = from xSysObjectIds in
                            xeCriteria.XPathSelectElements(
                                SYSOBJECTIDS_SYSOBJECTID_NODENAME, namespaceResolver)
                                           select xSysObjectIds.Value.Trim();

                        // One criteria object is shared by every command of this collection. The
                        // constructor upper-cases osType and vendor, and the trimmed sysObjectId
                        // texts become its OID list.
                        var featureCriteria = new CliFeatureCriteria(
                            strFeatureName, xeOsType?.Value, xeVendor?.Value, sysObjectIds.ToList());

                        // Getting commands
                        var lstXCommands = collectionSection
                            .XPathSelectElements(
                                COMMANDS_COMMAND_NODENAME, namespaceResolver)
                            .ToList();

                        foreach (var xCommand in lstXCommands)
                        {
                            var strCommand = xCommand.Value;
                            var strPrivilegedMode = xCommand.Attribute(MODE_PRIVILEGED_TEXT);
                            // Only privileged="1" marks a command privileged; any other value or a
                            // missing attribute means not privileged.
                            var isPrivileged = strPrivilegedMode != null && strPrivilegedMode.Value == "1";
                            // dxAttribute is part of the merge key, so the same command text with
                            // two different dxAttribute values yields two CliCommand entries.
                            var dxAttribute = xCommand.Attribute("dxAttribute")?.Value;
                            AddCriteriaToCommand(lstAllCommands, featureCriteria, strCommand, isPrivileged, dxAttribute);
                        }
                    }
                }
                return true;
            }
            catch (System.Exception exc)
            {
                _log.Error("ReadCliCommandsFromFile", exc);
                return false;
            }
        }

        /// <summary>
        /// Searches linearly for an entry with the same command text and attribute name, compared
        /// ordinally, where null equals null. When one is found, only the criteria are appended and
        /// the passed privileged flag is ignored; e.g. show version read first as non-privileged
        /// and later as privileged stays non-privileged with two criteria.
        /// </summary>
        private static void AddCriteriaToCommand(List<CliCommand> commandsList, CliFeatureCriteria featureCriteria, string strCommandText, bool blnIsPrivileged, string attributeName)
        {
            var cmdCandidtate =
                commandsList.FirstOrDefault(cmd => cmd.Command == strCommandText && cmd.AttributeName == attributeName);
            if (cmdCandidtate == null)
            {
                cmdCandidtate = new CliCommand(strCommandText, blnIsPrivileged) { AttributeName = attributeName };
                commandsList.Add(cmdCandidtate);
            }
            cmdCandidtate.FeaturesCriteria.Add(featureCriteria);
        }

        /// <summary>
        /// Reads the namespaced CDS collection file. Each report collection becomes one criteria
        /// with feature prefix CDS, and its CLIs/CLI entries become commands; any exception returns
        /// false and leaves already appended commands in the list.
        /// </summary>
        public static bool ReadCdsCommandsFromFile(string strCdsFilePath, ref List<CliCommand> lstAllCommands)
        {
            try
            {
                var xmlDoc = XDocument.Load(strCdsFilePath);
                var namespaceResolver = new XmlNamespaceManager(new NameTable());
                namespaceResolver.AddNamespace("ns", "http://www.cisco.com/collector");

                // The [*] predicates restrict the match to report and collection elements that
                // have child elements.
                var lstCollections = xmlDoc.XPathSelectElements("/ns:data/ns:report[*]/ns:collection[*]", namespaceResolver).ToList();

                foreach (var xCollection in lstCollections)
                {
                    // Getting criteria
                    var strOsType = string.Empty;

                    // Add CDS-OsType as criteria if it has value
                    var xOsType = xCollection.XPathSelectElement("ns:criteria/ns:osType", namespaceResolver);
                    if (xOsType != null)
                    {
                        strOsType = xOsType.Value;
                    }

                    var lstSysObIds = xCollection.XPathSelectElements("ns:criteria/ns:sysObjectIds/ns:sysObjectId", namespaceResolver).Select(x => x.Value.Trim()).ToList();
                    var vendorName = string.Empty;
                    // A collection that lists no sysObjectId falls back to one wildcard OID entry
                    // with vendor Cisco, which the criteria constructor stores as CISCO.
                    if (lstSysObIds == null || !lstSysObIds.Any())
                    {
                        lstSysObIds = new List<string>() { "1.3.6.1.4.1.9.*" };
                        vendorName = "Cisco";
                    }

                    // Create basic criteria
                    const string cdsFeatureName = "CDS";
                    var featureCriteria = new CliFeatureCriteria(
                        cdsFeatureName, strOsType, vendorName, lstSysObIds);

                    // Get commands
                    var lstXCommands =
                        xCollection.XPathSelectElements("ns:CLIs/ns:CLI[*]", namespaceResolver);
                    foreach (var xCommand in lstXCommands)
                    {
                        // Each CLI must contain a command element. The mode element must read
                        // exactly privileged to mark it privileged, unlike the CLI files, which
                        // use an attribute value of 1.
                        var strCommand = xCommand.XPathSelectElement("ns:command", namespaceResolver).Value;
                        var strPrivilegedMode = xCommand.XPathSelectElement("ns:mode", namespaceResolver);
                        var blnPrivilegedMode = strPrivilegedMode != null &&
                                           strPrivilegedMode.Value == MODE_PRIVILEGED_TEXT;
                        // The attribute name is @CDS_CLI_ followed by the command text, e.g.
                        // @CDS_CLI_show version. So a CDS command merges only with another CDS
                        // entry of the same text, collecting one criteria per collection.
                        AddCriteriaToCommand(lstAllCommands, featureCriteria, strCommand, blnPrivilegedMode, "@CDS_CLI_" + strCommand);
                    }
                }
                return true;
            }
            catch (System.Exception exc)
            {
                _log.Error("Failed to read CDS Xml", exc);
                return false;
            }
        }
    }
}
