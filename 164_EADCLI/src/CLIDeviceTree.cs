using System;
using System.Collections;
using NreAPI;

namespace EADCLI
{
    /// <summary>
    /// Builds the plug-in card tree under a device from its CLI inventory text, handing each card's
    /// section to the shared parser for its attributes.
    /// </summary>
    class CLIDeviceTree
    {
        //variables
        CLIParser m_Parser;

        /// <summary>
        /// Maps each section marker to a nesting depth: chassis 0, slot 1, WIC slot 2, EM slot 3.
        /// The tree walk compares these depths to decide where the next card attaches.
        /// </summary>
        private static readonly Hashtable m_HashTable;

        //Constructor
        static CLIDeviceTree()
        {
            m_HashTable = new Hashtable();
            m_HashTable.Add(Resource.IDS_SLOT_NUM, "1");
            m_HashTable.Add(Resource.IDS_WIC_SLOT_NUM, "2");
            m_HashTable.Add(Resource.IDS_EM_SLOT_NUM, "3");
            m_HashTable.Add(Resource.IDS_NONE, "0");
        }
        /// <summary>
        /// The parser passed in fills the attributes of every node this tree creates.
        /// </summary>
        public CLIDeviceTree(CLIParser parser)
        {
            m_Parser = parser;
        }
        //methods
        #region building device tree
        /// <summary>
        /// builds device from cli data
        /// </summary>
        /// <param name="device"></param>
        /// <param name="AttrVal"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool BuildNodeFromCLI(Device device, string AttrVal, ref string errMsg)
        {
            //make sure has the data
            if (AttrVal.Equals(String.Empty))
                return false;

            //get the parsing type
            switch (CLIServices.GetParsingType(AttrVal))
            {
                // Each case consumes a copy of the text through ref, so the caller's AttrVal is
                // left as it was.
                case ParsingType.INDENT_TREE:
                    {
                        SetIndentTree(device, ref AttrVal, ref errMsg);
                        break;
                    }
                case ParsingType.INDENT_SLOTS_TREE:
                    {
                        SetIndentSlotTree(device, ref AttrVal, ref errMsg);
                        break;
                    }
                case ParsingType.INDENT_SLOTS:
                case ParsingType.NO_INDENT_SLOTS:
                    {
                        SetIndentSlot(device, ref AttrVal, ref errMsg);
                        break;
                    }
                case ParsingType.MULTI_INDENT:
                    {
                        SetMultiIndentSlot(device, ref AttrVal, ref errMsg);
                        break;
                    }
                case ParsingType.NO_SLOTS:
                    {
                        SetNoSlots(device, ref AttrVal, ref errMsg);
                        break;
                    }
                // An unknown layout still returns true. Only errMsg reports the failure.
                case ParsingType.UNKNOWN:
                    {
                        errMsg = "Unable to build node from CLI.";
                        break;
                    }
            }

            // Returns false only when the text is empty. Parse problems are reported through
            // errMsg alone.
            return true;
        }
        #region indent tree
        /// <summary>
        /// builds node for indent tree
        /// </summary>
        /// <param name="device"></param>
        /// <param name="diagSection"></param>
        /// <param name="errMsg"></param>
        private void SetIndentTree(Device device, ref string diagSection, ref string errMsg)
        {
            // The chassis part is everything before the first slot marker. If there is no slot
            // marker, the whole text is the chassis and nothing is left for the slot pass.
            if (diagSection.Equals(String.Empty))
                return;

            //get the chassis attr,val section
            string chassisAttrValSection = CLIServices.GetChassisAttrValSection(diagSection);

            //parse chassis part
            m_Parser.ParseDiag(device, chassisAttrValSection, ref errMsg);

            //remove it from attr,val section
            if (!diagSection.Equals(chassisAttrValSection))
                diagSection = diagSection.Remove(0, chassisAttrValSection.Length);
            //goto setting slot
            SetIndentSlot(device, ref diagSection, ref errMsg);

        }
        #endregion indent tree
        #region set indent slot tree
        /// <summary>
        /// parsing indent slot tree node types
        /// </summary>
        /// <param name="device"></param>
        /// <param name="diagSection"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private void SetIndentSlotTree(Device device, ref string diagSection, ref string errMsg)
        {
            // sectionName starts empty, so the first internal call skips the parent-name check and
            // treats the text as starting at the chassis level.
            if (diagSection.Equals(string.Empty))
                return;

            string sectionName = String.Empty;

			// Recursion consumes diagSection one section at a time. Each call attaches one card
			// and then decides whether the next card goes under it, beside it or under the parent.
			SetIndentSlotTreeInternal(device, ref diagSection, ref sectionName, ref errMsg); 
        }


        /// <summary>
        /// internal method for indent slot tree node types parsing
        /// </summary>
        /// <param name="device"></param>
        /// <param name="diagSection"></param>
        /// <param name="sectionName"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        /// 
		private void SetIndentSlotTreeInternal(Device device, ref string diagSection, ref string sectionName, ref string errMsg)
		{
			// Stops the recursion once all sections have been consumed.
			if (diagSection.Equals(string.Empty))
				return;

			string currentSectionName = String.Empty;

            //get parent section
			string sectionToparse = CLIServices.GetSlotTreeSection(ref diagSection, ref currentSectionName);

            // A section name that is not in the depth table ends the walk. This stops recursion on
            // text that has no recognised markers.
            if (currentSectionName.Equals(string.Empty) || (!m_HashTable.ContainsKey(currentSectionName)))
				return;

            //section name hold section identifcation is none for chassis, and not none for cards
			if ((!sectionName.Equals(String.Empty)) && (!m_HashTable.ContainsKey(sectionName)))
				return;

            //find new section
			int startIndex = 0;
			// The name of the section after the current one decides where the following card is
			// placed. A fresh startIndex is used, so the section just cut out does not affect it.
			string newSectionName = CLIServices.GetSectionName(diagSection, ref startIndex);
			if (newSectionName.Equals(String.Empty))
				return;

            //validate new section name
			if (!m_HashTable.ContainsKey(newSectionName))
				return;

            //hold device
            Device ret = device;

            //parse data
            if ((ret = device.ForcedAttach(String.Format(Resource.IDS_PLUG_IN),0)) == null)
                return;

			// A depth of -1 marks a name that will not parse. Below, nextDepth of -1 ends the walk
			// the same way as the chassis depth 0 does.
			int	currentDepth=0, nextDepth=0;
			if (!Int32.TryParse(m_HashTable[currentSectionName].ToString(), out currentDepth))
				currentDepth = -1;
			if (!Int32.TryParse(m_HashTable[newSectionName].ToString(), out nextDepth))
				nextDepth = -1;

            //get the slot num
			string slotNum = CLIServices.GetSlotNum(ref sectionToparse);
			// The slot number is taken out before ParseDiag, so the slot header line is not read
			// as an attribute line.
			m_Parser.ParseDiag(ret, sectionToparse, ref errMsg);			
            if(!slotNum.Equals(String.Empty))
                ret.SetAttributeValue(String.Format(Resource.IDS_GROUP_AUTODISC), String.Format(Resource.IDS_SOURCE_SLOT), slotNum);

			//get the card name
			string cardName = CLIServices.GetCardName(sectionToparse);
            if (!cardName.Equals(String.Empty))
                ret.GetAttribute(String.Format(Resource.IDS_NAME)).Value = cardName;

			//for none nested section, currentDepth=nextDepth=1, make no change, go forward
            //for chassis
            if ((nextDepth == 0) || (nextDepth == -1))
                return;
            // A deeper next section, such as a WIC slot (2) after a slot (1), becomes a child of
            // the card just attached.
            if (nextDepth > currentDepth)
			{
				SetIndentSlotTreeInternal(ret, ref diagSection, ref currentSectionName, ref errMsg);
			}
			else if(nextDepth==currentDepth)
			{
				// A section at the same depth is a sibling, so it attaches to the same parent
				// device.
				SetIndentSlotTreeInternal(device, ref diagSection, ref currentSectionName, ref errMsg);
			}
			else
			{
                //get the parent, if it isnot null build the tree
                Device parent = device.Parent;
                // A shallower next section goes back up one level. At the root, where Parent is
                // null, the remaining text is dropped.
                if (parent == null)
                    return;
				SetIndentSlotTreeInternal(parent, ref diagSection, ref currentSectionName, ref errMsg);
			}
		}
        #endregion set indent slot tree
        #region indent slot tree
        /// <summary>
        /// parsing indent slot nodes types
        /// </summary>
        /// <param name="device"></param>
        /// <param name="diagSection"></param>
        /// <param name="errMsg"></param>
        private void SetIndentSlot(Device device, ref string diagSection, ref string errMsg)
        {
            // Text that contains a slot marker followed by "0" is taken one slot at a time by
            // recursion, each slot nested under the card before it. Its source slot is always
            // recorded as "1".
            if (diagSection.Equals(String.Empty))
                return;

            // The match is case-insensitive because both sides are lowered. A marker followed by
            // "10" also matches this check.
            if (diagSection.ToLower().IndexOf(String.Format(Resource.IDS_SLOT_NUM).ToLower() + "0") != -1)
            {
                // GetAttrValSection shortens diagSection, so each recursive call sees only the
                // text after this slot.
                string val = CLIServices.GetAttrValSection(ref diagSection);
                Device ret = device;
                if ((ret = device.ForcedAttach(String.Format(Resource.IDS_PLUG_IN),0)) == null)
                    return;
                string cardName = CLIServices.GetCardName(val);
                if (!cardName.Equals(String.Empty))
                    ret.GetAttribute(Resource.IDS_NAME).Value = cardName;
                ret.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, Resource.IDS_SOURCE_SLOT, "1");
                m_Parser.ParseDiag(ret, val, ref errMsg);
                SetIndentSlot(ret, ref diagSection, ref errMsg);
                return;
            }

            // Without a slot 0, every slot becomes a sibling under the same device. The loop ends
            // when no slot marker is left.
            for (string val = CLIServices.GetAttrValSection(ref diagSection); !val.Equals(String.Empty); val = CLIServices.GetAttrValSection(ref diagSection))
            {
                Device ret = device;
                //parse data
                if ((ret = device.ForcedAttach(Resource.IDS_PLUG_IN,0)) == null)
                    return;

                string cardName = CLIServices.GetCardName(val);
                if (!cardName.Equals(String.Empty))
                    ret.GetAttribute(Resource.IDS_NAME).Value = cardName;
                //setting the slots num
                string slot = CLIServices.GetSlotNum(ref val);
				// GetSlotNum returns the device slot plus one, so slot 3 in the text is stored as
				// "4".
				if (!slot.Equals(String.Empty))
                    ret.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, Resource.IDS_SOURCE_SLOT, slot);

                m_Parser.ParseDiag(ret, val, ref errMsg);
            }

        }
        #endregion indent slot tree
        #region multy indent slot tree
        /// <summary>
        /// parsing multy indent node types
        /// </summary>
        /// <param name="device"></param>
        /// <param name="diagSection"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private void SetMultiIndentSlot(Device device, ref string diagSection, ref string errMsg)
        {
            // Multi-indent text has EM slots or PA bays. It is rewritten into the slot/EM form and
            // then built with the slot-tree walk.
            if (diagSection.Equals(String.Empty))
                return;

            string sectionToparse = String.Empty;
            string chassisAttrValSection = String.Empty;

            // A chassis header exists only if the first slot marker appears after the first line
            // break. A missing slot marker gives -1 and so never counts as a header.
            if (diagSection.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase) > diagSection.IndexOf("\r\n"))
            {
                //get the chassis attr,val section
                chassisAttrValSection = CLIServices.GetChassisAttrValSection(diagSection);

                //parse chassis part
                m_Parser.ParseDiag(device, chassisAttrValSection, ref errMsg);
                // If the whole text is the chassis, no card sections remain to build.
                if (diagSection.Equals(chassisAttrValSection))
                    return;
            }

            //remove it from attr,val section
            sectionToparse = diagSection.Remove(0, chassisAttrValSection.Length);

            //rewrite the section
            sectionToparse = CLIServices.ReWriteSection(sectionToparse);

            //removing the PA Bay And changing it to EM
            sectionToparse = sectionToparse.Replace(Resource.IDS_PA_BAY_INFO, Resource.IDS_EM_SLOT_NUM);

            //goto setting slot
            SetIndentSlotTree(device, ref sectionToparse,ref errMsg);
        }
        #endregion multy indent slot tree
        #region no iondent slots
        /// <summary>
        /// parsing no indent slot node types
        /// </summary>
        /// <param name="device"></param>
        /// <param name="diagSection"></param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        private void SetNoSlots(Device device, ref string diagSection, ref string errMsg)
        {
            // With no slot markers, the whole text describes one card, placed in source slot "1".
            if (diagSection.Equals(String.Empty))
                return;

            Device ret = device;

            //parse data
            if ((ret = device.ForcedAttach(Resource.IDS_PLUG_IN,0)) == null)
                return;

            string cardName = CLIServices.GetCardName(diagSection);
            if (!cardName.Equals(String.Empty))
                ret.GetAttribute(Resource.IDS_NAME).Value = cardName;
            ret.SetAttributeValue(Resource.IDS_GROUP_AUTODISC, Resource.IDS_SOURCE_SLOT, "1");
            m_Parser.ParseDiag(ret, diagSection, ref errMsg);

            return;
        }
        #endregion no iondent slots
        #endregion building device tree
    }
}
