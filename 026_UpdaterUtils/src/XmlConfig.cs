/*
 * Holds a configuration of named categories, each with a list of name/value parameters, and moves
 * it between memory and disk through XmlSerializer. Load returns null for a missing file and
 * otherwise hands the file to a decrypting deserialize helper. Save passes the object to an
 * encrypting serialize helper and returns its result. Two private plain-XML routines read and
 * write the same shape without encryption, log any exception and report failure as null or false.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using log4net;
using System.Reflection;
using Solbetia.Encryption;

namespace UpdaterUtils
{
    [Serializable]
    public class XmlConfig
    {
        /// <summary>
        /// One logger shared by all instances and named after the declaring type; the plain-XML
        /// routines write their exceptions to it.
        /// </summary>
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public List<Category> categories = null;

        /// <summary>
        /// XmlType names each list item's element category instead of the class name.
        /// </summary>
        [XmlType("category")]
        public class Category
        {
            /// <summary>
            /// Stored as an XML attribute rather than a child element, as are both parameter
            /// fields.
            /// </summary>
            [XmlAttribute("name")]
            public string name = null;

            public List<Parameter> parameters = null;
        }

        [XmlType("parameter")]
        public class Parameter
        {
            [XmlAttribute("name")]
            public string name = null;

            [XmlAttribute("value")]
            public string value = null;
        }

        /// <summary>
        /// The existence check comes first, so a missing file yields null without reaching the
        /// decrypt helper.
        /// </summary>
        public static XmlConfig Load(string fileName)
        {
            //if file not found return null
            if (!File.Exists(fileName))
            {
                return null;
            }

            //else deserialize (encrypted file) and return result
            return LoadEncryptedFile(fileName);
        }

        private static XmlConfig LoadEncryptedFile(string fileName)
        {
            // The dynamic out value is converted to XmlConfig at run time when it is returned.
            dynamic outputSerializableObject;
            new FileInfo(fileName).DeserializeAndDecrypt<XmlConfig>(out outputSerializableObject, "");
            return outputSerializableObject;
        }

        private static XmlConfig LoadUnEncryptedFile(string fileName)
        {
            try
            {
                XmlSerializer szr = new XmlSerializer(typeof(XmlConfig));
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (XmlReader reader = XmlReader.Create(fs))
                {
                    // If the root element does not match what the serializer expects, control
                    // falls through to the null return.
                    if (szr.CanDeserialize(reader))
                    {
                        return szr.Deserialize(reader) as XmlConfig;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while opening or parsing is logged and swallowed, so callers see
                // only null.
                _log.ErrorFormat("Exception while trying to load config file. <FilePath = {0}> <Exception = {1}>", fileName, ex);
            }
            return null;
        }

        /// <summary>
        /// Save Config file to disk and encrypt it.
        /// </summary>
        /// <param name="config">Config object.</param>
        /// <param name="fileName">File name.</param>
        /// <returns>Returns true if file saved and encrypted successfully, unless returns false.</returns>
        public static bool Save(XmlConfig config, string fileName)
        {
            //save encrypted file and return result
            return config.SerializeAndEncrypted(fileName, "");
        }

        private static bool SaveFileUnEncrypted(XmlConfig config, string fileName)
        {
            bool result = true;
            try
            {
                XmlSerializer se = new XmlSerializer(typeof(XmlConfig));
                // Creates the file or overwrites an existing one.
                StreamWriter textWriter = new StreamWriter(fileName);
                se.Serialize(textWriter, config);
                textWriter.Close();
            }
            catch (Exception ex)
            {
                // Failure is reported to the caller as false instead of rethrowing.
                result = false;
                _log.ErrorFormat("Exception while trying to save config file. <FilePath = {0}> <Exception = {1}>", fileName, ex);
            }
            return result;
        }
    }
}
