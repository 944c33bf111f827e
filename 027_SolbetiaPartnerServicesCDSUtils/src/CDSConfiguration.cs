/*
 * Reads service endpoint URLs, a debug flag and two module/class pairs from an XML file once, in
 * the static constructor, and exposes them through the single Instance. The file is looked for
 * under a fixed name in the current working directory, then under a fallback relative path. If
 * neither exists, every property is left null or false. Each URL comes from a url element matched
 * by its key attribute, and each module pair from an assembly element, at any depth in the
 * document.
 */
using System;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Linq;

namespace Solbetia.PartnerServices.CDS.Utils
{
    public class CDSConfiguration
    {
        #region instance
        private const string CONFIG_FILE = "Solbetia.PartnerServices.CDS.config";

        /// <summary>
        /// Built and filled before the type is first used. If XDocument.Load throws on malformed
        /// XML, the exception surfaces as a TypeInitializationException and the type stays unusable
        /// for the rest of the process.
        /// </summary>
        private static readonly CDSConfiguration _instance;
        static CDSConfiguration()
        {
            _instance = new CDSConfiguration();
            _instance.LoadConfiguration();
        }
        /// <summary>
        /// Private, so Instance is the only way to reach the loaded values.
        /// </summary>
        private CDSConfiguration() { }
        public static CDSConfiguration Instance { get { return _instance; } }
        #endregion

        #region Configure Properites

        public string StatusServiceUrl { get; private set; }
        public string IPv6ServiceUrl { get; private set; }
        public string MediaNetServiceUrl { get; private set; }
        public string TransactionServiceUrl { get; private set; }        
        public string EoXServiceUrl { get; private set; }       
        public string FNServiceUrl { get; private set; }
        public string PsirtServiceUrl { get; private set; }
        public string PartyRegistrationServiceUrl { get; private set; }

        /// <summary>
        /// Unlike the other URLs, these two have public setters, so callers can replace the loaded
        /// value after startup; the change is seen by every user of the shared Instance.
        /// </summary>
        public string TransportServiceUrl { get; set; }
        public string CiscoBrandProtectionServiceUrl { get; set; }

        public bool IsDebugMode { get; private set; }

        /// <summary>
        /// Null when no matching assembly element carrying both module and class attributes is
        /// found.
        /// </summary>
        public ModuleConfig AppInterface { get; private set; }
        public ModuleConfig ServiceAgent { get; private set; }

        
        #endregion

        private void LoadConfiguration()
        {
            bool foundFile = false;
            // Relative paths resolve against the process's current directory, not the executable's
            // folder, so the file is found only when the working directory is set to match.
            String configFile = CONFIG_FILE;
            if (File.Exists(configFile))
            {
                foundFile = true;
            }
            else
            {
                configFile = @"db\cds\Solbetia.PartnerServices.CDS.config";
                if (File.Exists(configFile))
                {
                    foundFile = true;
                }
            }            

            if (foundFile)
            {
                
                XDocument configContent = XDocument.Load(configFile);

                IEnumerable<XElement> descendants = configContent.Descendants("configuration");

                // With zero or several configuration elements the attribute is not read and the
                // flag stays false.
                if (descendants.Count() == 1)
                {
                    // Only the exact string "1" turns debug mode on; values such as "true" or " 1"
                    // leave it false.
                    IsDebugMode = descendants.First().HasAttributes && descendants.First().Attribute("IsDebugMode") != null && descendants.First().Attribute("IsDebugMode").Value == "1";
                }
                descendants = configContent.Descendants("url");

                // Each query scans every url element and keeps the first, in document order, whose
                // key matches and which has a value attribute. A duplicate key later in the file
                // is ignored, and a missing key leaves the property null.
                IPv6ServiceUrl = descendants.Where(node=> node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "IPv6ServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();
                MediaNetServiceUrl = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "MediaNetServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();
                StatusServiceUrl =descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "StatusServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();
                TransactionServiceUrl =descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "TransactionServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();
                EoXServiceUrl = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "EoXServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();
                FNServiceUrl = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "FNServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();
                PsirtServiceUrl = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "PsirtServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();
                PartyRegistrationServiceUrl = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "PartyRegistrationServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();


                TransportServiceUrl = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "TransportServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();
                CiscoBrandProtectionServiceUrl = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "CiscoBrandProtectionServiceUrl" && node.Attribute("value") != null).Select(node => node.Attribute("value").Value).FirstOrDefault();

                // Descendants is lazy, so each query below walks the whole document again.
                descendants = configContent.Descendants("assembly");

                // The same first-match rule applies; an assembly element lacking either module or
                // class is skipped rather than producing a half-filled ModuleConfig.
                AppInterface = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "CDSAppInterface" && node.Attribute("module") != null && node.Attribute("class") != null).Select(node => new ModuleConfig(node.Attribute("module").Value, node.Attribute("class").Value)).FirstOrDefault();
                ServiceAgent = descendants.Where(node => node.HasAttributes && node.Attribute("key") != null && node.Attribute("key").Value == "CDSServiceAgent" && node.Attribute("module") != null && node.Attribute("class") != null).Select(node => new ModuleConfig(node.Attribute("module").Value, node.Attribute("class").Value)).FirstOrDefault();
                
            }
        }

        public class ModuleConfig
        {
            public ModuleConfig(String module, String @class)
            {
                Module = module;
                Class = @class;
            }
            public String Module { get; private set; }
            public String Class { get; private set; }
        }
    }
}
