using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text.RegularExpressions;
using NreAPI;
using ElterixAPI;

/// <summary>
/// This class should be used for parsing cli data
/// </summary>
/// 

namespace EADCLI
{
	/// <summary>
	/// Parser for the CLI data of a device.
	/// </summary>
	public class CLIParser
	{
		#region variables
		//holds CLI for dev.
		static readonly List<string> m_AttrList;
		#endregion variables

		#region constructor
        /// <summary>
        /// The order matters. ParseDiag tests longer names such as WIC slot, chassis serial and FRU
        /// part before the shorter ones they contain. Each line is consumed by the first name that
        /// matches it, so a short name would otherwise capture the line first.
        /// </summary>
        static CLIParser()
        {
            m_AttrList = new List<string>();
            m_AttrList.Add(String.Format(Resource.IDS_WIC_SLOT_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_SLOT_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_CHASSIS_SERIAL_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_TOP_ASSY_PART_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_PROD_FRU_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_PROD_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_FRU_PART_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_FAB_PART_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_PART_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_PCB_SERIAL_NUM));
            m_AttrList.Add(String.Format(Resource.IDS_SERIAL_NUM));
        }
		/// <summary>
		/// The instance holds no state. All attribute names are in the static list.
		/// </summary>
		public CLIParser()
		{
		}
		#endregion constructor

		#region methods
		#region parsing
        /// <summary>
        /// parses the cli text
        /// </summary>
        /// <param name="deviceIndex"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
		public static bool ParseCLIData(int deviceIndex, ref string errMsg)
		{
			// The null check after new can never be true, because new does not return null in C#.
			CLIParser ret;

			//creates the parser
			if ((ret = new CLIParser()) == null)
			{
				errMsg = "Error loading CLI parser";
				return false;
			}

			//create device 
			Device device;
			if ((device = Device.GetDevice(deviceIndex)) == null)
			{
				errMsg = "Device not found";
				return false;
			}

            //parse the ciscoTelePresence information
            ret.ParseCiscoTelePresenceInformation(device, ref errMsg);
            
			//call find value
			return (ret.FindValue(device, ref errMsg));
		}

        /// <summary>
        /// Parses the ciscoTelePresence information
        /// </summary>
        /// <param name="rootDevice"></param>
        /// <param name="errMsg"></param>
        private void ParseCiscoTelePresenceInformation(Device rootDevice, ref string errMsg)
        {
            //check if ciscoTelePresence
            NreAPI.Attribute sysObjIdAttr = rootDevice.GetAttribute("SysObjId");
            if (sysObjIdAttr == null)
                return;
            string object_ID = sysObjIdAttr.SafeValue.ToString().TrimStart('.');
            
            // Only devices whose SysObjId falls under this enterprise prefix are treated as
            // video-conferencing units. A leading dot is trimmed first so both forms of the id
            // match.
            if (object_ID.StartsWith("1.3.6.1.4.1.5596"))
            {
                // The upload flag is set even if the description is missing or does not match the
                // pattern below.
                rootDevice.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, "CDS Upload(y/n)", "Yes");
                string sysDesc = rootDevice.GetAttribute("SysDesc").SafeValue.ToString();
                // With no system description there are no unit details to read.
                if (sysDesc == "")
                {
                    return;
                }

                // The fields must appear in this order: SoftW, MCU, Date, S/N, BootSW, Board. Each
                // value is greedy and runs up to the whitespace before the next label, so a
                // description with a field missing or out of order matches nothing.
                Match m = Regex.Match(sysDesc, ".*SoftW:\\s*(?<Software>.*)\\s+MCU:\\s*(?<MCU>.*)\\s+Date:\\s*(?<Date>.*)\\s+S/N:\\s*(?<SN>.*)\\s+BootSW:\\s*(?<BootSW>.*)\\s+Board:\\s*(?<Board>.*).*");
                if (m.Success)
                {
                    if (m.Groups["SN"].Success)
                    {
                        rootDevice.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, "Serial Number", m.Groups["SN"].Value);
                    }
                    if (m.Groups["Software"].Success)
                    {
                        rootDevice.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, "Software", m.Groups["Software"].Value);
                    }
                    if (m.Groups["MCU"].Success)
                    {
                        rootDevice.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, "MCU", m.Groups["MCU"].Value);
                    }
                    if (m.Groups["Date"].Success)
                    {
                        rootDevice.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, "Date", m.Groups["Date"].Value);
                    }
                    if (m.Groups["BootSW"].Success)
                    {
                        rootDevice.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, "BootSW", m.Groups["BootSW"].Value);
                    }
                    if (m.Groups["Board"].Success)
                    {
                        rootDevice.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, "Board", m.Groups["Board"].Value);
                    }

                }
            }
        }

		/// <summary>
		/// finds the correct need for cli data
		/// </summary>
		/// <param name="device"></param>
		/// <param name="errMsg"></param>
		/// <returns></returns>
		public bool FindValue(Device device, ref string errMsg)
		{
			//get the attibute
			NreAPI.Attribute attr;
			// FindValue reads only the diag attribute, which holds the raw CLI inventory text.
			if ((attr = device.GetAttribute(String.Format(Resource.IDS_DIAG))) == null)
			{
				errMsg = "Attribute not found";
				return false;
			}
           
			//get the dev attr value
			string attrVal="";
            if ((attrVal = attr.SafeValue.ToString()).Equals(String.Empty))
			{
				errMsg = "Attribute value not found";
				return false;
			}

			//get the sons
			ElterixAPI.Collection sons = device.GetPhysicalSons(false);
			bool cardFound=false;
			// Software sons are ignored. If any hardware son exists, the tree is already built and
			// only its attributes are filled in. Otherwise the tree is built from the text.
			foreach(Device testDevice in sons)
			{
                if (!testDevice.PlatformType.Equals(Resource.IDS_SOFTWARE, StringComparison.InvariantCultureIgnoreCase))
				{
					cardFound = true;
					break;
				}
			}
			if (cardFound)
				return FindValueInternal(device, attrVal, ref errMsg);

			//build the device tree
			CLIDeviceTree deviceTree = new CLIDeviceTree(this);
			return deviceTree.BuildNodeFromCLI(device, attrVal, ref errMsg);
		}

		/// <summary>
		/// finds the correct need for cli data
		/// </summary>
		/// <param name="device"></param>
		/// <param name="errMsg"></param>
		/// <returns></returns>
		private bool FindValueInternal(Device device, string attrVal, ref string errMsg)
		{
			// Here an existing tree is matched against the text. In the CLIDeviceTree builder,
			// INDENT_SLOTS_TREE uses a different routine.
			string type = device.PlatformType;

			//now parse for type device
			switch (CLIServices.GetParsingType(attrVal))
			{
				case ParsingType.INDENT_SLOTS:
				case ParsingType.NO_INDENT_SLOTS:
				case ParsingType.INDENT_SLOTS_TREE:
				{
					ParseIndentSlotTree(device, attrVal, ref errMsg);
					break;
				}
				case ParsingType.INDENT_TREE:
				{
					ParseIndentTree(device, attrVal, ref errMsg);
					break;
				}
				case ParsingType.MULTI_INDENT:
				{
					ParseMultiIndent(device, attrVal, ref errMsg);
					break;
				}
				case ParsingType.NO_SLOTS:
				{
					ParseNoSlot(device, attrVal, ref errMsg);
					break;
				}
				// As in the builder, an unknown layout still returns true and reports only through
				// errMsg.
				case ParsingType.UNKNOWN:
				{
					errMsg = "Unable to parse value data.";
					break;
				}
			}

			return true;
		}

		/// <summary>
		/// parsing indent slot tree
		/// </summary>
		/// <param name="device"></param>
		/// <param name="diagSection"></param>
		/// <param name="errMsg"></param>
		/// <returns></returns>
		private void ParseIndentSlotTree(Device device, string diagSection, ref string errMsg)
		{
			if (diagSection.Equals(string.Empty))
				return;

			ElterixAPI.Collection sons = device.GetPhysicalSons(false);

			// Stacks are rejected as soon as a stack son is seen. Sons already handled in this
			// loop keep what was written to them.
			foreach(Device son in sons)
			{
				if (!son.PlatformType.Equals(Resource.IDS_SOFTWARE, StringComparison.InvariantCultureIgnoreCase))
				{
					if (son.PlatformType.ToLower().Contains(Resource.IDS_STACK.ToLower()))
					{
						errMsg = "Unable to parse data for stacks.";
						return;
					}

					NreAPI.Attribute sourceSlotAttr;
					
					// Sons with no source-slot attribute are skipped. They get no section and no
					// recursion.
					if ((sourceSlotAttr = son.GetAttribute(Resource.IDS_SOURCE_SLOT)) == null)
						continue;
					
					//build the section and remove from diag
					string sectionToparse = diagSection;

					if (!sourceSlotAttr.SafeValue.ToString().Equals(string.Empty))
					{
						//there was a slot attr 
						int slot=0;
						// The stored slot is one above the slot in the text, so subtract one. An
						// empty or non-numeric value leaves 0 and becomes -1, which is looked up
						// as a marker followed by "-1".
						Int32.TryParse(sourceSlotAttr.SafeValue.ToString(), out slot);
						slot--;
						sectionToparse = CLIServices.GetAttrValSection(diagSection, slot);	
					}
					

					// Drops the slot header line before parsing. If there is no line break,
					// IndexOf returns -1 and the +2 removes only the first character.
					if (!sectionToparse.Equals(string.Empty))
						ParseDiag(son, sectionToparse.Remove(0,sectionToparse.IndexOf("\r\n")+2).Trim(), ref errMsg);

					//rewrite diag section.
					//remove it from here now check it is there or not
					int index = diagSection.IndexOf(sectionToparse);
					// The son's section is removed before recursing into its own sons, so the same
					// card text is not matched again at that level.
					string newDiagSection=diagSection;
					if (index != -1)
						newDiagSection = diagSection.Remove(index, sectionToparse.Length);

					//and set parse indent
					ParseIndentSlotTree(son, newDiagSection,ref errMsg);
				}
			}
		}

		/// <summary>
		/// parsing indent tree
		/// </summary>
		/// <param name="device"></param>
		/// <param name="diagSection"></param>
		/// <param name="errMsg"></param>
		/// <returns></returns>
		private void ParseIndentTree(Device device, string diagSection, ref string errMsg)
		{
			//make sure has the data
			if (diagSection.Equals(string.Empty))
				return;

            // Only a chassis-type device has a chassis section split off. Other types get nothing
            // from this layout.
            if (device.PlatformType.Equals(Resource.IDS_CHASSIS, StringComparison.InvariantCultureIgnoreCase))
			{
				//get the chassis attr,val section
				string chassisAttrValSection = CLIServices.GetChassisAttrValSection(diagSection);

				//parse chassis part
				ParseDiag(device, chassisAttrValSection, ref errMsg);
			
				if (!diagSection.Equals(chassisAttrValSection))
				{
					//remove it from attr,val section
					string newSectionToParse = diagSection.Remove(0,chassisAttrValSection.Length);
					ParseIndentSlotTree(device, newSectionToParse, ref errMsg);
				}
			}
		}

		/// <summary>
		/// parsing multy indent parsing
		/// </summary>
		/// <param name="device"></param>
		/// <param name="diagSection"></param>
		/// <param name="errMsg"></param>
		/// <returns></returns>
		private void ParseMultiIndent(Device device, string diagSection, ref string errMsg)
		{
			//make sure has the data
			if (diagSection.Equals(string.Empty))
				return;

			string sectionToparse = String.Empty;
			string chassisAttrValSection = String.Empty;

            // For a device that is not a chassis, nothing is split off and the whole text is
            // rewritten as slot sections.
            if (device.PlatformType.Equals(Resource.IDS_CHASSIS, StringComparison.InvariantCultureIgnoreCase))
			{
				//get the chassis attr,val section
				chassisAttrValSection = CLIServices.GetChassisAttrValSection(diagSection);

				//parse chassis part
				ParseDiag(device, chassisAttrValSection, ref errMsg);
			
				if (diagSection.Equals(chassisAttrValSection))
					return;
			}

			//remove it from attr,val section
			sectionToparse = diagSection.Remove(0,chassisAttrValSection.Length);

			//rewrite the section
			sectionToparse = CLIServices.ReWriteSection(sectionToparse);

			//removing the PA Bay And changing it to EM
			sectionToparse = sectionToparse.Replace(Resource.IDS_PA_BAY_INFO, Resource.IDS_EM_SLOT_NUM);
			
            //goto setting slot
            ParseIndentSlotTree(device, sectionToparse, ref errMsg);
		}

		/// <summary>
		/// parsing no indent slots
		/// </summary>
		/// <param name="device"></param>
		/// <param name="diagSection"></param>
		/// <param name="errMsg"></param>
		/// <returns></returns>
		private void ParseNoSlot(Device device, string diagSection, ref string errMsg)
		{
			//make sure has the data
			if (diagSection.Equals(string.Empty))
				return;

            ElterixAPI.Collection sons = device.GetPhysicalSons(false);
            // A device with no sons takes the whole text as its own attributes.
            if (sons.GetCount() == 0)
            {
                ParseDiag(device, diagSection, ref errMsg);
                return;
            }

			// Every hardware son gets the same full text, because with no slots the text cannot be
			// split between them.
			foreach(Device testDevice in sons)
			{
				if (!testDevice.PlatformType.Equals(Resource.IDS_SOFTWARE, StringComparison.InvariantCultureIgnoreCase))
				{
					if (testDevice.PlatformType.ToLower().Contains(String.Format(Resource.IDS_STACK).ToLower()))
					{
						errMsg = "Unable to parse data for stacks.";
						return;
					}

					ParseDiag(testDevice, diagSection, ref errMsg);
				}
			}
		}

		/// <summary>
		/// Parsing the diag | CLI Data
		/// </summary>
		/// <param name="device"></param>
		/// <param name="diagSection"></param>
		public void ParseDiag(Device device, string diagSection, ref string errMsg)
		{
			// Order of steps: description, then attribute lines. Each name in m_AttrList claims at
			// most one line, the first that contains it.
			if (diagSection.Equals(string.Empty))
				return;

			//read in the description
			string description = CLIServices.GetDescription(diagSection);
			// The description is always written, even as empty text, so an earlier description is
			// overwritten.
			device.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, Resource.IDS_DESCRIPION, description.Trim());
			
			//remove the description if there is one and rest of the string will hold attr,val
			if (description.Length < diagSection.Length)
				diagSection = diagSection.Remove(0, description.Length);

			//split the diag in to lines
			string[] diag = diagSection.Split('\n');

			//loop thru the attr.list
			foreach(string attr in m_AttrList)
			{
				for (int i=0;i<diag.Length;i++)
				{
					// Names are matched by substring without regard to case. A longer name earlier
					// in the list takes precedence because the name is removed from the line after
					// use.
					if (diag[i].ToLower().Contains(attr.ToLower()))
					{
						//index of the attr to get the val
						int index = diag[i].ToLower().IndexOf(attr.ToLower());

						//get the part that contains only attr and val
						string val = CLIServices.GetAttrVal(diag[i],  attr);
						if (!val.Equals(string.Empty))
						{
							device.SetAttributeValue(String.Format(Resource.IDS_GROUP_AUTODISC), "CLI "+attr, val);
							Trace.WriteLine("val="+val+"Attr="+device.GetAttribute("CLI "+attr).SafeValue.ToString());
						}
						
						//remove the attr and val from section
						diag[i] = CLIServices.RemoveUsedAttrAndVal(diag[i], attr);
						// Only the first matching line is used for each name. Later lines with the
						// same name are ignored.
						break;
					}
				}
			}
		}
		#endregion parsing
		#endregion methods
	}
}
