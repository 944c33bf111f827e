/*
 * Keeps a small key/value store in an XML file under the user's roaming application-data folder,
 * held in memory as one XDocument by a lazily created single instance. Creating the instance
 * builds the folder and file paths, makes the folder, writes a default file (root CCWData holding
 * CountryCode "US") when none exists, then loads it. Reads search every descendant element by name
 * and use the first match; writes update that element or append a new child under the root, then
 * save the whole document. The static wrappers create the instance on demand and turn any
 * exception into a false result.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.CCWDataManager
{
    public class CCWXmlManager
    {
        private const string XML_FILE = "CCWData.xml";
        /// <summary>
        /// Ends in a backslash because the file name is appended by plain string concatenation in
        /// Initializer.
        /// </summary>
        private const string XML_PATH = "Solbetia\\DesignXpert\\CCWData\\";
        private const string CCW_DATA_TAG = "CCWData";
        private const string COUNTRY_CODE_TAG = "CountryCode";
        private const string COUNTRY_CODE_DEFAULT_VAL = "US";


        /// <summary>
        /// Guards creation of _instance in GetInstance and in both static wrappers.
        /// </summary>
        private static object syncRoot = new object();
        private static CCWXmlManager _instance = null;

        private string _xmlFolderPath;
        private string _xmlFilePath;

        /// <summary>
        /// All reads use this copy and never re-read the file, so edits made to the file after
        /// loading are not seen.
        /// </summary>
        private XDocument _xmlDoc;

        private CCWXmlManager()
        {
            Initializer();
        }

        private void PreLoadXMLData()
        {
            //XML folder created?
            Directory.CreateDirectory(_xmlFolderPath);

            //XML file created?
            if (!File.Exists(_xmlFilePath))
            {
                CreateDefaultXMLFile(_xmlFilePath);
            }
        }
        private void LoadXMLDataToXmlDoc()
        {
            // Must run first: without the default file, Load would throw on a missing path.
            PreLoadXMLData();

            try
            {
                _xmlDoc = XDocument.Load(_xmlFilePath);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void CreateDefaultXMLFile(string xmlFile)
        {
            XDocument xDocument = new XDocument(
                new XElement(CCW_DATA_TAG,
                new XElement(COUNTRY_CODE_TAG, COUNTRY_CODE_DEFAULT_VAL)
               )
             );

            try
            {
                xDocument.Save(xmlFile);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void Initializer()
        {
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

            _xmlFolderPath = System.IO.Path.Combine(appDataPath, XML_PATH);
            // For example, combining the app-data folder with XML_PATH gives a folder path ending
            // in CCWData\, so the file becomes ...\CCWData\CCWData.xml.
            _xmlFilePath = _xmlFolderPath + XML_FILE;

            LoadXMLDataToXmlDoc();
        }


        public static CCWXmlManager GetInstance()
        {
            if (_instance == null)
            {
                lock (syncRoot)
                {
                    if (_instance == null)
                    {
                        // If loading throws here, _instance stays null, the exception reaches the
                        // caller, and the next call tries again.
                        _instance = new CCWXmlManager();
                    }
                }
            }
            return _instance;
        }

        /// <summary>
        /// The key is converted to an XName, so a string that is not a valid XML name throws. The
        /// method only returns true; failures surface as exceptions. Matching also covers the root,
        /// so the key "CCWData" sets the root's text.
        /// </summary>
        public bool SetCCWData(string key, string value)
        {
            //Key, Value pair exists?
            if (IsCCWDataKeyExist(key))
            {
                ((from p in _xmlDoc.Descendants()
                  where p.Name == key
                  select p).First()).Value = value;
            }
            else
            {
                ((from p in _xmlDoc.Descendants()
                  where p.Name == CCW_DATA_TAG
                  select p).First())
                    .Add(new XElement(key, value));
            }

            try
            {
                // Recreates the folder in case it was removed after loading.
                Directory.CreateDirectory(_xmlFolderPath);
                _xmlDoc.Save(_xmlFilePath);
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }

        /// <summary>
        /// Returns an empty string both for a missing key and for an empty value; use
        /// IsCCWDataKeyExist to tell them apart.
        /// </summary>
        public string GetCCWDataValue(string key)
        {
            string result = string.Empty;
            var elements = from p in _xmlDoc.Descendants()
                           where p.Name == key
                           select p;

            if (elements.Count() > 0)
            {
                result = elements.First().Value;
            }

            return result;
        }

        public bool IsCCWDataKeyExist(string key)
        {
            var elements = from p in _xmlDoc.Descendants()
                           where p.Name == key
                           select p;
            return (elements.Count() > 0);
        }

        /// <summary>
        /// Unlike the instance overload, this also catches construction and load failures,
        /// reporting them as false with an empty value.
        /// </summary>
        public static bool GetCCWDataValue(string key, out string value)
        {
            bool result = true;
            try
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new CCWXmlManager();
                        }
                    }
                }

                value = _instance.GetCCWDataValue(key);
            }
            catch (Exception)
            {
                value = string.Empty;
                result = false;
            }

            return result;
        }

        public static bool SetCCWDataValue(string key, string value)
        {
            bool result = true;
            try
            {
                if (_instance == null)
                {
                    lock (syncRoot)
                    {
                        if (_instance == null)
                        {
                            _instance = new CCWXmlManager();
                        }
                    }
                }

                result = _instance.SetCCWData(key, value);
            }
            catch (Exception)
            {
                // If saving failed, the in-memory change made by SetCCWData is kept even though
                // false is returned.
                result = false;
            }

            return result;
        }
    }
}
