using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using JalreTix;

namespace CDSAPI
{
    /// <summary>
    /// This class represents a device discovered by CDS and 
    /// holds both static data and methods to manipulate that data
    /// static data consists of EntityTable, ModuleTable,
    /// cat OS/IOS version, isFabricSwitch, Chassis table, 
    /// AttachedDevices are a dictionary (as children of "Containment")
    /// </summary>
    public class CDSDevice
    {
        /// <summary>
        /// private member variables
        /// </summary>
        string m_PartyID;
        string m_PartyIP;  //bug 15253
        string m_CatalogNum;
        Dictionary<string, Dictionary<string, string>> m_attributes;
        Dictionary<string, CDSDevice> m_AttachedDevices;
        Dictionary<string, CDSDevice> m_Software;

        /// <summary>
        /// Every device starts as its own root; AddChild re-points each new child's root to the
        /// parent's root, so all descendants share one root.
        /// </summary>
        CDSDevice m_root;  //root device in the tree
        int m_Quantity;

        bool m_bErrorDevice;

        /// <summary>
        /// constructor for creating attached devices
        /// </summary>
        public CDSDevice()
        {
            m_attributes = new Dictionary<string, Dictionary<string,string>>();
            m_AttachedDevices = new Dictionary<string, CDSDevice>();
            m_Software = new Dictionary<string, CDSDevice>();
            m_root = this;
            m_Quantity = 1;
        }

        /// <summary>
        /// constructor that creates root device
        /// </summary>
        /// <param name="PartyId">deviceId</param>
        public CDSDevice(string PartyId)
            : this()
        {
            m_PartyID = PartyId;
        }

        /// <summary>
        /// bug 15253
        /// partyId and IP should be used to identify a device, because Cisco suggests us to take care of duplicate IP addresses, e.g. 10.0.0.1 can exist in many different VPNs
        /// </summary>
        public CDSDevice(string PartyId, string partyIp)
            : this(PartyId)
        {
            m_PartyIP = partyIp;
        }

        /// <summary>
        /// Returns the value of the given attribute of the device
        /// </summary>
        /// <param name="attrName"></param>
        /// <returns>The base implementation returns null</returns>
        public virtual string GetAttrVal(String attrName)
        {
            return null;
        }

        /// <summary>
        /// Virtual support to get category live
        /// </summary>
        public virtual String GetCategory()
        {
            return null;
        }

        public virtual int GetPorts(bool recursive)
        {
            return 0;
        }

        public virtual string GetPartNumber()
        {
            return null;
        }

        /// <summary>
        /// Sets an attribute with the given attribute name and attribute value for the cds device
        /// </summary>
        /// <param name="GroupName">The SNMP group to which the attribute belongs e.g. All attributes starting with oid="1.3.6.1.2.1.47.1.1.1.1" belong to the "Entity Table" attribute group</param>
        /// <param name="AttrName">The attribute name which has "sysName" value fetched as attribute name "sysName" from device with partyId "DeviceId"</param>
        /// <param name="AttrVal">The attribute value which has value fetched as attribute value "deviceNM" from device with partyId "DeviceId"</param>
        public void SetLocalAttrVal(string GroupName, string AttrName, string AttrVal)
        {
            // Null or empty values are never stored, so an attribute cannot be cleared through
            // this method.
            if(string.IsNullOrEmpty(AttrVal))
                return;
            // Only an exact empty group name maps to "General"; a null group name is not remapped
            // and fails at the dictionary lookup.
            if (GroupName== string.Empty)
            {
                GroupName = "General";
            }
            Dictionary<string, string> attrGroup = GetLocalAttrGroup(GroupName);
            if (attrGroup == null)
            {
                attrGroup = new Dictionary<string, string>();
                m_attributes[GroupName] = attrGroup;
            }
            attrGroup[AttrName] = AttrVal;
        }

        /// <summary>
        /// Returns an attribute value for the given partyId  
        /// </summary>
        /// <param name="GroupName">The SNMP group to which the attribute belongs e.g. All attributes starting with oid="1.3.6.1.2.1.47.1.1.1.1" belong to the "Entity Table" attribute group</param>
        /// <param name="AttrName">The attribute name which has "sysName" value fetched as attribute name "sysName" from device with partyId "DeviceId"</param>
        /// <returns>Returns the attribute value for the attribute name AttrName under the group GroupName previously set through SetLocalAttrVal</returns>
        public virtual string GetLocalAttrVal(string GroupName, string AttrName)
        {
            if (GroupName == string.Empty)
            {
                GroupName = "General";
            }
            Dictionary<string, string> attrGroup = GetLocalAttrGroup(GroupName);
            // Three outcomes tell callers apart: null means the group is missing, empty means the
            // group exists without this name, otherwise the stored value.
            if (attrGroup == null)
                return null;
            if (!attrGroup.ContainsKey(AttrName))
                return String.Empty;
            return attrGroup[AttrName];
        }

        /// <summary>
        /// Returns the dictionary of attribute values under the given group for the device
        /// </summary>
        /// <param name="GroupName">The SNMP group to which an attribute belongs e.g. All attributes starting with oid="1.3.6.1.2.1.47.1.1.1.1" belong to the "Entity Table" attribute group</param>
        /// <returns>Returns the dictionary of attribute values under the given group</returns>
        public virtual Dictionary<string, string> GetLocalAttrGroup(string GroupName)
        {
            if (!m_attributes.ContainsKey(GroupName))
                return null;
            return m_attributes[GroupName];
        }

        /// <summary>
        /// The PartyId of the device 
        /// </summary>
        public string PartyId
        {
            get { return m_PartyID; }
        }


        /// <summary>
        /// Gets the child of the root
        /// </summary>
        /// <param name="catalogNum">Catalog number of the child</param>
        /// <returns>Returns the child device of the device identified with catalog number (part number in the containment table). Returns null if the device with the given catalog number does not exist</returns>
        public virtual CDSDevice GetChild(string catalogNum)
        {
            if (string.IsNullOrEmpty(catalogNum))
                return null;

            // Only this device's own dictionary is searched; children added through a non-root
            // device live in the root's dictionary.
            if (!m_AttachedDevices.ContainsKey(catalogNum))
                return null;

            return m_AttachedDevices[catalogNum];
        }

        /// <summary>
        /// the list of children in the tree rooted at this device
        /// </summary>
        public Dictionary<string, CDSDevice> AttachedDevices
        {
            get { return m_AttachedDevices; }
        }

        /// <summary>
        /// the list of software installed
        /// </summary>
        public Dictionary<string, CDSDevice> SoftwareInstalled
        {
            get { return m_Software; }
        }

        private CDSDevice Root
        {
            get { return m_root; }
            set { m_root = value; }
        }

        /// <summary>
        /// catalog number
        /// </summary>
        public string CatalogNum
        {
            get { return m_CatalogNum; }
            set { m_CatalogNum = value; }
        }

        /// <summary>
        /// quantity 
        /// </summary>
        public int Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; }
        }

        public bool ErrorDevice
        {
            get { return m_bErrorDevice; }
            set { m_bErrorDevice = value; }
        }

        /// <summary>
        /// Adds a new child to the containment tree
        /// </summary>
        /// <param name="catalogNum">The part number of the device in "Containment Table" e.g. The part number of the device at device ID in the tree represented for devices discovered in demo5_REL4_0_SP3_testingOnly is "WS-C6509-E"</param>
        /// <param name="bDuplicateIfExists">true if a new child with catalog num is to be added to the Containment tree even if there already exists a previous child with the same catalog num, otherwise false</param>
        /// <returns>The child that is added </returns>
        public virtual CDSDevice AddChild(string catalogNum, bool bDuplicateIfExists)
        {
            // A null catalog number returns null; an empty one is accepted and stored like any
            // other key.
            if (catalogNum == null)
                return null;

            //add to the flattened list
            CDSDevice root = Root;
            // Children are always stored in the root's dictionary, not this device's, so the
            // containment tree is kept as one flat list keyed by catalog number and a catalog
            // number appears at most once.
            if (!root.m_AttachedDevices.ContainsKey(catalogNum))
            {
                CDSDevice child = new CDSDevice();
                root.m_AttachedDevices[catalogNum] = child;
                child.CatalogNum  = catalogNum;
                child.Root = root;

                return child;
            }
            else
            {
                CDSDevice child = root.m_AttachedDevices[catalogNum];
                // An existing entry is returned either way; with bDuplicateIfExists the same child
                // object just counts one more unit, e.g. adding "X" three times with true gives
                // one child with Quantity 3.
                if (bDuplicateIfExists)
                    child.Quantity++;
                return child;
            }
        }

        public virtual CDSDevice GetSoftware(string softwareVersion, string softwareType)
        {
            
            if (!m_Software.ContainsKey(softwareVersion))
                return null;

            return m_Software[softwareVersion];
        }

        public virtual CDSDevice AddSoftware(string softwareVersion, string softwareType, string softwareName)
        {
            if (softwareVersion == null)
                return null;

            
            // Keyed by version only: a second call with the same version but a different type or
            // name returns the first entry unchanged.
            if (m_Software.ContainsKey(softwareVersion))
            {
                //Bug 18067: the same software is not added twice for the same device
                return m_Software[softwareVersion];
            }
            else
            {
                CDSDevice child = new CDSDevice();
                child.CatalogNum = softwareVersion;
                // Empty type or name is skipped here; a null one still reaches SetLocalAttrVal,
                // which drops null values anyway.
                if (softwareType != string.Empty)
                {
                    child.SetLocalAttrVal("", "softwareType", softwareType);
                }
                if (softwareName != string.Empty)
                {
                    child.SetLocalAttrVal("", "softwareName", softwareName);
                }
                m_Software[softwareVersion] = child;

                return child;
            }
        }

        /// <summary>
        /// Prepares the XML for the device and its attached child devices given the collected XML values.
        /// </summary>
        /// <param name="cliCommands">Dictionary of cli commads that are specified for additional data collection, cli name and command string. </param>
        /// <param name="outputXml">The XmlDocument collected by SNMPEngine.SNMPWalk()</param>
        /// <param name="time">time in milliseconds at which this object was collected</param>
        /// <param name="refCounter">Failed (or partial) XML reference number</param>
        /// <returns></returns>
        public bool CreateXML(Dictionary<string, string> cliCommands, XmlDocument outputXml, long time, ref int refCounter)
        {
            #region DEVICE COLLECTION
            
            XmlNode collectionNode;
            //  Add the device to the device collection node
            collectionNode = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_HEADER_COLLECTION, (object)null), outputXml.DocumentElement.NamespaceURI);
            outputXml.DocumentElement.AppendChild(collectionNode);

            //Add the ID node 
            XmlNode ID = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_PARTY_DEVICE_ID, (object)null), outputXml.DocumentElement.NamespaceURI);
            ID.InnerText = m_PartyID;
            collectionNode.AppendChild(ID);

            // bug 15253
            if(!string.IsNullOrEmpty(m_PartyIP))
            {
                XmlNode PartyIP = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_PARTY_DEVICE_IP, (object)null), outputXml.DocumentElement.NamespaceURI);
                PartyIP.InnerText = m_PartyIP;
                collectionNode.AppendChild(PartyIP);
            }

            XmlNode Time = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_TIME, (object)null), outputXml.DocumentElement.NamespaceURI);
            Time.InnerText = time.ToString(); 
            collectionNode.AppendChild(Time);


            // Category, ports, serial, part number and host name are read from the root, while the
            // SNMP tables and CLI output below are read from this device.
            string catName = Root.GetCategory();
            if(!string.IsNullOrEmpty(catName))
            {
                XmlNode deviceType = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_DEVICE_TYPE, (object)null), outputXml.DocumentElement.NamespaceURI);
                deviceType.InnerText = catName;
                collectionNode.AppendChild(deviceType);
            }

            {
                bool bRecursiveCountPort = CDSEngine.CurrentEngine.RecursiveCountPort != 0;
                // An int always gives a non-empty string, so the port count element is always
                // written, including "0".
                string ports = Root.GetPorts(bRecursiveCountPort).ToString(); //5.0 
                if (!string.IsNullOrEmpty(ports))
                {
                    XmlNode portCount = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_PORT_COUNT, (object)null), outputXml.DocumentElement.NamespaceURI);
                    portCount.InnerText = ports;
                    collectionNode.AppendChild(portCount);
                }
            }
  
            string serialNum = Root.GetAttrVal("Serial Number");
            if(!string.IsNullOrEmpty(serialNum))
            {
                XmlNode sn = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_SERIAL_NUMBER, (object)null), outputXml.DocumentElement.NamespaceURI);   //Serial Number
                sn.InnerText = serialNum;
                collectionNode.AppendChild(sn);
            }

            string partNum = Root.GetPartNumber();
            if(!string.IsNullOrEmpty(partNum))
            {
                XmlNode pn = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_PART_NUMBER, (object)null), outputXml.DocumentElement.NamespaceURI);           //Part Number
                pn.InnerText = partNum;
                collectionNode.AppendChild(pn);
            }

            string sysName = Root.GetAttrVal("SysName");
            if (!string.IsNullOrEmpty(sysName))
            {
                XmlNode hostName = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.ID_PARTY_DEVICE_HOST_NAME, (object)null), outputXml.DocumentElement.NamespaceURI);           //Bug 19035: Change SymbolicName=sysName to HostName node
                hostName.InnerText = sysName;
                collectionNode.AppendChild(hostName);
            }
            #endregion

            
            #region SNMP
            // Add entity SNMP node
            XmlNode MIB;
            MIB = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_SNMP, (object)null), outputXml.DocumentElement.NamespaceURI);
            collectionNode.AppendChild(MIB);

            XmlNode table1 = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_TABLE, (object)null), outputXml.DocumentElement.NamespaceURI);
            MIB.AppendChild(table1);

            #region ENTITY TABLE
            // The base GetAttrVal returns null, so the Equals check below throws unless a derived
            // class returns a string for each table attribute.
            string strENTITY_TABLE = GetAttrVal(String.Format(Resource.IDS_ENTITY_TABLE, (object)null));
            string tblGridPath1 = GetGridPath() + "Entity table.XML";
            // A table whose grid file is missing still leaves an empty SNMP and table node pair in
            // the output.
            if (File.Exists(tblGridPath1))
            {
                if (!strENTITY_TABLE.Equals(String.Empty))
                {
                    AddTable("1.3.6.1.2.1.47.1.1.1", outputXml, table1, strENTITY_TABLE, tblGridPath1);
                }
                else
                {
                    AddTable("1.3.6.1.2.1.47.1.1.1", outputXml, table1, tblGridPath1);
                }
            }
            #endregion

            // Add Module SNMP node
            MIB = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_SNMP, (object)null), outputXml.DocumentElement.NamespaceURI);
            collectionNode.AppendChild(MIB);

            XmlNode table2 = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_TABLE, (object)null), outputXml.DocumentElement.NamespaceURI);
            MIB.AppendChild(table2);

            #region MODULE TABLE
            string strMODULE_TABLE = GetAttrVal(String.Format(Resource.IDS_MODULE_TABLE, (object)null));
            string tblGridPath2 = GetGridPath() + "Module table.XML";
            if (File.Exists(tblGridPath2))
            {
                if (!strMODULE_TABLE.Equals(String.Empty))
                {
                    AddTable("1.3.6.1.4.1.9.5.1.3.1", outputXml, table2, strMODULE_TABLE, tblGridPath2);
                }
                else
                {
                    AddTable("1.3.6.1.4.1.9.5.1.3.1", outputXml, table2, tblGridPath2);
                }
            }
            #endregion

            // Add card SNMP node
            MIB = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_SNMP, (object)null), outputXml.DocumentElement.NamespaceURI);
            collectionNode.AppendChild(MIB);

            XmlNode table3 = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_TABLE, (object)null), outputXml.DocumentElement.NamespaceURI);
            MIB.AppendChild(table3);

            #region CARD TABLE
            string strCARD_TABLE = GetAttrVal(String.Format(Resource.IDS_CARD_TABLE, (object)null));
            string tblGridPath3 = GetGridPath() + "Card table.XML";
            if (File.Exists(tblGridPath3))
            {

                if (!strCARD_TABLE.Equals(String.Empty))
                {
                    AddTable("1.3.6.1.4.1.9.3.6.11", outputXml, table3, strCARD_TABLE, tblGridPath3);
                }
                else
                {
                    AddTable("1.3.6.1.4.1.9.3.6.11", outputXml, table3, tblGridPath3);
                }
             }
            #endregion

            // CLI nodes are placed between the card and chassis SNMP nodes, so the element order
            // in the output follows this call position.
            CreateCLINodes(outputXml, collectionNode, cliCommands);

            // Add Chassis SNMP node
            MIB = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_SNMP, (object)null), outputXml.DocumentElement.NamespaceURI);
            collectionNode.AppendChild(MIB);

            XmlNode table4 = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_TABLE, (object)null), outputXml.DocumentElement.NamespaceURI);
            MIB.AppendChild(table4);

            #region CHASSIS TABLE
            string tblGridPath4 = GetGridPath() + "Chassis table.XML";
            string strCHASSIS_TABLE = GetAttrVal(String.Format(Resource.IDS_CHASSIS_TABLE, (object)null));
            if (File.Exists(tblGridPath4))
            {
                if (!strCHASSIS_TABLE.Equals(String.Empty))
                {
                    AddTable("1.3.6.1.4.1.9.3.6", outputXml, table4, strCHASSIS_TABLE, tblGridPath4);
                }
                else
                {
                    AddTable("1.3.6.1.4.1.9.3.6", outputXml, table4, tblGridPath4);
                }
            }
            #endregion

            // Add Chassis I SNMP node
            MIB = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_SNMP, (object)null), outputXml.DocumentElement.NamespaceURI);
            collectionNode.AppendChild(MIB);

            XmlNode table5 = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_TABLE, (object)null), outputXml.DocumentElement.NamespaceURI);
            MIB.AppendChild(table5);

            #region NEW CHASSIS TABLE
            string tblGridPath5 = GetGridPath() + "ChassisGrp table.XML";
            string strChassisGrp_TABLE = GetAttrVal(String.Format(Resource.IDS_CHASSIS_GRP_TABLE, (object)null));
            if (File.Exists(tblGridPath5))
            {
                if (!strChassisGrp_TABLE.Equals(String.Empty))
                {
                    // The ChassisGrp table writes its OID and columns into the SNMP node itself,
                    // so table5 stays empty.
                    AddTable("1.3.6.1.4.1.9.5.1.2", outputXml, MIB, strChassisGrp_TABLE, tblGridPath5);
                }
                else
                {
                    AddTable("1.3.6.1.4.1.9.5.1.2", outputXml, MIB, tblGridPath5);
                }
            }
            #endregion

            // Add system SNMP node
            MIB = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_SNMP, (object)null), outputXml.DocumentElement.NamespaceURI);
            collectionNode.AppendChild(MIB);

            XmlNode table6 = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_TABLE, (object)null), outputXml.DocumentElement.NamespaceURI);
            MIB.AppendChild(table6);

            #region SYSTEM TABLE
            string sysDescr = GetAttrVal(String.Format(Resource.IDS_SYS_DESCR, (object)null));
            string sysObjectId = GetAttrVal(String.Format(Resource.IDS_SYS_OBJ_ID, (object)null));
            XmlNode OID;
            OID = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_OID, (object)null), outputXml.DocumentElement.NamespaceURI);
            OID.InnerText = "1.3.6.1.2.1.1";
            table6.AppendChild(OID);
            // System values are written even when null or empty; they appear as value elements
            // with index "0".
            AddSystemTable(outputXml, table6, "1.3.6.1.2.1.1.1", sysDescr);
            AddSystemTable(outputXml, table6, "1.3.6.1.2.1.1.2", sysObjectId);
            #endregion

             // The counter is incremented exactly once per call and the method always returns
             // true; exceptions are not caught here.
             refCounter++;
            #endregion
            return true;
        }

        /// <summary>
        /// Processes the "show config" output that may contain password keys. Checks for these key words and replaces these with a '*'
        /// </summary>
        /// <param name="outputXml">Collected XML for the device.</param>
        /// <param name="collectionNode">Collection node of the device to which the CLI nodes are added.</param>
        /// <param name="cliCommands">Commands.</param>
        private void CreateCLINodes(XmlDocument outputXml, XmlNode collectionNode, Dictionary<string, string> cliCommands)
        {
            foreach (KeyValuePair<string, string> kvp in cliCommands)
            {
                string cliOutput = GetAttrVal(kvp.Key);
                if (cliOutput != null && !cliOutput.Equals(String.Empty))
                {
                    //Check for password keywords in "show config" CLI command output. Replaces these keywords with '*'.
                    if (kvp.Value.Equals("show config") || kvp.Value.Equals("show running-config"))
                        CDSEngine.CurrentEngine.HidePasswords(cliOutput, ref cliOutput);
                    
                    //Add CLI command node.
                    XmlNode cliNode = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_CLI, (object)null), outputXml.DocumentElement.NamespaceURI);
                    collectionNode.AppendChild(cliNode);

                    //Add Command node.
                    XmlNode commands = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_CLI_COMMAND, (object)null), outputXml.DocumentElement.NamespaceURI);
                    commands.InnerText = kvp.Value;
                    cliNode.AppendChild(commands);

                    //Add Value node and Append CLI command output.
                    XmlNode value = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_VALUE, (object)null), outputXml.DocumentElement.NamespaceURI);
                    cliNode.AppendChild(value);
                    // CDATA keeps the raw command output unescaped in the XML.
                    XmlCDataSection cdata = outputXml.CreateCDataSection(cliOutput);
                    value.AppendChild(cdata);
                }
            }
        }

        /// <summary>
        /// Takes a standard (for now) table XML and creates the table node to be placed in outputXml
        /// </summary>
        /// <param name="oidStr">string specifying the OID of the table</param>
        /// <param name="outputXml">XML that the given table will be added to</param>
        /// <param name="tableNode">the table node (that's to be added to the output XML) already in there</param>
        /// <param name="TblStr">string containing the XML contents of the table of the current device</param>
        /// <param name="tblGridPath">file path string for the gridXML to be used for the current device's series</param>
        static private void AddTable(string oidStr, XmlDocument outputXml, XmlNode tableNode, string TblStr,  string tblGridPath)
        {
            //Make a node list of all rows in the table
            XmlDocument tableGrid = new XmlDocument();
            tableGrid.LoadXml(TblStr);
            // Get the list of row elements contained by the entity table xml
            XmlNodeList rowNodes = tableGrid.GetElementsByTagName(String.Format(Resource.IDS_ROW_ELEM, (object)null));

            XmlDocument gridXml = new XmlDocument();
            gridXml.Load(tblGridPath);
            XmlNodeList columnNodes = gridXml.GetElementsByTagName(String.Format(Resource.IDS_COLUMN, (object)null));
            // GetElementsByTagName returns an empty list instead of null, so a grid file with no
            // columns still writes the table OID and the padded first column.
            if (columnNodes == null)
                return;

            //Add table oid
            XmlNode tmpNode = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_OID, (object)null), outputXml.DocumentElement.NamespaceURI);
            tmpNode.InnerText = oidStr;
            tableNode.AppendChild(tmpNode);

            bool has1stColumn = false;
            foreach (XmlNode colNode in columnNodes)
            {
                //Add column node
                XmlNode column = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_COLUMN, (object)null), outputXml.DocumentElement.NamespaceURI);
                tableNode.AppendChild(column);

                // Each grid column must carry both attributes, otherwise the Value access throws.
                string oidNamePart = colNode.Attributes[String.Format(Resource.IDS_OID, (object)null).ToLower()].Value;
                string attrNameInTbl = colNode.Attributes[String.Format(Resource.IDS_ATTR_NAME, (object)null)].Value;

                if (oidNamePart.Equals("1"))
                    has1stColumn = true;

                //Add field name column oid
                XmlNode fldColOID = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_OID, (object)null), outputXml.DocumentElement.NamespaceURI);
                // Column OIDs follow table OID + ".1." + column number, e.g.
                // "1.3.6.1.2.1.47.1.1.1" with column "2" gives "1.3.6.1.2.1.47.1.1.1.1.2".
                fldColOID.InnerText = oidStr + ".1." + oidNamePart;
                // The column is already in the table, so this append moves it to the end again and
                // leaves the order unchanged.
                tableNode.AppendChild(column);
                column.AppendChild(fldColOID);

                //Add the fields of all rows under this column
                foreach (XmlNode rowNode in rowNodes)
                {
                    // Reset for each row so a row without an instance-id attribute reports index
                    // "0".
                    string index = "0";
                    string attrVal = GetRowElemAttrVal(rowNode, attrNameInTbl, ref index);
                    // Rows with no value for this column produce no value element, so columns can
                    // have different numbers of values.
                    if (!string.IsNullOrEmpty(attrVal))
                    {
                        XmlNode value = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_VALUE, (object)null), outputXml.DocumentElement.NamespaceURI);
                        XmlAttribute indexAttr = outputXml.CreateAttribute(String.Format(Resource.IDS_INDEX, (object)null));
                        indexAttr.Value = index;
                        value.Attributes.Append(indexAttr);
                        XmlCDataSection cdata = outputXml.CreateCDataSection(attrVal);
                        value.AppendChild(cdata);
                        column.AppendChild(value);
                    }
                }
            }

            //make sure 1st column exists
            if (!has1stColumn)
            {
                XmlNode colNode = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_COLUMN, (object)null), outputXml.DocumentElement.NamespaceURI);

                //Add field name column oid
                XmlNode fldColOID = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_OID, (object)null), outputXml.DocumentElement.NamespaceURI);
                fldColOID.InnerText = oidStr + ".1.1";
                colNode.AppendChild(fldColOID);

                tableNode.AppendChild(colNode);
            }
        }

        /// <summary>
        /// Takes the table xml and creates the table node to be placed in outputXml
        /// </summary>
        /// <param name="oidStr">table OID</param>
        /// <param name="outputXml">XML in which table node to be added</param>
        /// <param name="tableNode">table node to be added to outputXml</param>
        /// <param name="tblGridPath">Path where the gridXml located in the file system</param>
        static private void AddTable(string oidStr, XmlDocument outputXml, XmlNode tableNode, string tblGridPath)
        {
            XmlDocument gridXml = new XmlDocument();
            gridXml.Load(tblGridPath);

            XmlNodeList columnNodes = gridXml.GetElementsByTagName(String.Format(Resource.IDS_COLUMN, (object)null));

            if (columnNodes == null)
                return;

            //Add table oid
            XmlNode tmpNode = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_OID, (object)null), outputXml.DocumentElement.NamespaceURI);
            tmpNode.InnerText = oidStr;
            tableNode.AppendChild(tmpNode);

            bool has1stColumn = false;
            foreach (XmlNode colNode in columnNodes)
            {
                //Add column node
                XmlNode column = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_COLUMN, (object)null), outputXml.DocumentElement.NamespaceURI);
                tableNode.AppendChild(column);

                string oidNamePart = colNode.Attributes[String.Format(Resource.IDS_OID, (object)null).ToLower()].Value;
                string attrName = colNode.Attributes[String.Format(Resource.IDS_ATTR_NAME, (object)null)].Value;

                if (oidNamePart.Equals("1"))
                    has1stColumn = true;

                //Add field name column oid
                XmlNode fldColOID = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_OID, (object)null), outputXml.DocumentElement.NamespaceURI);
                fldColOID.InnerText = oidStr + ".1." + oidNamePart;
                tableNode.AppendChild(column);
                column.AppendChild(fldColOID);
            }

            //make sure 1st column exists
            if (!has1stColumn)
            {
                XmlNode colNode = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_COLUMN, (object)null), outputXml.DocumentElement.NamespaceURI);

                //Add field name column oid
                XmlNode fldColOID = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_OID, (object)null), outputXml.DocumentElement.NamespaceURI);
                fldColOID.InnerText = oidStr + ".1.1";
                colNode.AppendChild(fldColOID);

                tableNode.AppendChild(colNode);
            }

        }

        /// <summary>
        /// Takes the allMIB System Table Parameters and creates the table node to be placed in the outputXml
        /// </summary>
        /// <param name="outputXml">output XML string</param>
        /// <param name="tblNode">node to be added to the output XML</param>
        /// <param name="objIdStr">oid to be added for the table node</param>
        /// <param name="value">value to be added for the table node</param>
        static private void AddSystemTable(XmlDocument outputXml, XmlNode tblNode, string objIdStr, string value)
        {
            XmlNode column;
            XmlNode oidNode;
            XmlNode valueNode;
            column = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_COLUMN, (object)null), outputXml.DocumentElement.NamespaceURI);
            tblNode.AppendChild(column);
            oidNode = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_OID, (object)null), outputXml.DocumentElement.NamespaceURI);
            oidNode.InnerText = objIdStr;
            column.AppendChild(oidNode);
            valueNode = outputXml.CreateElement(outputXml.DocumentElement.Prefix, String.Format(Resource.IDS_VALUE, (object)null), outputXml.DocumentElement.NamespaceURI);
            XmlAttribute indexAttr;
            indexAttr = outputXml.CreateAttribute(String.Format(Resource.IDS_INDEX, (object)null));
            indexAttr.Value = "0";
            valueNode.Attributes.Append(indexAttr);
            column.AppendChild(valueNode);
            XmlCDataSection cdata = outputXml.CreateCDataSection(value);
            valueNode.AppendChild(cdata);
        }

        /// <summary>
        /// Get  attribute value given the attribute name from the tblGrid XmlNode
        /// </summary>
        /// <param name="rowElem"></param>
        /// <param name="attrName"></param>
        static private string GetRowElemAttrVal(XmlNode rowElem, string attrName, ref string index)
        {
            // Get the list of value elements contained by the entity table xml
            XmlNodeList valueNodes = rowElem.ChildNodes;
            String attrValue = String.Empty;
            // Iterates the list of value elements
            foreach (XmlNode valueElm in valueNodes)
            {
                // Each value element must have the attribute-name attribute or this throws; the
                // last match wins if a name repeats in a row.
                if (valueElm.Attributes[String.Format(Resource.IDS_ATTR_NAME, (object)null)].Value.Equals(String.Format(Resource.IDS_INSTANCE_ID, (object)null)))
                    index = valueElm.Attributes[String.Format(Resource.IDS_ATTR_VAL, (object)null)].Value;
                if (valueElm.Attributes[String.Format(Resource.IDS_ATTR_NAME, (object)null)].Value.Equals(attrName))
                    attrValue = valueElm.Attributes[String.Format(Resource.IDS_ATTR_VAL, (object)null)].Value;
            }
            return attrValue;
        }

        public static string GetGridPath()
        {
            // CodeBase is a file URI; cutting at the last '/' leaves the folder with its trailing
            // slash.
            string fullDataUrl = Assembly.GetCallingAssembly().CodeBase;
            int iFinalEnd = fullDataUrl.LastIndexOf("/") + 1;
            string subFullPath = fullDataUrl.Substring(0, iFinalEnd);
            return (subFullPath.Substring(8) + String.Format(Resource.IDS_TABLE_GRID_PATH, (object)null));
        }
    }
}
