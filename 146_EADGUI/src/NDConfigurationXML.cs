using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace EADGUI
{
    /// <summary>
    /// The categories -&gt; parameters (name/value) XML format. Element and attribute names come
    /// from the Xml attributes and field names, so renaming them changes the file format.
    /// </summary>
    [Serializable]
    public class NDConfigurationXML
    {
        [XmlType("parameter")]
        public class Parameter
        {
            [XmlAttribute("name")]
            public string name = null;

            [XmlAttribute("value")]
            public string value = null;
        }

        [XmlType("category")]
        public class Category
        {
            [XmlAttribute("name")]
            public string name = null;
            public Parameter[] parameters = null;
        }

        public Category[] categories = null;

        public NDConfigurationXML() { }

        /// <summary>
        /// Loads configuration file (.xml) in application format.
        /// </summary>
        /// <param name="file">Configuration file name with an absolute or relative path.</param>
        /// <returns>File content in application format <see cref="NDConfigurationXML"/> or empty one.</returns>
        public static NDConfigurationXML Load(string file = "")
        {
            string error = string.Empty;

            if (string.IsNullOrEmpty(file))
            {
                return new NDConfigurationXML();
            }

            // A missing or unreadable file gives an empty object and never null. Callers therefore
            // can't tell it apart from an empty file.
            NDConfigurationXML configuration = Load(file, out error);
            return configuration != null ? configuration : new NDConfigurationXML();
        }

        /// <summary>
        /// Parses configuration file (.xml) content into application format
        /// </summary>
        /// <param name="fileName">Configuration file name with an absolute or relative path.</param>
        /// <param name="error">Error description message in case of failure.</param>
        /// <returns>File content in application format <see cref="NDConfigurationXML"/>.</returns>
        public static NDConfigurationXML Load(string fileName, out string error)
        {
            error = string.Empty;

            // A relative path resolves against the current directory, which is why that directory
            // is included in the message.
            if (!File.Exists(fileName))
            {
                error = string.Format("NDConfigurationXML.Load Fail, file [{0}] not found in path [{1}]",
                    fileName, Directory.GetCurrentDirectory());
                Trace.WriteLine(error);
                return null;
            }

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(NDConfigurationXML));
                using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (XmlReader reader = XmlReader.Create(stream))
                {
                    // A root element that doesn't match the type returns null with error left
                    // empty. Only exceptions fill error.
                    if (serializer.CanDeserialize(reader))
                    {
                        object loadedObject = serializer.Deserialize(reader);
                        NDConfigurationXML config = loadedObject as NDConfigurationXML;
                        return config;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }

            return null;
        }

        /// <summary>
        /// Serializes application configuration object (<see cref="NDConfigurationXML"/>) into a file (.xml).
        /// </summary>
        /// <param name="xml">Object to serialize.</param>
        /// <param name="fileName">Target file name with an absolute or relative path.</param>
        /// <param name="error">Error description message in case of failure.</param>
        /// <param name="forceSaving">If set, creates a new file if one with given name doesn't exist.</param>
        public static void Save(NDConfigurationXML xml, string fileName, out string error, bool forceSaving = false)
        {
            error = string.Empty;

            try
            {
                // Without forceSaving a missing file is still created by StreamWriter. CreateXML
                // only writes a default that the next step overwrites at once.
                if (forceSaving && !File.Exists(fileName))
                {
                    CreateXML(fileName);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(NDConfigurationXML));
                // StreamWriter truncates an existing file. If Serialize throws, the stream isn't
                // closed and the file may be left partial.
                StreamWriter stream = new StreamWriter(fileName);
                serializer.Serialize(stream, xml);
                stream.Close();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>
        /// Creates a default XML file in application format
        /// </summary>
        /// <param name="fileName">New file name</param>
        public static void CreateXML(string fileName)
        {
            try
            {
                // The default file holds one category "ND" with a single parameter whose name and
                // value are null, so those attributes are left out.
                Parameter top_n = new Parameter();
                Category category = new Category();
                category.name = "ND";
                category.parameters = new Parameter[] { top_n };
                NDConfigurationXML configuration = new NDConfigurationXML();
                configuration.categories = new Category[] { category };

                XmlSerializer serializer = new XmlSerializer(typeof(NDConfigurationXML));
                StreamWriter stream = new StreamWriter(fileName);
                serializer.Serialize(stream, configuration);
                stream.Close();
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e.ToString());
            }
        }

    }
}
