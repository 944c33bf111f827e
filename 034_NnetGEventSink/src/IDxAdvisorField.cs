using ElterixAPI;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace NnetGEventSink
{
    //@tag AdvisorFields
    public enum AdvisorFieldType
    {
        // @constant Unknown is unknown
        Unknown,
        //@constant StaticTable is static
        StaticTable,
        //@constant DynamicTable is dynamic
        DynamicTable,
        //@constant EnhancedTable is enhanced
        EnhancedTable,
        /// <summary>
        /// No constant comment here, unlike the entries around it.
        /// </summary>
        EnhancedDDropdown,
        //@constant MultiselectDropdown is multiselect
        MultiselectDropdown,
        Date,
        Note,
        CustomField
    };

    /// <summary>
    /// Base interface for everything the advisor exposes as a field.
    /// </summary>
    public interface IDxAdvisorField
    {

        //@tag advisorfield
        AdvisorFieldType Type { get; }
        //@tag advisorfield
        string Name { get; }

    }

    //@tag advisorGrid
    public interface IDxAdvisorGrid : IDxAdvisorField
    {
        //@tag advisorGrid
        int Rows { get; }
        ///@tag netActionTbl
        IDxNetActionTbl NetActionTbl { get; }
        //@tag advisorGrid
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCellValue(int column, int row, ref bool value);
        //@tag advisorGrid
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCellValue(int column, int row, ref string value);
        //@tag advisorGrid
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCellValue(int column, int row, [MarshalAs(UnmanagedType.U1)] bool value);
        //@tag advisorGrid
        [return: MarshalAs(UnmanagedType.U1)]
        bool SetCellValue(int column, int row, string value);
        //@tag advisorGrid
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetDropDownContent(int column, int row, ref List<string> listContent);
        //@tag advisorGrid
        [return: MarshalAs(UnmanagedType.U1)]
        bool SelectDropDownValue(int column, int row, string value);
    }

    /// <summary>
    /// Read-only view for consumers; Grids lists the tables that belong to this node.
    /// </summary>
    public interface IDxAdvisorNode
    {
        string Name { get; }
        /// <summary>
        /// Bools cross the boundary as one byte, and every bool member in these interfaces follows
        /// that same U1 rule.
        /// </summary>
        bool Selected { [return: MarshalAs(UnmanagedType.U1)] get; }
        IDxAdvisorGrids Grids { get; }
    }

    [DefaultMember("Item")]
    public interface IDxAdvisorNodes : IList<IDxAdvisorNode>
    {
        /// <summary>
        /// The selected node can be null when nothing is selected.
        /// </summary>
        IDxAdvisorNode Selected { get; }
        /// <summary>
        /// Returns whether the selection was changed to the given node.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool Select(IDxAdvisorNode newVal);
    }

    [DefaultMember("Item")]
    public interface IDxAdvisorFields : ICollection<IDxAdvisorField>
    {
        /// <summary>
        /// Looks up by name, alongside the Contains taken from ICollection that looks up by item.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool Contains(string Name);
    }

    [DefaultMember("Item")]
    public interface IDxAdvisorGrids : IList<IDxAdvisorGrid>
    {
    }

    /// <summary>
    /// Row and cell access to a dynamic table's action table; the bool results report whether each
    /// operation succeeded.
    /// </summary>
    public interface IDxNetActionTbl
    {
        //@tag netActionTbl
        //@param [in] column
        //@param [in] row
        //@param [in] value
        //@return
        [return: MarshalAs(UnmanagedType.U1)]
        bool GetCellValue(int column, int row, ref string value);
        //@param [in] column
        //@param [in] row
        //@return
        //@tag netActionTbl
        [return: MarshalAs(UnmanagedType.U1)]
        bool SelectCell(int column, int row);
        //@retval
        //@tag netActionTbl
        int Rows { get; }
    }
}
