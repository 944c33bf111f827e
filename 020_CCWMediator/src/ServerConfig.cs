/*
 * Holds process-wide settings read from an XML file beside the running assembly. One instance is
 * built on first use of the type; its constructor sets defaults, fixes the file path and calls
 * Load. Load parses the file under a lock and overwrites the flag and URL fields from named tags.
 * Property setters can change any value afterwards, and setting ConfigFileLocation reloads at
 * once. When no file is found, Load keeps earlier values but switches on bulk mode and
 * UseCiscoIPToCP.
 */
using System;
using System.Xml;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace CCWMediator
{
    public sealed class ServerConfig
    {
        /// <summary>
        /// These are element names looked up by exact name anywhere in the document.
        /// </summary>
        private const string LocalTag = "local";
        private const string BulkTag = "bulk";
        private const string COREInvocationLocalTag = "COREInvocationLocal";
        private const string MainCOREURLTag = "MainCOREURL";
        private const string CCWCoreSupportTag = "CCWCORESupport";
        private const string EndPoint = "EndPoint";

        private XmlDocument xmlDoc = null;
        private string configFileLocation = null;

        private bool useConfigfileCache = false;
        private bool useLocalServer = false;
        private bool useBulk = false;
        private bool useCOREInvocationLocal = false;
        /// <summary>
        /// This starts true, but a loaded file without a CCWCORESupport value of true turns it
        /// false.
        /// </summary>
        private bool useCCWCoreSupport = true;
        private string useMainCOREURL = null;
        private string useEndPoint = null;
        /// <summary>
        /// No tag feeds this; Load sets it false when the file is found and true when it is not.
        /// </summary>
        private bool useCiscoIPToCP = false;

        #region Singlepattern
        /// <summary>
        /// This is declared before instance because static initializers run in textual order. The
        /// constructor's Load locks on this object, and lock on a still-null reference would throw.
        /// </summary>
        private static object locker = new object();
        private static readonly ServerConfig instance = new ServerConfig();

        public static ServerConfig GetInstance()
        {

            return instance;

        }
        #endregion

        /// <summary>
        /// Private constructor for Singlepattern.
        /// </summary>
        private ServerConfig()
        {
            useConfigfileCache = false;
            useLocalServer = false;
            useBulk = false;
            useCOREInvocationLocal = false;
            useCCWCoreSupport = true;

            // The path is the assembly's directory plus db\files\common\CCWCORE.xml, joined with
            // backslashes.
            configFileLocation = string.Format(@"{0}\db\files\common\CCWCORE.xml", new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName);
            Load();
        }

        /// <summary>
        /// Get/Set the config file location
        /// </summary>
        public string ConfigFileLocation
        {
            get
            {
                return configFileLocation;
            }
            set
            {
                // A path with no file still runs Load, which then turns on bulk mode and
                // UseCiscoIPToCP and leaves other values as they were.
                configFileLocation = value;
                Load();
            }
        }

        /// <summary>
        /// Get/Set whether the config file cache is used
        /// </summary>
        public bool UseConfigfileCache
        {
            // Load never changes this flag; only the constructor and this setter do.
            get
            {
                return useConfigfileCache;
            }
            set
            {
                useConfigfileCache = value;
            }
        }
        /// <summary>
        /// Get/Set whether the local server is used
        /// </summary>
        public bool UseLocalServer
        {
            get
            {
                return useLocalServer;
            }
            set
            {
                useLocalServer = value;
            }
        }

        /// <summary>
        /// Get/Set whether bulk mode is used
        /// </summary>
        public bool UseBulk
        {
            get
            {
                return useBulk;
            }
            set
            {
                useBulk = value;
            }
        }

        public bool UseCOREInvocationLocal
        {
            get
            {
                return useCOREInvocationLocal;
            }
            set
            {
                useCOREInvocationLocal = value;
            }
        }

        public bool UseCCWCoreSupport
        {
            get
            {
                return useCCWCoreSupport;
            }
            set
            {
                useCCWCoreSupport = value;
            }
        }
        /// <summary>
        /// Get/Set the main CORE URL
        /// </summary>
        public string UseMainCOREURL
        {
            get
            {
                return useMainCOREURL;
            }
            set
            {
                useMainCOREURL = value;
            }
        }

        public string UseEndPoint
        {
            get
            {
                return useEndPoint;
            }
            set
            {
                useEndPoint = value;
            }
        }

        public bool UseCiscoIPToCP
        {
            get
            {
                return useCiscoIPToCP;
            }
            set
            {
                useCiscoIPToCP = value;
            }
        }

        /// <summary>
        /// Load Core XML Doc
        /// </summary>
        public bool Load()
        {
            // This serializes Load calls from the constructor and the setter, so two reloads
            // cannot interleave their field writes.
            lock (locker)
            {
                bool loadConfig = false;
                if (!string.IsNullOrEmpty(configFileLocation) && File.Exists(configFileLocation))
                {
                    try
                    {
                        xmlDoc = new XmlDocument();
                        xmlDoc.Load(configFileLocation);
                        // Missing tags give false for flags and null for the two strings,
                        // replacing any earlier value.
                        useLocalServer = GetXmlTagToBool(LocalTag);
                        useBulk = GetXmlTagToBool(BulkTag);
                        useCOREInvocationLocal = GetXmlTagToBool(COREInvocationLocalTag);
                        UseMainCOREURL = GetXmlTagValue(MainCOREURLTag);
                        useEndPoint = GetXmlTagValue(EndPoint);
                        useCCWCoreSupport = GetXmlTagToBool(CCWCoreSupportTag);
                        useCiscoIPToCP = false;
                    }
                    catch (Exception ex)
                    {
                        // Errors are traced and swallowed, so fields assigned before the failure
                        // keep new values and the rest keep old ones.
                        Trace.Write(ex.ToString());
                    }
                }
                else
                {
                    // Without a file, the URL, endpoint and other flags stay at their earlier
                    // values.
                    useCiscoIPToCP = true;
                    useBulk = true;
                }
                return loadConfig;
            }
        }


        /// <summary>
        /// Matching is case-insensitive, so "TRUE" gives true, while a missing tag, "false" or
        /// other text such as "yes" gives false.
        /// </summary>
        private bool GetXmlTagToBool(string tag)
        {
            bool value = false;
            string tagValue = GetXmlTagValue(tag);
            if (tagValue != null)
            {
                if (string.Equals(tagValue, "false", StringComparison.OrdinalIgnoreCase))
                {
                    value = false;
                }
                else if (string.Equals(tagValue, "true", StringComparison.OrdinalIgnoreCase))
                {
                    value = true;
                }
            }
            return value;
        }

        /// <summary>
        /// Returns the InnerText of the first element with that name, including nested text, or
        /// null when none exists.
        /// </summary>
        private string GetXmlTagValue(string tag)
        {
            string tagValue = null;
            var tagListNode = xmlDoc.GetElementsByTagName(tag);
            if (tagListNode != null)
            {
                if (tagListNode.Count > 0)
                {
                    tagValue = tagListNode[0].InnerText;
                }
            }
            return tagValue;
        }
    }
}
