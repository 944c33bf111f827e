// Stands in for the data-context pieces of DevExpress.Data that 063 (DevExpress.Xpf.Reports.UserDesigner) uses: the
// data container interfaces a report implements, a data source with one of its members (Browsing.DataInfo), and the
// expression editor's item descriptions and its element-selected event (Controls.ExpressionEditor).
using System;

namespace DevExpress.Data
{
    /// <summary>An object that holds data: the data source and data member its fields are read from.</summary>
    public interface IDataContainerBase2
    {
        object GetEffectiveDataSource();

        string GetEffectiveDataMember();
    }

    /// <summary>Turns stored data members into the names shown to a user, and shown expressions back.</summary>
    public interface IDisplayNamePropertyContainer
    {
        string GetDisplayName(string dataMember);

        string GetRealPropertyValue(string displayValue);
    }
}

namespace DevExpress.Data.Browsing
{
    public class DataInfo
    {
        public DataInfo(object source, string member)
        {
            Source = source;
            Member = member;
        }

        public object Source { get; private set; }

        public string Member { get; private set; }
    }
}

namespace DevExpress.Data.Controls.ExpressionEditor
{
    public class ItemInfoBase
    {
        public string Name { get; set; }

        public string Category { get; set; }

        public string Description { get; set; }
    }

    /// <summary>A field offered in the expression editor, with its type.</summary>
    public class ColumnInfo : ItemInfoBase
    {
        public Type Type { get; set; }
    }

    public class IntelliElementSelectedEventArgs : EventArgs
    {
        public IntelliElementSelectedEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }
}

namespace DevExpress.DataAccess.Native.ExpressionEditor
{
    /// <summary>A category of the expression editor's item list (fields, report items, constants, functions).</summary>
    public class CategoryNode
    {
        public CategoryNode(string category)
        {
            Category = category;
        }

        public string Category { get; private set; }
    }
}
