using System;
using System.Globalization;
using System.Linq;
using System.Xml;
using Microsoft.Win32;

namespace ZenraFen.RegistryUtils
{
    /// <summary>
    /// Saves a registry key with its values and subkeys as XML and loads such XML back:
    /// &lt;k name="..."&gt; per key (the top one named by its full path, nested ones by their own
    /// name) and &lt;v name="..." type="..." value="..."/&gt; per value, type being the
    /// RegistryValueKind number.
    /// </summary>
    class xmlRegistry
    {
        private const string KEY_TAG = "k";
        private const string VALUE_TAG = "v";

        //
        //Function: keyExists
        //
        //Purpose:
        //  true when regPath (hive and full key path) names an existing key
        //
        public static bool keyExists(string regPath)
        {
            using (RegistryKey key = openKey(regPath, false))
                return key != null;
        }

        //
        //Function: saveAsXml
        //
        //Purpose:
        //  Writes the key at strRegPath as a <k> element
        //Args:
        //  bValuesOnly = leave the subkeys out
        //  strRegPath = hive and full key path
        //  strKeyName = name written for the key; empty for the full path
        //
        public void saveAsXml(xmlWriter xmlw, bool bValuesOnly, string strRegPath, string strKeyName)
        {
            using (RegistryKey key = openKey(strRegPath, false))
            {
                if (key == null)
                    return;

                xmlElement k = new xmlElement(KEY_TAG);
                k.setAttribute("name", string.IsNullOrEmpty(strKeyName) ? strRegPath : strKeyName);
                k.write(xmlw, 1, false, true);

                foreach (string valueName in key.GetValueNames())
                {
                    keyValue kv = new keyValue();
                    RegistryValueKind kind = key.GetValueKind(valueName);
                    kv.setKeyValue(valueName, valueToString(key.GetValue(valueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames), kind), (int)kind);

                    xmlElement v = new xmlElement(VALUE_TAG);
                    v.setAttribute("name", kv.getName());
                    v.setAttribute("type", kv.getType().ToString(CultureInfo.InvariantCulture));
                    v.setAttribute("value", kv.getValue());
                    v.write(xmlw, 0, true, true);
                }

                if (!bValuesOnly)
                {
                    foreach (string subKeyName in key.GetSubKeyNames())
                        saveAsXml(xmlw, false, strRegPath + "\\" + subKeyName, subKeyName);
                }

                k.writeClosingTag(xmlw, -1, false, true);
            }
        }

        //
        //Function: loadAsXml
        //
        //Purpose:
        //  Creates the keys and sets the values held in the XML file; false when the file can't
        //  be read, is no registry file, or a key can't be written
        //
        public bool loadAsXml(xmlReader xmlr, string strXmlPath)
        {
            try
            {
                XmlElement root = xmlr.open(strXmlPath);
                if (root == null || root.Name != "registry")
                    return false;

                foreach (XmlElement k in root.ChildNodes.OfType<XmlElement>().Where(e => e.Name == KEY_TAG))
                {
                    if (!loadKey(k, k.GetAttribute("name")))
                        return false;
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private bool loadKey(XmlElement k, string strRegPath)
        {
            using (RegistryKey key = openKey(strRegPath, true))
            {
                if (key == null)
                    return false;

                foreach (XmlElement v in k.ChildNodes.OfType<XmlElement>().Where(e => e.Name == VALUE_TAG))
                {
                    keyValue kv = new keyValue();
                    kv.setKeyValue(v.GetAttribute("name"), v.GetAttribute("value"), int.Parse(v.GetAttribute("type"), CultureInfo.InvariantCulture));
                    RegistryValueKind kind = (RegistryValueKind)kv.getType();
                    key.SetValue(kv.getName(), stringToValue(kv.getValue(), kind), kind);
                }
            }

            foreach (XmlElement sub in k.ChildNodes.OfType<XmlElement>().Where(e => e.Name == KEY_TAG))
            {
                if (!loadKey(sub, strRegPath + "\\" + sub.GetAttribute("name")))
                    return false;
            }
            return true;
        }

        private static string valueToString(object value, RegistryValueKind kind)
        {
            switch (kind)
            {
                case RegistryValueKind.Binary:
                    return BitConverter.ToString((byte[])value).Replace("-", string.Empty);
                case RegistryValueKind.MultiString:
                    return string.Join("\n", (string[])value);
                default:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        private static object stringToValue(string text, RegistryValueKind kind)
        {
            switch (kind)
            {
                case RegistryValueKind.DWord:
                    return unchecked((int)long.Parse(text, CultureInfo.InvariantCulture));
                case RegistryValueKind.QWord:
                    return long.Parse(text, CultureInfo.InvariantCulture);
                case RegistryValueKind.Binary:
                    return Enumerable.Range(0, text.Length / 2).Select(i => Convert.ToByte(text.Substring(2 * i, 2), 16)).ToArray();
                case RegistryValueKind.MultiString:
                    return text.Length == 0 ? new string[0] : text.Split('\n');
                default:
                    return text;
            }
        }

        // Opens (or, when bWritable, creates) the key named by hive and full key path; null for a hive alone.
        private static RegistryKey openKey(string regPath, bool bWritable)
        {
            if (string.IsNullOrEmpty(regPath))
                return null;

            int pos = regPath.IndexOf('\\');
            string hive = pos < 0 ? regPath : regPath.Substring(0, pos);
            string subPath = pos < 0 ? string.Empty : regPath.Substring(pos + 1).Trim('\\');

            RegistryKey root;
            switch (hive.ToUpperInvariant())
            {
                case "HKEY_CURRENT_USER": case "HKCU": root = Registry.CurrentUser; break;
                case "HKEY_LOCAL_MACHINE": case "HKLM": root = Registry.LocalMachine; break;
                case "HKEY_CLASSES_ROOT": case "HKCR": root = Registry.ClassesRoot; break;
                case "HKEY_USERS": case "HKU": root = Registry.Users; break;
                case "HKEY_CURRENT_CONFIG": case "HKCC": root = Registry.CurrentConfig; break;
                default: return null;
            }

            if (subPath.Length == 0)
                return null;
            try
            {
                return bWritable ? root.CreateSubKey(subPath) : root.OpenSubKey(subPath, false);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
