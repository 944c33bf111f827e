/*
 * Moves a set of string parameters and a CLI command data set between the engine's database, an
 * in-memory XML form and an encrypted settings file. LoadParams fills both from DBAccess and
 * CliDB, while LoadConfiguration and LoadFromOldFileFormat read files into LocalParameters and
 * CliDataXElement and then rebuild CliData from that XML. CliData and CliDataXElement hold the
 * same commands in two forms, so the save paths regenerate the XML from the data set before
 * writing. The _isModified flag, together with CliData.HasChanges, decides whether SaveToDB writes
 * anything. Most failures are swallowed and reported as a false return.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using NDDB;
using EADAPI;
using System.ComponentModel;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml;
using Solbetia.Encryption;


namespace EADGUI
{
    [Serializable]
    public class NDConfiguration
    {

        //********** Public Properties **********
        [XmlIgnore]
        private bool _isModified;

        /// <summary>
        /// Serialized name-to-value map; SaveParameters casts it to Dictionary&lt;string,
        /// string&gt;.
        /// </summary>
        public SerializableDictionary<string, string> LocalParameters { get; set; }

        /// <summary>
        /// XML form of CliData, serialized under the element name "cli".
        /// </summary>
        [XmlElement(ElementName = "cli")]
        public XElement CliDataXElement { get; set; }

        [XmlIgnore]
        public bool IsModified
        {
            // Pending data-set edits count as modifications; with no data set only the flag
            // counts.
            get { return CliData != null ? _isModified || CliData.HasChanges() : _isModified; }
        }

        [XmlIgnore]
        public DataSet CliData { get; set; }
        //********** Public Methods **********
        public NDConfiguration()
        {
            _isModified = false;
            LocalParameters = new SerializableDictionary<string, string>();
        }

        /// <summary>
        /// Checks only the flag, not IsModified, so when SaveToDB is called for data-set changes
        /// alone, no parameters are written. Returns false if any exception occurs.
        /// </summary>
        private bool SaveParameters()
        {
            if (!_isModified)
            {
                return true;
            }

            try
            {
                Dictionary<string, string> dbParameters = (Dictionary<string, string>)DBAccess.Instance.GetParams();

                foreach (KeyValuePair<string, string> guiParam in (Dictionary<string, string>)LocalParameters)
                {
                    string dbParam;
                    // Writes a key only when the database lacks it or holds another value: local
                    // "30" against database "20" is written, "30" against "30" is skipped.
                    // Database keys missing locally are left as they are.
                    if (!dbParameters.TryGetValue(guiParam.Key, out dbParam) ||
                            dbParam != guiParam.Value)
                    {
                        EADEngine.CurrentEngine.SetParam(guiParam.Key, guiParam.Value);
                    }
                }


                return true;
            }
            catch { }
            return false;
        }

        private void SaveCliData()
        {
            // This call is outside the try, so its exceptions reach callers of SaveToDB and
            // SaveToFile; a failed XML rebuild after it keeps the previous CliDataXElement.
            CliDB.SaveConfiguration(CliData);
            try
            {
                CliDataXElement = XElement.Parse(CliXml.CliCommandsToString(CliDB.GetCommandsFromDataSet(CliData)));
            }
            catch { }
        }

        private void GenerateCliData()
        {
            try
            {
                // Any failure while reading or merging the commands leaves CliData as it was.
                BindingList<CliCommand> addedCliCommands = new BindingList<CliCommand>(CliXml.ReadCommands(CliDataXElement));
                CliData = CliDB.SaveCommandsIntoDataSet(addedCliCommands, CliData);
            }
            catch { }
        }
        public bool LoadFromOldFileFormat(string file)
        {
            if (!File.Exists(file))
            {
                return false;
            }

            try
            {
                // Parameters are replaced before parsing, so a failed load leaves them empty or
                // partly filled.
                LocalParameters = new SerializableDictionary<string, string>();

                XDocument xconfig = XDocument.Load(file);

                // The value comes from the "value" attribute, else from the first "value" child's
                // text, else it is null.
                foreach (var lp in from xe in xconfig.Descendants("param")
                                   where xe.HasAttributes && xe.Attribute("name") != null
                                   select new
                                   {
                                       param_name = xe.Attribute("name").Value,
                                       param_val = xe.Attribute("value") != null ?
                                                            xe.Attribute("value").Value :
                                                            xe.Descendants("value").Select(v => v.Value).FirstOrDefault()
                                   })
                {
                    // Only empty strings are skipped; a null value is added, and a duplicate name
                    // makes Add throw, so the whole load returns false.
                    if (lp.param_val != "")
                        LocalParameters.Add(lp.param_name, lp.param_val);
                }

                // Null when the file has no "cli" element anywhere.
                CliDataXElement = xconfig.Descendants("cli").FirstOrDefault();
                GenerateCliData();

                // Marks the loaded values so a later SaveToDB writes them.
                _isModified = true;

                return true;
            }
            catch { }

            return false;
        }

        public bool LoadConfiguration(string file)
        {
            NDConfiguration configuration = LoadFromFile(file);
            if (configuration == null)
            {
                return false;
            }

            // Takes the loaded object's dictionary itself rather than a copy.
            LocalParameters = configuration.LocalParameters;
            CliDataXElement = configuration.CliDataXElement;
            GenerateCliData();

            _isModified = true;

            return true;
        }

        public bool LoadParams()
        {
            // A null result returns false and leaves the current state untouched.
            IDictionary dbParameters = DBAccess.Instance.GetParams();

            if (dbParameters == null)
            {
                return false;
            }

            // Not inside a try, so a dictionary of another type throws to the caller.
            LocalParameters = new SerializableDictionary<string, string>((Dictionary<string, string>)(Dictionary<string, string>)dbParameters);

            CliData = CliDB.LoadConfiguration();
            CliDataXElement = XElement.Parse(CliXml.CliCommandsToString(CliDB.GetCommandsFromDataSet(CliData)));

            // Both forms now mirror the database, so nothing is pending.
            _isModified = false;

            return true;
        }
        public bool SaveToDB()
        {
            if (!IsModified)
            {
                return true;
            }

            // CLI data is saved first; the return value reflects only the parameter save.
            SaveCliData();

            return SaveParameters();
        }

        public bool SaveToFile(string fileName)
        {
            // Saving to a file writes regardless of IsModified and also pushes CliData through
            // CliDB.SaveConfiguration.
            SaveCliData();

            return SaveToEnceyptedFile(this, fileName);

        }

        public static bool SaveToEnceyptedFile(NDConfiguration configuration, string fileName)
        {
            if (configuration == null ||
                string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                // Encrypts the serialized XML into the named file with the engine's settings
                // password; exceptions become false.
                if (configuration.SaveToString().Encrypt(fileName, EADEngine.GetSettingsFilePassword()))
                {
                    return true;
                }
            }
            catch (Exception e)
            {

            }

            return false;
        }

        public string SaveToString()
        {

            // Rebuilds the XML from CliData so the serialized output reflects the live data set.
            // Without a data set, as for a settings file just read, the XML is written as read.
            if (CliData != null)
            {
                CliDataXElement = XElement.Parse(CliXml.CliCommandsToString(CliDB.GetCommandsFromDataSet(CliData)));
            }
            // Writes the public read/write properties, LocalParameters and CliDataXElement;
            // CliData is excluded by XmlIgnore.
            XmlSerializer serializer = new XmlSerializer(typeof(NDConfiguration));
            using (StringWriter textWriter = new StringWriter())
            {
                using (XmlTextWriter xmlWriter = new XmlTextWriter(textWriter))
                {
                    serializer.Serialize(xmlWriter, this);
                }
                return textWriter.ToString();
            }
        }

        public string GetImportParam(string paramName)
        {
            return EADEngine.CurrentEngine.GetImportParam(paramName, "");
        }

        public bool SetImportParam(string paramName, object paramValue)
        {
            // Values are compared as strings; a null paramValue throws here, outside any try.
            if (GetImportParam(paramName) == paramValue.ToString())
            {
                return true;
            }

            _isModified = true;
            // Unlike local parameters, the value goes to the engine at once rather than waiting
            // for SaveToDB.
            EADEngine.CurrentEngine.SetImportParam(paramName, paramValue.ToString());
            return true;
        }

        public string GetLocalParam(string paramName, string defaultParam = "")
        {
            return LocalParameters.ContainsKey(paramName) ? LocalParameters[paramName] : defaultParam;
        }

        public bool SetLocalParam(string paramName, string paramValue)
        {
            try
            {
                // An unchanged value returns true without setting the flag; a null name throws
                // inside the try and returns false.
                if (GetLocalParam(paramName, "") == paramValue)
                {
                    return true;
                }

                LocalParameters[paramName] = paramValue;
                _isModified = true;
                return true;
            }

            catch { }

            return false;
        }

        public void ClearParams()
        {
            if (LocalParameters != null)
            {
                LocalParameters.Clear();
            }

            if (CliData != null)
            {
                // The old data set is disposed and replaced with an empty one and an empty "data"
                // element, so later saves work on empty data rather than null.
                CliData.Dispose();
                CliData = null;
            }

            CliData = new DataSet();
            CliDataXElement = new XElement("data");

            _isModified = false;
        }

        public bool HasLocalParameters()
        {
            // True when at least one entry exists.
            return (from v in LocalParameters
                    select v).Count() > 0;
        }
        //********** Private Methods **********
        private static NDConfiguration LoadFromFile(string file)
        {
            // Tries the file as encrypted first, then as plain XML.
            if (!File.Exists(file))
            {
                return null;
            }

            try
            {
                string decryptedText;
                // If decryption or deserialization fails, control falls through to the plain-XML
                // attempt below.
                new FileInfo(file).Decrypt(out decryptedText, EADEngine.GetSettingsFilePassword());

                NDConfiguration loadedObject = null;
                XmlSerializer serializer = new XmlSerializer(typeof(NDConfiguration));
                using (TextReader textReader = new StringReader(decryptedText))
                {
                    loadedObject = serializer.Deserialize(textReader) as NDConfiguration;
                }

                return loadedObject;
            }
            catch (Exception e)
            {

            }


            NDConfiguration configuration = null;
            try
            {

                XmlSerializer serializer = new XmlSerializer(typeof(NDConfiguration));
                using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (XmlReader reader = XmlReader.Create(stream))
                {
                    // CanDeserialize checks whether the root element matches this type before
                    // reading.
                    if (serializer.CanDeserialize(reader))
                    {
                        configuration = serializer.Deserialize(reader) as NDConfiguration;

                    }
                }
            }
            catch (Exception e) { }

            //if is a valid file then migrate it to a protected file:

            if (configuration != null)
            {
                // The result of the rewrite is ignored; the loaded object is returned either way.
                SaveToEnceyptedFile(configuration, file);
            }

            return configuration;
        }

        public void LoadOverideParamsFromRuntime(string favoritesPath)
        {
            try
            {
                DirectoryInfo di = new DirectoryInfo(favoritesPath);
                // For favoritesPath "X\Y\Fav", di.Name is "Fav" and the path resolves to
                // "X\Fav\Discovery\CollectorEngineOverrideDefaults.xml".
                string overideFile = Path.Combine(favoritesPath, $"..\\..\\{di.Name}\\Discovery\\CollectorEngineOverrideDefaults.xml");

                if (!File.Exists(overideFile))
                {
                    return;
                }

                NDConfiguration overrideConfiguration = LoadFromFile(overideFile);

                if (overrideConfiguration != null)
                {
                    foreach (var param in overrideConfiguration.LocalParameters.Keys)
                    {
                        // Keys in the global list go to the engine as import parameters; other
                        // keys overwrite only local keys that already exist, and unknown keys are
                        // ignored.
                        if (ImportTab.LIST_OF_GLOBAL_SETTINGS.Contains(param))
                        {
                            this.SetImportParam(param, overrideConfiguration.LocalParameters[param]);
                        }
                        else if (this.LocalParameters.ContainsKey(param))
                        {
                            this.LocalParameters[param] = overrideConfiguration.LocalParameters[param];
                        }
                    }

                    // Set once an override file loads, even if no key matched.
                    _isModified = true;
                }
            }
            catch (Exception e)
            {

            }
        }

    }
}
