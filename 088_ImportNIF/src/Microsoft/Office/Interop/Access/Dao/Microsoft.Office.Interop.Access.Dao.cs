/*
 * COM type declarations for the part of DAO this program uses, marked with type identifiers so
 * that they are embedded as equivalent types. A Workspace's Databases collection yields a
 * Database. Its TableDefs describe tables, and OpenRecordset returns a Recordset. The Recordset's
 * Fields give column values, while the Move methods, FindFirst, Edit and Update move the cursor
 * and write rows. Calls go through the COM interfaces by slot, so member order and signatures must
 * keep matching the type library.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Access.Dao
{
    [Guid("00000073-0000-0010-8000-00AA006D2EA4")]
    [ComImport]
    [TypeIdentifier]
    public interface Databases : _Collection
    {
        /// <summary>
        /// The index is marshalled as a VARIANT, so a caller may pass either a position number or a
        /// name.
        /// </summary>
        [DispId(0)]
        Database this[[In][MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
    /// <summary>
    /// Option flags are powers of two and combine with |: for example, dbReadOnly | dbForwardOnly
    /// is 4 | 256 = 260.
    /// </summary>
    [Guid("86DBAF96-C3BE-3773-A5E6-97EB2F1749F4")]
    [TypeIdentifier("4ac9e1da-5bad-4ac7-86e3-24f4cdceca28", "Microsoft.Office.Interop.Access.Dao.RecordsetOptionEnum")]
    public enum RecordsetOptionEnum
    {
        dbDenyWrite = 1,
        dbDenyRead = 2,
        dbReadOnly = 4,
        dbAppendOnly = 8,
        dbInconsistent = 16,
        dbConsistent = 32,
        dbSQLPassThrough = 64,
        dbFailOnError = 128,
        dbForwardOnly = 256,
        dbSeeChanges = 512,
        dbRunAsync = 1024,
        dbExecDirect = 2048
    }
    /// <summary>
    /// A single value from here selects the cursor kind and is passed as OpenRecordset's Type
    /// argument.
    /// </summary>
    [Guid("B6CE0046-20C3-340F-985C-3559E85DC5E1")]
    [TypeIdentifier("4ac9e1da-5bad-4ac7-86e3-24f4cdceca28", "Microsoft.Office.Interop.Access.Dao.RecordsetTypeEnum")]
    public enum RecordsetTypeEnum
    {
        dbOpenTable = 1,
        dbOpenDynaset = 2,
        dbOpenSnapshot = 4,
        dbOpenForwardOnly = 8,
        dbOpenDynamic = 16
    }
    [Guid("0000004B-0000-0010-8000-00AA006D2EA4")]
    [ComImport]
    [TypeIdentifier]
    public interface TableDefs : _DynaCollection
    {
        [DispId(0)]
        TableDef this[[In][MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The count comes back as a 16-bit short.
        /// </summary>
        [DispId(1610743808)]
        short Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get;
        }
    }
    /// <summary>
    /// DefaultMember makes Databases the default property, so late-bound code that indexes a
    /// Workspace reaches its Databases.
    /// </summary>
    [Guid("00000039-0000-0010-8000-00AA006D2EA4")]
    [DefaultMember("Databases")]
    [ComImport]
    [TypeIdentifier]
    public interface Workspace : _DAO
    {
        [DispId(0)]
        Databases Databases
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
    [Guid("00000053-0000-0010-8000-00AA006D2EA4")]
    [ComImport]
    [TypeIdentifier]
    public interface Fields : _DynaCollection
    {
        [DispId(0)]
        Field this[[In][MarshalAs(UnmanagedType.Struct)] object Item]
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1610743808)]
        short Count
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1610743808)]
            get;
        }
    }
    [Guid("00000031-0000-0010-8000-00AA006D2EA4")]
    [DefaultMember("Fields")]
    [ComImport]
    [TypeIdentifier]
    public interface Recordset : _DAO
    {
        [DispId(0)]
        Fields Fields
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// On an empty recordset BOF and EOF are both true, so checking them before MoveFirst
        /// avoids a move error.
        /// </summary>
        [DispId(101)]
        bool BOF
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(101)]
            get;
        }

        [DispId(105)]
        bool EOF
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(105)]
            get;
        }

        /// <summary>
        /// Read after FindFirst: it is true when no record matched Criteria, and in that case the
        /// cursor was not moved to a match.
        /// </summary>
        [DispId(112)]
        bool NoMatch
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(112)]
            get;
        }

        /// <summary>
        /// For dynaset and snapshot recordsets this counts only the records accessed so far;
        /// calling MoveLast first gives the full count.
        /// </summary>
        [DispId(116)]
        int RecordCount
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(116)]
            get;
        }

        [DispId(133)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close();

        /// <summary>
        /// Edit opens the current record for changes, and only a following Update saves the field
        /// values.
        /// </summary>
        [DispId(136)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Edit();

        [DispId(137)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void FindFirst([In][MarshalAs(UnmanagedType.BStr)] string Criteria);

        [DispId(141)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveFirst();

        [DispId(143)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveNext();

        [DispId(144)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MovePrevious();

        /// <summary>
        /// Callers that omit the arguments get the defaults, 1 and false.
        /// </summary>
        [DispId(168)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Update([In] int UpdateType = 1, [In] bool Force = false);

        [DispId(169)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void MoveLast([In] int Options = 0);
    }
    [Guid("00000071-0000-0010-8000-00AA006D2EA4")]
    [DefaultMember("TableDefs")]
    [ComImport]
    [TypeIdentifier]
    public interface Database : _DAO
    {
        [DispId(0)]
        TableDefs TableDefs
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }

        [DispId(1610809358)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Close();

        /// <summary>
        /// Type, Options and LockEdit are optional VARIANTs. When a C# caller omits them,
        /// Type.Missing is sent and DAO applies its own defaults.
        /// </summary>
        [DispId(1610809383)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        Recordset OpenRecordset([In][MarshalAs(UnmanagedType.BStr)] string Name, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Type, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Options, [In][Optional][MarshalAs(UnmanagedType.Struct)] object LockEdit);
    }
}
