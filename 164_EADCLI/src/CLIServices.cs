using System;

namespace EADCLI
{
	/// <summary>
	/// Hold general services method for EAD CLI
	/// </summary>
    static public class CLIServices
	{
		#region methods
		#region parsing
        /// <summary>
        /// gets the chassis attr,val section data
        /// </summary>
        /// <param name="attrVal"></param>
        /// <returns></returns>
        static public string GetChassisAttrValSection(string attrVal)
        {
            // Returns the text before the first slot marker, ignoring case. With no marker it
            // returns the whole text, which callers compare to tell whether there are slots.
            string chassisAttrVal = String.Empty;

            if (attrVal.Equals(String.Empty))
                return chassisAttrVal;

            int SlotIndex = attrVal.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);

            if (SlotIndex == -1)
                chassisAttrVal = attrVal;
            else
                chassisAttrVal = attrVal.Remove(SlotIndex);

            return chassisAttrVal;
        }
        /// <summary>
        /// Geting the attr,val section
        /// </summary>
        /// <param name="attrVal"></param>
        /// /// <param name="slotNum"></param>
        /// <returns></returns>
        static public string GetAttrValSection(string attrVal, int slotNum)
        {
            string section = String.Empty;

            if (attrVal.Equals(String.Empty))
                return section;

            // The marker is followed directly by the number. Slot 1 also matches the start of slot
            // 10, since the first occurrence is taken.
            string slot = Resource.IDS_SLOT_NUM + slotNum.ToString();

            int startSlotIndex = attrVal.IndexOf(slot, StringComparison.InvariantCultureIgnoreCase);

            if (startSlotIndex == -1)
                return String.Empty;

            if (startSlotIndex > 0)
            {
                section = attrVal.Remove(0, startSlotIndex);
            }
            else
            {
                section = attrVal;
            }

            // The search starts at 1, so the section's own marker is not found as its end. The
            // section runs to the next slot marker or to the end of the text.
            int EndSlotIndex = section.IndexOf(Resource.IDS_SLOT_NUM, 1, StringComparison.InvariantCultureIgnoreCase);
            if (EndSlotIndex != -1)
                section = section.Remove(EndSlotIndex);

            return section;
        }
        /// <summary>
        /// Getting the card name
        /// </summary>
        /// <param name="diagSection"></param>
        /// <returns></returns>
        static public string GetCardName(string diagSection)
        {
            string cardName = String.Empty;

            //find have digit 
            int index = diagSection.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
            // Only CRLF line ends are recognised. Text with bare LF line ends yields no card name
            // here.
            int indexFromEnd = diagSection.IndexOf("\r\n");

            // If the first line has no slot marker, it is the card name. If it does, the first
            // line is a slot header and the name is on the second line.
            if ((index == -1) || (index > indexFromEnd))
            {
                if (indexFromEnd < 0)
                    cardName = String.Empty;
                else
                    cardName = diagSection.Remove(indexFromEnd);
            }
            else
            {
                int endIndex = diagSection.IndexOf("\r\n", indexFromEnd + 1);
                // A slot header with no second complete line yields no name.
                if (endIndex == -1)
                    return String.Empty;
                cardName = diagSection.Remove(endIndex);
                cardName = cardName.Remove(0, indexFromEnd + 2);
            }

            return cardName.Trim();
        }
        /// <summary>
        /// Gets the attr, val
        /// </summary>
        /// <param name="attrVal"></param>
        /// <returns></returns>
        static public string GetAttrValSection(ref string attrVal)
        {
            string parsedAttrVal = String.Empty;

            if (attrVal.Equals(String.Empty))
                return parsedAttrVal;

            // Cuts off the first slot's section and leaves diagSection starting at the next
            // marker. When the text already starts with a marker, the search skips past it. Text
            // with no marker returns empty and is not consumed, which ends the callers' loops.
            int endIndex = attrVal.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
            if (endIndex == -1)
                return parsedAttrVal;

            if (endIndex == 0)
            {
                endIndex = attrVal.IndexOf(Resource.IDS_SLOT_NUM, Resource.IDS_SLOT_NUM.Length, StringComparison.InvariantCultureIgnoreCase);
            }
            if (endIndex == -1)
            {
                parsedAttrVal = attrVal;
                attrVal = String.Empty;
            }
            else
            {
                parsedAttrVal = attrVal.Remove(endIndex);
                attrVal = attrVal.Remove(0, endIndex);
            }
            return parsedAttrVal;
        }
		/// <summary>
		/// Rewrite the attr, val setion
		/// </summary>
		/// <param name="val"></param>
		/// <returns></returns>
		static public string ReWriteSection(string val)
		{
			// The text is rebuilt slot by slot. MergeSubSections takes each slot's block out of
			// tmpVal and appends it to sections.
			string sections = String.Empty;
			string tmpVal = val;

			//if the section contain WIC, it does not need to rewrite
			if (val.IndexOf(Resource.IDS_WIC_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase) > -1)
				return val;

			while(true)
			{
				int count = tmpVal.Length;

				//find the first slot
				int startSlotIndex = tmpVal.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
				// If no slot marker is left, the original text is returned unchanged, not the
				// merged text built so far.
				if (startSlotIndex == -1)
					return val;

				//get slot and the next ":"
				int endSlotIndex = tmpVal.IndexOf(":", startSlotIndex);

				string slotToSearch = String.Empty;
				// slotToSearch is the marker up to and including the next colon, so it matches
				// only that slot's own header.
				if (endSlotIndex > 0)
				{
					slotToSearch = tmpVal.Remove(endSlotIndex + 1);
					slotToSearch = slotToSearch.Remove(0,startSlotIndex);
				}
				else
				{
					return sections;
				}

				MergeSubSections(ref tmpVal, ref sections, slotToSearch);
				// If nothing was removed in this pass the loop would not advance, so it stops to
				// avoid spinning.
				if (count == tmpVal.Length)
					break;
				if (tmpVal.Equals(String.Empty))
					break;
			}
			return sections;
		}
		/// <summary>
		/// removes the attr and val from section
		/// </summary>
		/// <param name="val"></param>
		/// <param name="attr"></param>
		/// <returns></returns>
		static public void RemoveSectionFromVal(ref string val, string attr)
		{
			//finds the start index
			int startIndex = val.IndexOf(attr);

			//find the end index
			int endIndex = val.IndexOf(attr, startIndex + attr.Length);

			// Removes everything from the first occurrence of attr up to each later occurrence, so
			// only the last one remains at startIndex. The tail is then cut at the next slot
			// marker.
			while (endIndex!= -1)
			{
				//remove the attr from the val
				val = val.Remove(startIndex, endIndex - startIndex);		
				endIndex = val.IndexOf(attr, startIndex+ attr.Length);
			}

			endIndex = val.IndexOf(Resource.IDS_SLOT_NUM, startIndex + attr.Length, StringComparison.InvariantCultureIgnoreCase);
			if (endIndex == -1)
				val = val.Remove(startIndex);
			else
				val = val.Remove(startIndex, endIndex-startIndex);
		}
		/// <summary>
		/// merges sub section together and removes it from whole attr,val section
		/// </summary>
		/// <param name="tmpVal"></param>
		/// <param name="strToRet"></param>
		/// <param name="SlotNum"></param>
		static public void MergeSubSections(ref string tmpVal, ref string strToRet, string SlotNum)
		{
			// When the same slot header occurs a second time, that repeat is cut back to the next
			// PA bay, the text in between is removed and nothing is appended. In that case the
			// length is unchanged only if there is no PA bay.
			int startIndex = tmpVal.IndexOf(SlotNum);
			int endIndex = tmpVal.IndexOf(SlotNum, startIndex + SlotNum.Length);

            //if cant find end index
			if (endIndex == -1)
			{
				// A single occurrence is moved whole, from its header to the next slot marker,
				// into the result.
				endIndex = tmpVal.IndexOf(Resource.IDS_SLOT_NUM, startIndex+1, StringComparison.InvariantCultureIgnoreCase);
				if (endIndex == -1)
				{    
					strToRet += tmpVal.Remove(0,startIndex);
					tmpVal = tmpVal.Remove(startIndex);
					return;
				}
				else
				{   
                    string tempSection = tmpVal.Remove(endIndex);
					strToRet += tempSection.Remove(0,startIndex);
					tmpVal = tmpVal.Remove(startIndex, endIndex - startIndex);
					return;
				}
			}
			else
			{
				//remove the slot 0 from the overall slot
				int VPAindex = tmpVal.IndexOf(Resource.IDS_PA_BAY_INFO, endIndex, StringComparison.InvariantCultureIgnoreCase);
				if (VPAindex != -1)
					tmpVal = tmpVal.Remove(endIndex, VPAindex - endIndex);
				return;
			}
		}
		/// <summary>
		/// removes attr from val
		/// </summary>
		/// <param name="val"></param>
		/// <param name="attr"></param>
		/// <returns></returns>
		static public String RemoveUsedAttrAndVal(string val, string attr)
		{
			// Callers pass a line that contains attr, ignoring case. If it is absent, IndexOf
			// returns -1 and Remove throws.
			if (val.Equals(String.Empty))
				return String.Empty;

			//trim it
			string tmp = val.Trim();

			//find the attr
			int index = tmp.IndexOf(attr, StringComparison.InvariantCultureIgnoreCase);
			
			//remove it
			return tmp.Remove(index, attr.Length);
		}
		/// <summary>
		/// gets the attr, val val from section
		/// </summary>
		/// <param name="section"></param>
		/// <param name="attr"></param>
		/// <returns></returns>
		static public string GetAttrVal(string section, string attr)
		{
			//toim the section
			string tmp = section.Trim();

			//find the attr and its index]
			int index=tmp.IndexOf(attr, StringComparison.InvariantCultureIgnoreCase);
			// If the name is inside the line, text before it is dropped. The value is then the
			// last space-separated word of the rest.
			if (index > 0)
			{
				//attr is somewhere in the middle, remove it 0 - attr
				tmp = tmp.Remove(0, index);
			}
			else
			{	//see if has : in it, to get rid of attx name
				int valIdx=0;
                int idxOfColon = tmp.IndexOf(":");
				if (idxOfColon > -1)
				{
					//there is more then one : i.e. BT : 1 : ver. E009
					int lastIdxOfColon = tmp.LastIndexOf(":");
					// Colons after the first are cut off, keeping the part between the first and
					// second colon. For example "BT : 1 : ver. E009" gives "1".
					while (idxOfColon != lastIdxOfColon)
					{
						tmp = tmp.Remove(lastIdxOfColon);
						lastIdxOfColon = tmp.LastIndexOf(":");
					}

					// The value ends at the first double space or tab after the colon, so text in
					// a following column is not included.
					valIdx =  Math.Max(tmp.IndexOf("  ", idxOfColon), tmp.IndexOf("\t",idxOfColon));	
					if (valIdx > 0)
						tmp = tmp.Remove(valIdx);
					tmp = tmp.Trim();
					tmp = tmp.Remove(0, idxOfColon+1);
					return tmp.Trim();
				}
				valIdx =  Math.Max(tmp.IndexOf("  "), tmp.IndexOf("\t"));	
				if (valIdx > 0)
					tmp = tmp.Remove(valIdx);
			}

			//now parse the it
			tmp = tmp.Trim();
			// When there is no space, LastIndexOf gives -1 and the whole text is kept.
			int val = tmp.LastIndexOf(" ");
			if (val != -1)
				tmp = tmp.Remove(0,val);

			return tmp.Trim();
		}
		/// <summary>
		/// returns the parsing type based on the attr
		/// </summary>
		/// <param name="attrVal"></param>
		/// <returns></returns>
		static public ParsingType GetParsingType(string attrVal)
		{
			if (attrVal.Equals(string.Empty))
				return ParsingType.UNKNOWN;

			int startSlotIndex = attrVal.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
			// isEeprom is computed but has no effect on the result.
			int isEeprom = attrVal.IndexOf(Resource.IDS_EEPROM);

			if (startSlotIndex == -1)
				return ParsingType.NO_SLOTS;

			string sec = String.Empty;

			// The order of checks matters. An EM slot or PA bay anywhere past the first character
			// wins over WIC, and WIC wins over the indentation tests.
			if (Math.Max(attrVal.IndexOf(Resource.IDS_EM_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase),
				attrVal.IndexOf(Resource.IDS_PA_BAY_INFO, StringComparison.InvariantCultureIgnoreCase)) > 0)
				return ParsingType.MULTI_INDENT;

			if ((attrVal.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase) != -1) &&
                (attrVal.IndexOf(Resource.IDS_WIC_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase) != -1))
                return ParsingType.INDENT_SLOTS_TREE;

			// Text that starts with a slot is sorted by indentation. If the second line is not
			// tab-indented, there are no indented slots.
			if (startSlotIndex == 0)
			{

                int index = attrVal.IndexOf("\r\n");

                sec = attrVal.Remove(0,index+2);
                
                if (sec.IndexOf("\t") != 0)
                    return ParsingType.NO_INDENT_SLOTS;


                sec = attrVal.Remove(0,attrVal.IndexOf("\r\n")+2);
                int slotNum = sec.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
                int len = sec.Length;

                // Among indented text, a tab-indented line holding the next slot marker means flat
                // indented slots. A slot marker at the margin means a nested slot tree.
                if (slotNum == -1)
                    return ParsingType.INDENT_SLOTS;

                int prevReturn = sec.LastIndexOf("\r\n", slotNum);

                sec = sec.Remove(0, prevReturn + 2);

                if (sec.IndexOf("\t") == 0)
                    return ParsingType.INDENT_SLOTS;
                else
                    return ParsingType.INDENT_SLOTS_TREE;
			}

			// Slots that come after a chassis header form the indent tree.
			return ParsingType.INDENT_TREE;
		}
		/// <summary>
		/// gets the nth line break
		/// </summary>
		/// <param name="section"></param>
		/// <param name="nLine"></param>
		/// <returns></returns>
		static public int GetNthLineBreak(string section, int nLine)
		{
			// Starting at -2 makes the first search start at index 0. If any break is missing,
			// later searches restart from 1, which can find an earlier break again. The final
			// result counts as "not found" only when the last search fails.
			int index = -2;

			for (int i=0;i<nLine;i++)
			{
				index = section.IndexOf("\r\n", index+2);
			}

			if (index == -1)
				index = section.Length;

			return index;
		}
		/// <summary>
		/// gets the description from diag section section
		/// </summary>
		/// <param name="section"></param>
		/// <returns></returns>
		static public string GetDescription(string section)
		{
			string desc = string.Empty;

			//find the end line to all desc, 3 lines
			int endLine = GetNthLineBreak(section, 3);

			//find the hw or board rev
			int hw=section.IndexOf(Resource.IDS_HARDWARE_REVISION, StringComparison.InvariantCultureIgnoreCase); 
			if (hw == -1)
			{
				hw=section.IndexOf(Resource.IDS_HW_REV, StringComparison.InvariantCultureIgnoreCase); 
				if (hw == -1)
					hw = section.Length;
			}
			
			//check board rev
			int board=section.IndexOf(Resource.IDS_BOARD_REV, StringComparison.InvariantCultureIgnoreCase); 
			if (board == -1)
				board = section.Length;

			//find the min 
			int minLength = Min(endLine, hw, board);
		
			
			// If none of the end points is found, there is no description, so the whole section
			// stays as attribute text.
			if(minLength == section.Length)
				return desc;

			desc= section.Remove(minLength);
			return desc.Trim();
		}
		/// <summary>
		/// gets the slot num
		/// </summary>
		/// <param name="diagSection"></param>
		/// <returns></returns>
		static public string GetSlotNum(ref string diagSection)
		{
			if (diagSection.Equals(string.Empty))
				return string.Empty;

			//find the index of first \r\n
			int endLine = diagSection.IndexOf("\r\n");
			if (endLine == -1)
				return string.Empty;

			string section = diagSection.Remove(endLine);

			//get the prt_slot_ number from the section
			int startIndex = section.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
			if (startIndex == -1)
				return string.Empty;

			// The number is taken from text after the marker up to the first space or colon,
			// whichever comes first. Values that are not numbers give an empty result.
			section = section.Remove(0, startIndex+Resource.IDS_SLOT_NUM.Length);
			
			//find the nextline and : which ever is less
			int nextBreak = section.IndexOf(" ");
			int colon = section.IndexOf(":");
			
			if ((colon!=-1) && (nextBreak!= -1))
				startIndex = Math.Min(colon, nextBreak);
			else
				startIndex = Math.Max(colon, nextBreak);
			
			if (startIndex == -1)
				return string.Empty;
			
			//remove all after it
			section = section.Remove(startIndex);
			section = section.Trim();

			//convert it to a number
			int slotnum;
			if (!Int32.TryParse(section, out slotnum))
				return string.Empty;

			//remove it from diag section
			diagSection = diagSection.Remove(0, (endLine+2));

			//do +1
			slotnum++;

			//convert it back
			section = slotnum.ToString();

			return section;
		}
		/// <summary>
		/// get the sections based of the section found
		/// </summary>
		/// <param name="diagSection"></param>
		/// <param name="sectionName"></param>
		/// <returns></returns>
		static public string GetSlotTreeSection(ref string diagSection, ref string sectionName)
		{
			string retSection = string.Empty;

			int startIndex=0;

			sectionName = GetSectionName(diagSection, ref startIndex);

			// Text with no markers is returned whole as the final section.
			if (sectionName.Equals(Resource.IDS_NONE))
			{
				retSection = diagSection;
				diagSection = string.Empty;
				return retSection.Trim();
			}

			// The +6 skips past the current marker, so it is not found as the next section. This
			// assumes the marker found is at least six characters long.
			int nextIndex =	diagSection.IndexOf(Resource.IDS_SLOT_NUM, startIndex + 6, StringComparison.InvariantCultureIgnoreCase);

			if (nextIndex == -1)
			{
				retSection = diagSection;
				diagSection = string.Empty;
				return retSection.Trim();
			}

			// The current section ends at the line break before the next marker, so the next
			// section starts with its own header line.
			int endLineIndex = diagSection.LastIndexOf("\r\n", nextIndex);
			retSection = diagSection.Remove(endLineIndex);
			diagSection = diagSection.Remove(0, endLineIndex+2).Trim();		
			
			return retSection;
		}
		/// <summary>
		/// gets the name of the curent section
		/// </summary>
		/// <param name="diagSection"></param>
		/// <param name="startIndex"></param>
		/// <returns></returns>
		static public string GetSectionName(string diagSection, ref int startIndex)
		{
			string sectionName = Resource.IDS_NONE;
			if (diagSection.Equals(string.Empty))
				return sectionName;

			int slotNum = diagSection.IndexOf(Resource.IDS_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
			if (slotNum == -1)
				slotNum = diagSection.Length;

			//find the wic slot
			int wicSlotNum = diagSection.IndexOf(Resource.IDS_WIC_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
			if (wicSlotNum == -1)
				wicSlotNum = diagSection.Length;

			//find the vpa bay num
			int vpaBayNum = diagSection.IndexOf(Resource.IDS_EM_SLOT_NUM, StringComparison.InvariantCultureIgnoreCase);
			if (vpaBayNum == -1)
				vpaBayNum = diagSection.Length;
			

			// Whichever marker occurs first names the section. startIndex returns its position to
			// the caller.
			startIndex = Min(slotNum, wicSlotNum, vpaBayNum);

			// On a tie between a slot and a WIC or EM marker at the same index, the checks fall
			// through to EM. This happens when one marker's text contains another's.
			if ((slotNum < wicSlotNum) && (slotNum < vpaBayNum))
			{
				sectionName = Resource.IDS_SLOT_NUM;
			}
			else if((wicSlotNum < slotNum) && (wicSlotNum < vpaBayNum))
			{
				sectionName = Resource.IDS_WIC_SLOT_NUM;
			}
			else
			{
				sectionName = Resource.IDS_EM_SLOT_NUM;
			}

			// When no marker is found, all three positions equal the text length, so the name
			// falls back to none.
			if (startIndex == diagSection.Length)
				sectionName = Resource.IDS_NONE;

			return sectionName;
		}
		/// <summary>
		/// gets the minimal from 3
		/// </summary>
		/// <param name="val1"></param>
		/// <param name="val2"></param>
		/// <param name="val3"></param>
		/// <returns></returns>
		static public int Min(int val1, int val2, int val3)
		{
			return Math.Min(val1, Math.Min(val2,val3));
		}
		#endregion parsing
		#endregion methods
    }
}
