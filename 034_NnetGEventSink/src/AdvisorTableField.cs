/*
 * Adds grid operations to the native-backed field: a bool cell write becomes the text "True" or
 * "False" and goes to the string overload.
 */
using ElterixAPI;
using System.Runtime.InteropServices;

namespace NnetGEventSink
{
    public partial class AdvisorTableField : AdvisorField, IDxAdvisorGrid
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool SetCellValue(int column, int row, [MarshalAs(UnmanagedType.U1)] bool value)
        {
            if (value)
            {
                return SetCellValue(column, row, "True");
            }
            else
            {
                return SetCellValue(column, row, "False");
            }
        }

        public virtual unsafe IDxNetActionTbl NetActionTbl
        {
            get
            {
                // The action table view exists only for dynamic tables; any other field type,
                // including Unknown, gives null.
                if (AdvisorFieldType.DynamicTable != GetFieldType())
                {
                    return null;
                }
                // A new wrapper around this field's native pointer is made on every read.
                return new DxNetActionTbl(m_pSource);
            }
        }
    }
}
