// Stand-in for the Access DAO type library (Microsoft.Office.Interop.Access.Dao): the COM interfaces and enums
// the callers name (083's embedded Database/TableDefs/_DBEngine copies; the NIF tools 001, 024 and 088), with only
// the members they use. DBEngineClass is a small working engine over SQLite (DaoEngine.cs): Jet is not to be had,
// so a database made here is a SQLite file, not an Access file.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Access.Dao
{
    public enum DatabaseTypeEnum { dbVersion10 = 1, dbEncrypt = 2, dbDecrypt = 4, dbVersion11 = 8, dbVersion20 = 16, dbVersion30 = 32, dbVersion40 = 64, dbVersion120 = 128 }

    public enum DataTypeEnum { dbBoolean = 1, dbByte = 2, dbInteger = 3, dbLong = 4, dbCurrency = 5, dbSingle = 6, dbDouble = 7, dbDate = 8, dbBinary = 9, dbText = 10, dbLongBinary = 11, dbMemo = 12 }

    public enum RecordsetTypeEnum { dbOpenTable = 1, dbOpenDynaset = 2, dbOpenSnapshot = 4, dbOpenForwardOnly = 8, dbOpenDynamic = 16 }

    public enum RecordsetOptionEnum { dbDenyWrite = 1, dbDenyRead = 2, dbReadOnly = 4, dbAppendOnly = 8, dbInconsistent = 16, dbConsistent = 32, dbSQLPassThrough = 64, dbFailOnError = 128, dbForwardOnly = 256, dbSeeChanges = 512 }

    public enum UpdateTypeEnum { dbUpdateRegular = 1, dbUpdateBatch = 4, dbUpdateCurrentRecord = 2 }

    /// <summary>
    /// Empty in this stub, while DAO's _DAO interface carries the Properties collection that DAO
    /// objects expose.
    /// </summary>
    [ComImport, Guid("0000000A-0000-0010-8000-00AA006D2EA4")]
    public interface _DAO { }

    [ComImport, Guid("000000A0-0000-0010-8000-00AA006D2EA4")]
    public interface _Collection : _DAO
    {
        short Count { get; }
    }

    [ComImport, Guid("000000A2-0000-0010-8000-00AA006D2EA4")]
    public interface _DynaCollection : _Collection
    {
        void Append([MarshalAs(UnmanagedType.IDispatch)] object Object);
    }

    /// <summary>
    /// Empty in this stub, while DAO's Workspaces collection has Count, Item, Append and Refresh.
    /// </summary>
    [ComImport, Guid("0000003D-0000-0010-8000-00AA006D2EA4")]
    public interface Workspaces { }

    [ComImport, Guid("00000073-0000-0010-8000-00AA006D2EA4")]
    public interface Databases : _Collection
    {
        Database this[object Item] { get; }
    }

    [ComImport, Guid("00000039-0000-0010-8000-00AA006D2EA4")]
    public interface Workspace : _DAO
    {
        Databases Databases { get; }
    }

    [ComImport, Guid("00000053-0000-0010-8000-00AA006D2EA4")]
    public interface Field : _DAO
    {
        string Name { get; set; }
        object Value { get; set; }
        short Type { get; set; }
        int Size { get; set; }
        /// <summary>Bytes held by a long binary or memo field of the current record.</summary>
        int FieldSize { get; }
        object GetChunk(int Offset, int Bytes);
        void AppendChunk(object Val);
    }

    [ComImport, Guid("00000055-0000-0010-8000-00AA006D2EA4")]
    public interface Fields : _DynaCollection
    {
        Field this[object Item] { get; }
    }

    [ComImport, Guid("00000049-0000-0010-8000-00AA006D2EA4")]
    public interface TableDef : _DAO
    {
        string Name { get; set; }
        Fields Fields { get; }
        string Connect { get; set; }
        Field CreateField([Optional] object Name, [Optional] object Type, [Optional] object Size);
        void RefreshLink();
    }

    [ComImport, Guid("0000004B-0000-0010-8000-00AA006D2EA4")]
    public interface TableDefs : _DynaCollection
    {
        TableDef this[object Item] { get; }
    }

    [ComImport, Guid("00000031-0000-0010-8000-00AA006D2EA4")]
    public interface Recordset : _DAO
    {
        Fields Fields { get; }
        bool BOF { get; }
        bool EOF { get; }
        bool NoMatch { get; }
        int RecordCount { get; }
        void AddNew();
        void Edit();
        void Update(int UpdateType = 1, bool Force = false);
        void Close();
        void FindFirst(string Criteria);
        void MoveFirst();
        void MoveNext();
        void MovePrevious();
        void MoveLast(int Options = 0);
    }

    [ComImport, Guid("00000071-0000-0010-8000-00AA006D2EA4")]
    public interface Database : _DAO
    {
        string Name { get; }
        TableDefs TableDefs { get; }
        TableDef CreateTableDef([Optional] object Name, [Optional] object Attributes, [Optional] object SourceTableName, [Optional] object Connect);
        Recordset OpenRecordset(string Name, [Optional] object Type, [Optional] object Options, [Optional] object LockEdit);
        void Close();
    }

    [ComImport, Guid("00000021-0000-0010-8000-00AA006D2EA4")]
    public interface _DBEngine : _DAO
    {
        Database CreateDatabase(string Name, string Locale, [Optional] object Option);
        Database OpenDatabase(string Name, [Optional] object Options, [Optional] object ReadOnly, [Optional] object Connect);
    }

    /// <summary>`new DBEngine()` makes the engine of DaoEngine.cs (the coclass).</summary>
    [ComImport, Guid("00000021-0000-0010-8000-00AA006D2EA4"), CoClass(typeof(DBEngineClass))]
    public interface DBEngine : _DBEngine { }
}
