using System;
using Microsoft.Win32;

namespace ZenraFen.RegistryUtils
{
/// <summary>
/// Holds one registry value as a name, text and an integer type code.
/// </summary>
class keyValue
    {
        //attributes
        private string _strName = "";
        private string _strValue = "";
        private int _nType = 0;

        //constructor
        public keyValue() { }

        //
        //Function: setKeyValue
        //
        //Purpose:
        //  Set the key Values
        //Args:
        //  strName = name of key
        //  strValue = value of key
        //  nType = type of key
        //
        public void setKeyValue(string strName, string strValue, int nType)
        {
            _strName = strName;
            _strValue = strValue;
            _nType = nType;
        }

        //
        //Function: getName
        //
        //Purpose: 
        //  returns the value of _strName
        //Args:
        //  n/a
        //
        public string getName()
        {
            return _strName;
        }

        //
        //Function: getValue
        //
        //Purpose:
        //  returns the value of _strValue
        //Args:
        //  n/a
        //
        public string getValue()
        {
            return _strValue;
        }

        //
        //Function: getType
        //
        //Purpose:
        //  returns the value of _nType
        //Args:
        //  n/a
        //
        public int getType()
        {
            return _nType;
        }
    }

    public class RegistryUtils
    {
        //
        //Function: ExportRegistryToXml
        //
        //Purpose:
        //  exports the system registry on the local machine to XML
        //
        //Args:
        //  Required
        //  xmlPath = file path to store registry file
        //  regPath = Registry path to save.  
        //            Valid: Registry Hive and full key path
        //                 Default path = "HKEY_LOCAL_MACHINE\Software"
        //            Invalid: Relative key path and no Registry Hive
        //           
        public static bool ExportRegistryToXml(string regPath, string xmlPath)
        {
            // validate we are saving XML
            if (string.IsNullOrEmpty(xmlPath))
                return false;

            // make sure that key actual exists
            if (xmlRegistry.keyExists(regPath) == false)
                return false;

            xmlWriter xmlw = null;
            try
            {
                //create the xml writer object
                xmlw = new xmlWriter();
                xmlRegistry xmlRg = new xmlRegistry();

                //open xml file
                xmlw.open(xmlPath);

                //create the registry node
                xmlElement reg = new xmlElement("registry");

                // define the root node
                reg.write(xmlw, 1, false, true);

                // write XML of Regsitry objects
                xmlRg.saveAsXml(xmlw, false, regPath, "");

                // close the registry object
                reg.writeClosingTag(xmlw, -1, false, true);
            }
            catch
            {
                return false;
            }
            finally
            {
                // The writer is closed even when an export step throws, so the output file handle
                // is released.
                if (xmlw!=null)
                    xmlw.close();
            } // close and dispose our connection to the XML doc

            return true;
        }

        //
        //Function: ImportRegistryFromXml
        //
        //Purpose:
        //  Imports the system registry on the local machine from XML
        //
        //Args:
        //  xmlPath = file path to store registry file
        //
        public static bool ImportRegistryFromXml(string xmlPath)
        {
            // validate we are saving XML
            if (String.IsNullOrEmpty(xmlPath))
                return false;

            // Returns the result of loadAsXml as-is. The xmlPath check is the only validation done
            // here.
            xmlReader xmlr  = new xmlReader();
            xmlRegistry xmlRg = new xmlRegistry();

            // attempt to read values
            return xmlRg.loadAsXml(xmlr, xmlPath);
        }
    }
}
