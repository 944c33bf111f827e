/*
 * Loads key/value pairs from the appSettings element of an XML file beside the executable into a
 * static Hashtable, and exposes them through properties keyed by names taken from the resources.
 * The properties return empty text or 0 when a key is absent, including before LoadConfigSetting
 * has succeeded. The table is shared by every caller and never cleared, so its entries persist
 * across runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using ObreLia.ftp;

namespace ObreLia
{
    class XMLSetting
    {
        static readonly string m_FTPDirectory = string.Format(Resource.IDS_XML_KEY_FTP_DIRECTORY);
        static readonly string m_HostName = string.Format(Resource.IDS_XML_KEY_HOST_NAME);
        static readonly string m_UserName = string.Format(Resource.IDS_XML_KEY_USER_NAME);
        static readonly string m_Password = string.Format(Resource.IDS_XML_KEY_PASSWORD);
        static readonly string m_TechSupportMail = string.Format(Resource.IDS_XML_KEY_SUPPORT_MAIL);
        static readonly string m_ZipFileName = string.Format(Resource.IDS_XML_KEY_FILE_NAME);
        static readonly string m_MaxMailCapacity = string.Format(Resource.IDS_XML_KEY_MAX_EMAIL_CAPACITY);
        /// <summary>
        /// The first value wins: a key that is already present, from this file or an earlier load,
        /// is not replaced.
        /// </summary>
        static Hashtable m_Setting = new Hashtable();

        public static bool LoadConfigSetting(ref string errMsg)
        {
            string xmlFileName = FileHelper.ExecutablePath + string.Format(Resource.IDS_XML_SETTING_FILE_PATH);
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;

            try
            {
                if (!File.Exists(xmlFileName))
                {
                    // A missing file is turned into an exception so that it ends in the same catch
                    // path, which fills errMsg.
                    throw new Exception(string.Format(Resource.IDS_SETTING_FILE_NOT_EXIST));
                }

                xmlDoc.Load(xmlFileName);
            }
            catch (XmlException ex)
            {
                errMsg = ex.Message.ToString();
                return false;
            }
            catch (Exception ex)
            {
                errMsg = ex.Message.ToString();
                return false;
            }

            // Clears attributes such as read-only on the settings file after a successful load.
            File.SetAttributes(xmlFileName, FileAttributes.Normal);
            // Reads only the appSettings element directly under the root; comments and text
            // between entries are skipped below.
            foreach (XmlNode node in xmlDoc.DocumentElement.SelectSingleNode("appSettings").ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                {
                    continue;
                }
                // Every element child of appSettings must carry both "key" and "value" attributes.
                string key = node.Attributes["key"].Value.ToString();
                string value = node.Attributes["value"].Value.ToString();
                if (!m_Setting.ContainsKey(key))
                {
                    m_Setting.Add(key, value);
                }
            }
            return true;
        }

        public static string FTPTargetFolder
        {
            get
            {
                // Comes from the resources, not from the XML file, so it is the same on every
                // load.
                return string.Format(Resource.IDS_FTP_DEFAULT_FOLDER);
            }
        }

        public static string HostName
        {
            get
            {
                if (m_Setting.ContainsKey(m_HostName))
                {
                    return m_Setting[m_HostName].ToString();
                }
                return string.Empty;
            }
        }

        public static string UserName
        {
            get
            {
                if (m_Setting.ContainsKey(m_UserName))
                {
                    return m_Setting[m_UserName].ToString();
                }
                return string.Empty;
            }
        }

        public static string Passwrod
        {
            get
            {
                if (m_Setting.ContainsKey(m_Password))
                {
                    // The stored value goes through FTPHelper.DecryptPassword before it is
                    // returned.
                    return FTPHelper.DecryptPassword(m_Setting[m_Password].ToString());
                }
                return string.Empty;
            }
        }

        public static string TechSupportMail
        {
            get
            {
                if (m_Setting.ContainsKey(m_TechSupportMail))
                {
                    return m_Setting[m_TechSupportMail].ToString();
                }
                return string.Empty;
            }
        }

        public static string ZipFileName
        {
            get
            {
                if (m_Setting.ContainsKey(m_ZipFileName))
                {
                    return m_Setting[m_ZipFileName].ToString();
                }
                return string.Empty;
            }
        }

        public static double MaxMailCapacity
        {
            get
            {
                try
                {
                    if (m_Setting.ContainsKey(m_MaxMailCapacity))
                    {
                        // The value is parsed with the current culture. A value that fails to
                        // convert yields 0 through the catch, the same as a missing key, and
                        // SendFile then treats 0 as the mail limit.
                        return Convert.ToDouble(m_Setting[m_MaxMailCapacity]);
                    }
                    return 0;
                }
                catch { }
                return 0;
            }
        }
    }
}
