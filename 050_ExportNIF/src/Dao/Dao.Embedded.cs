// Stand-in for the Access DAO type library (Microsoft.Office.Interop.Access.Dao): the embedded interop
// declarations ExportNIF calls, as plain COM declarations (compile only). There is no Jet/Access engine
// here: creating the DBEngine fails, and the export reports that where it would write the NIF file.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Access.Dao
{
    [ComImport, Guid("0000000A-0000-0010-8000-00AA006D2EA4")]
    public interface _DAO { }

    [ComImport, Guid("000000A0-0000-0010-8000-00AA006D2EA4")]
    public interface _Collection { }

    [ComImport, Guid("000000A2-0000-0010-8000-00AA006D2EA4")]
    public interface _DynaCollection : _Collection
    {
        void Append([MarshalAs(UnmanagedType.IDispatch)] object Object);
    }

    public enum DatabaseTypeEnum { dbVersion120 = 128 }

    public enum DataTypeEnum { dbBoolean = 1, dbLong = 4, dbSingle = 6, dbDouble = 7, dbText = 10, dbLongBinary = 11, dbMemo = 12 }

    public enum RecordsetOptionEnum { dbReadOnly = 4, dbAppendOnly = 8 }

    public enum RecordsetTypeEnum { dbOpenTable = 1, dbOpenDynaset = 2, dbOpenSnapshot = 4 }

    [ComImport, Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    public interface _DBEngine : _DAO
    {
        Database CreateDatabase(string Name, string Locale, object Option);
    }

    [ComImport, Guid("00000021-0000-0010-8000-00AA006D2EA4"), CoClass(typeof(DBEngineClass))]
    public interface DBEngine : _DBEngine { }

    [ComImport, Guid("CD7791B9-43FD-42C5-AE42-8DD2811F0419")]
    public class DBEngineClass { }

    [ComImport, Guid("00000053-0000-0010-8000-00AA006D2EA4")]
    public interface Field : _DAO
    {
        string Name { get; set; }
        object Value { get; set; }
        void AppendChunk(object Val);
    }

    [ComImport, Guid("00000055-0000-0010-8000-00AA006D2EA4")]
    public interface Fields : _DynaCollection
    {
        Field this[object Item] { get; }
        short Count { get; }
    }

    [ComImport, Guid("00000049-0000-0010-8000-00AA006D2EA4")]
    public interface TableDef : _DAO
    {
        string Name { get; set; }
        Fields Fields { get; }
        Field CreateField([Optional] object Name, [Optional] object Type, [Optional] object Size);
    }

    [ComImport, Guid("0000004B-0000-0010-8000-00AA006D2EA4")]
    public interface TableDefs : _DynaCollection
    {
        TableDef this[object Item] { get; }
        short Count { get; }
    }

    [ComImport, Guid("00000031-0000-0010-8000-00AA006D2EA4")]
    public interface Recordset : _DAO
    {
        Fields Fields { get; }
        bool BOF { get; }
        bool EOF { get; }
        int RecordCount { get; }
        void AddNew();
        void Edit();
        void Update(int UpdateType = 1, bool Force = false);
        void Close();
        void MoveFirst();
        void MoveNext();
        void MoveLast(int Options = 0);
    }

    [ComImport, Guid("00000071-0000-0010-8000-00AA006D2EA4")]
    public interface Database : _DAO
    {
        TableDefs TableDefs { get; }
        TableDef CreateTableDef([Optional] object Name, [Optional] object Attributes, [Optional] object SourceTableName, [Optional] object Connect);
        Recordset OpenRecordset(string Name, [Optional] object Type, [Optional] object Options, [Optional] object LockEdit);
        void Close();
    }
}
