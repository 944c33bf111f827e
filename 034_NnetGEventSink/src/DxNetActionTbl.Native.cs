/*
 * Reads action-row counts and cell text of a native field, and selects its cells; with no source
 * field there are zero rows, no text and no selection.
 */
using System.Runtime.InteropServices;
using static Module1;

namespace NnetGEventSink
{
    public partial class DxNetActionTbl
    {
        public unsafe int Rows
        {
            get
            {
                return m_pSource == null ? 0 : GField_GetActionRowCount(m_pSource);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool GetCellValue(int column, int row, ref string value)
        {
            char* text;
            // A zero result from the native call means no such cell; value then keeps what the
            // caller passed.
            if (m_pSource == null || GField_GetActionCellText(m_pSource, column, row, &text) == 0)
            {
                return false;
            }
            value = new string(text);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool SelectCell(int column, int row)
        {
            // The null check runs first, so the native call never gets a null source.
            return m_pSource != null && GField_SelectActionCell(m_pSource, column, row) != 0;
        }
    }
}
