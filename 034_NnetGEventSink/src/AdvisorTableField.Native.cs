using System.Collections.Generic;
using System.Runtime.InteropServices;
using static Module1;

namespace NnetGEventSink
{
    public partial class AdvisorTableField
    {
        public unsafe AdvisorTableField(GField* pSource) : base(pSource)
        {
        }

        public virtual unsafe int Rows
        {
            get
            {
                return m_pSource == null ? 0 : GField_GetRowCount(m_pSource);
            }
        }

        /// <summary>
        /// False when there is no field or no such cell; value is then left as it was.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool GetCellValue(int column, int row, ref string value)
        {
            char* text;
            if (m_pSource == null || GField_GetCellText(m_pSource, column, row, &text) == 0)
            {
                return false;
            }
            value = new string(text);
            return true;
        }

        /// <summary>
        /// Reads the "True" / "False" strings the bool overload of SetCellValue stores; any other
        /// text gives false and leaves value as it was.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool GetCellValue(int column, int row, ref bool value)
        {
            string text = null;
            bool parsed;
            if (!GetCellValue(column, row, ref text) || !bool.TryParse(text, out parsed))
            {
                return false;
            }
            value = parsed;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool SetCellValue(int column, int row, string value)
        {
            if (m_pSource == null || value == null)
            {
                return false;
            }
            fixed (char* text = value)
            {
                return GField_SetCellText(m_pSource, column, row, text) != 0;
            }
        }

        /// <summary>
        /// Replaces listContent with the values the cell's drop-down offers; false, with the list
        /// untouched, when the cell has no drop-down.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool GetDropDownContent(int column, int row, ref List<string> listContent)
        {
            int count = m_pSource == null ? -1 : GField_GetDropDownCount(m_pSource, column, row);
            if (count < 0)
            {
                return false;
            }
            List<string> values = new List<string>();
            for (int i = 0; i < count; i++)
            {
                values.Add(new string(GField_GetDropDownItem(m_pSource, column, row, i)));
            }
            listContent = values;
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool SelectDropDownValue(int column, int row, string value)
        {
            if (m_pSource == null || value == null)
            {
                return false;
            }
            fixed (char* text = value)
            {
                return GField_SelectDropDownValue(m_pSource, column, row, text) != 0;
            }
        }
    }
}
