// Stand-in for the DAO/Jet database engine (DAO.DBEngine.120): databases, table definitions and recordsets as the NIF
// tools use them, kept in a SQLite file (System.Data.SQLite). A database made here is not an Access file.
// Recordsets read their rows when opened and write AddNew/Edit + Update through to the table they came from;
// errors carry DAO's numbers and messages.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Access.Dao
{
    [Guid("CD7791B9-43FD-42C5-AE42-8DD2811F0419"), ProgId("DAO.DBEngine.120")]
    public class DBEngineClass : DBEngine
    {
        internal static COMException Error(int number, string message)
        {
            return new COMException(message, unchecked((int)0x800A0000) | number);
        }

        public Database CreateDatabase(string Name, string Locale, object Option = null)
        {
            if (File.Exists(Name))
                throw Error(3204, "Database already exists.");
            // Locale and Option are ignored here, while DAO takes the collating order and an
            // optional password from Locale and the file version or encryption from Option.
            SQLiteConnection.CreateFile(Name);
            return new DaoDatabase(Name);
        }

        public Database OpenDatabase(string Name, object Options = null, object ReadOnly = null, object Connect = null)
        {
            if (!File.Exists(Name))
                throw Error(3024, "Could not find file '" + Name + "'.");
            // Only a SQLite file passes this check: an Access .mdb or .accdb file, which Jet
            // opens, fails here with 3343.
            byte[] header = new byte[16];
            using (FileStream f = File.OpenRead(Name))
                if (f.Read(header, 0, 16) < 16 || Encoding.ASCII.GetString(header) != "SQLite format 3\0")
                    throw Error(3343, "Unrecognized database format '" + Name + "'.");
            // Options, ReadOnly and Connect are ignored, so a database that DAO would open
            // exclusive or read-only is still writable here.
            return new DaoDatabase(Name);
        }
    }

    internal class DaoDatabase : Database
    {
        internal SQLiteConnection Connection;

        public DaoDatabase(string path)
        {
            Name = path;
            Connection = new SQLiteConnection(new SQLiteConnectionStringBuilder { DataSource = path, Version = 3 }.ConnectionString);
            Connection.Open();
        }

        public string Name { get; private set; }

        internal SQLiteConnection Open()
        {
            if (Connection == null)
                throw DBEngineClass.Error(3420, "Object invalid or no longer set.");
            return Connection;
        }

        public TableDefs TableDefs
        {
            get
            {
                // Lists only the tables in sqlite_master, while DAO's TableDefs also holds Jet's
                // MSys system tables.
                var names = new List<string>();
                using (var cmd = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type='table' ORDER BY rowid", Open()))
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) names.Add(r.GetString(0));
                return new DaoTableDefs(this, names.Select(n => new DaoTableDef(this, n, true)).ToList());
            }
        }

        public TableDef CreateTableDef(object Name = null, object Attributes = null, object SourceTableName = null, object Connect = null)
        {
            // Attributes, SourceTableName and Connect are ignored, so no linked table can be made
            // here, unlike in DAO.
            return new DaoTableDef(this, Name as string ?? "", false);
        }

        public Recordset OpenRecordset(string Name, object Type = null, object Options = null, object LockEdit = null)
        {
            // Type counts only as dbOpenSnapshot, which makes the set read-only; table, dynaset
            // and the other types all behave alike here, and LockEdit is ignored.
            bool readOnly = Options is int || Options is Enum ? (Convert.ToInt32(Options) & (int)RecordsetOptionEnum.dbReadOnly) != 0 : false;
            bool snapshot = (Type is int || Type is Enum) && Convert.ToInt32(Type) == (int)RecordsetTypeEnum.dbOpenSnapshot;
            return new DaoRecordset(this, Name, readOnly || snapshot);
        }

        public void Close()
        {
            if (Connection != null)
                Connection.Dispose();
            Connection = null;
        }

        internal static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }

    internal class DaoTableDefs : TableDefs
    {
        private readonly DaoDatabase db;
        private readonly List<DaoTableDef> items;

        public DaoTableDefs(DaoDatabase db, List<DaoTableDef> items) { this.db = db; this.items = items; }

        public short Count { get { return (short)items.Count; } }

        public TableDef this[object Item]
        {
            get
            {
                DaoTableDef t = Item is string
                    ? items.FirstOrDefault(x => string.Equals(x.Name, (string)Item, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Item) >= 0 && Convert.ToInt32(Item) < items.Count ? items[Convert.ToInt32(Item)] : null;
                if (t == null)
                    throw DBEngineClass.Error(3265, "Item not found in this collection.");
                return t;
            }
        }

        /// <summary>Makes the table of a new table definition with the fields appended to it.</summary>
        public void Append(object Object)
        {
            DaoTableDef t = (DaoTableDef)Object;
            if (t.Created)
                throw DBEngineClass.Error(3367, "Cannot append. An object with that name already exists in the collection.");
            if (t.NewFields.Count == 0)
                throw DBEngineClass.Error(3264, "No field defined--cannot append TableDef or Index.");
            string sql = "CREATE TABLE " + DaoDatabase.Quote(t.Name) + " (" + string.Join(", ", t.NewFields.Select(f => DaoDatabase.Quote(f.Name) + " " + DaoField.SqlType(f.Type, f.Size))) + ")";
            using (var cmd = new SQLiteCommand(sql, db.Open()))
                cmd.ExecuteNonQuery();
            t.Created = true;
            items.Add(t);
        }
    }

    internal class DaoTableDef : TableDef
    {
        private readonly DaoDatabase db;
        internal readonly List<DaoField> NewFields = new List<DaoField>();
        internal bool Created;

        public DaoTableDef(DaoDatabase db, string name, bool created) { this.db = db; Name = name; Created = created; Connect = ""; }

        public string Name { get; set; }
        public string Connect { get; set; }

        public Fields Fields
        {
            get
            {
                if (!Created)
                    return new DaoFields(NewFields, this);
                var fields = new List<DaoField>();
                using (var cmd = new SQLiteCommand("PRAGMA table_info(" + DaoDatabase.Quote(Name) + ")", db.Open()))
                using (var r = cmd.ExecuteReader())
                    while (r.Read()) fields.Add(new DaoField(r.GetString(1), DaoField.DaoType(r.GetString(2)), 0));
                return new DaoFields(fields, null);
            }
        }

        public Field CreateField(object Name = null, object Type = null, object Size = null)
        {
            return new DaoField(Name as string ?? "", Type is int || Type is Enum ? Convert.ToInt16(Type) : (short)DataTypeEnum.dbText, Size is int || Size is short ? Convert.ToInt32(Size) : 0);
        }

        /// <summary>Linked tables are a Jet feature this engine does not have.</summary>
        public void RefreshLink()
        {
            throw DBEngineClass.Error(3219, "Invalid operation.");
        }
    }

    internal class DaoFields : Fields
    {
        private readonly List<DaoField> items;
        private readonly DaoTableDef newTable;

        public DaoFields(List<DaoField> items, DaoTableDef newTable) { this.items = items; this.newTable = newTable; }

        public short Count { get { return (short)items.Count; } }

        public Field this[object Item]
        {
            get
            {
                DaoField f = Item is string
                    ? items.FirstOrDefault(x => string.Equals(x.Name, (string)Item, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Item) >= 0 && Convert.ToInt32(Item) < items.Count ? items[Convert.ToInt32(Item)] : null;
                if (f == null)
                    throw DBEngineClass.Error(3265, "Item not found in this collection.");
                return f;
            }
        }

        public void Append(object Object)
        {
            // A table that already exists takes no new field here (3219), while DAO adds a field
            // appended to an existing table definition.
            if (newTable == null)
                throw DBEngineClass.Error(3219, "Invalid operation.");
            DaoField f = (DaoField)Object;
            if (items.Any(x => string.Equals(x.Name, f.Name, StringComparison.OrdinalIgnoreCase)))
                throw DBEngineClass.Error(3191, "Cannot define field more than once.");
            items.Add(f);
        }
    }

    /// <summary>A field of a table definition, or of a recordset (then its value is the current record's).</summary>
    internal class DaoField : Field
    {
        private readonly DaoRecordset owner;
        private readonly int ordinal;
        private short type;

        public DaoField(string name, short type, int size) { Name = name; this.type = type; Size = size; }

        public DaoField(DaoRecordset owner, int ordinal, string name, short type)
        {
            this.owner = owner; this.ordinal = ordinal; Name = name; this.type = type;
        }

        public string Name { get; set; }
        public short Type { get { return type; } set { type = value; } }
        public int Size { get; set; }

        public object Value
        {
            get { return Owner().Get(ordinal); }
            set { Owner().Set(ordinal, Convert(value, type)); }
        }

        public int FieldSize
        {
            get
            {
                object v = Owner().Get(ordinal);
                return v is byte[] ? ((byte[])v).Length : v is string ? ((string)v).Length : 0;
            }
        }

        public object GetChunk(int Offset, int Bytes)
        {
            object v = Owner().Get(ordinal);
            // A memo field holds a string, which counts as empty here, so GetChunk and AppendChunk
            // work only on binary data, unlike DAO, where both also serve memo fields.
            byte[] data = v as byte[] ?? new byte[0];
            int n = Math.Max(0, Math.Min(Bytes, data.Length - Offset));
            byte[] chunk = new byte[n];
            Array.Copy(data, Offset, chunk, 0, n);
            return chunk;
        }

        public void AppendChunk(object Val)
        {
            object v = Owner().Get(ordinal);
            byte[] data = v as byte[] ?? new byte[0];
            byte[] add = Val as byte[] ?? new byte[0];
            byte[] all = new byte[data.Length + add.Length];
            data.CopyTo(all, 0);
            add.CopyTo(all, data.Length);
            Owner().Set(ordinal, all);
        }

        private DaoRecordset Owner()
        {
            if (owner == null)
                throw DBEngineClass.Error(3219, "Invalid operation.");
            return owner;
        }

        internal static string SqlType(short type, int size)
        {
            switch ((DataTypeEnum)type)
            {
                case DataTypeEnum.dbBoolean: return "BIT";
                case DataTypeEnum.dbByte: return "TINYINT";
                case DataTypeEnum.dbInteger: return "SMALLINT";
                case DataTypeEnum.dbLong: return "INT";
                case DataTypeEnum.dbCurrency: return "DECIMAL";
                case DataTypeEnum.dbSingle: return "SINGLE";
                case DataTypeEnum.dbDouble: return "DOUBLE";
                case DataTypeEnum.dbDate: return "DATETIME";
                case DataTypeEnum.dbBinary: case DataTypeEnum.dbLongBinary: return "BLOB";
                case DataTypeEnum.dbMemo: return "MEMO";
                default: return "VARCHAR(" + (size > 0 ? size : 255) + ")";
            }
        }

        internal static short DaoType(string sqlType)
        {
            string t = (sqlType ?? "").ToUpperInvariant();
            if (t.StartsWith("BIT")) return (short)DataTypeEnum.dbBoolean;
            if (t.StartsWith("TINYINT")) return (short)DataTypeEnum.dbByte;
            if (t.StartsWith("SMALLINT")) return (short)DataTypeEnum.dbInteger;
            if (t.StartsWith("INT")) return (short)DataTypeEnum.dbLong;
            if (t.StartsWith("DECIMAL")) return (short)DataTypeEnum.dbCurrency;
            if (t.StartsWith("SINGLE")) return (short)DataTypeEnum.dbSingle;
            if (t.StartsWith("DOUBLE")) return (short)DataTypeEnum.dbDouble;
            if (t.StartsWith("DATETIME")) return (short)DataTypeEnum.dbDate;
            if (t.StartsWith("BLOB")) return (short)DataTypeEnum.dbLongBinary;
            if (t.StartsWith("MEMO")) return (short)DataTypeEnum.dbMemo;
            return (short)DataTypeEnum.dbText;
        }

        /// <summary>A value assigned to a field takes the field's type, as Jet converts it; Null stays Null.</summary>
        internal static object Convert(object value, short type)
        {
            if (value == null || value is DBNull)
                return DBNull.Value;
            try
            {
                switch ((DataTypeEnum)type)
                {
                    case DataTypeEnum.dbBoolean: return System.Convert.ToBoolean(value, CultureInfo.CurrentCulture);
                    case DataTypeEnum.dbByte: return System.Convert.ToByte(value, CultureInfo.CurrentCulture);
                    case DataTypeEnum.dbInteger: return System.Convert.ToInt16(value, CultureInfo.CurrentCulture);
                    case DataTypeEnum.dbLong: return System.Convert.ToInt32(value, CultureInfo.CurrentCulture);
                    case DataTypeEnum.dbCurrency: return System.Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                    case DataTypeEnum.dbSingle: return System.Convert.ToSingle(value, CultureInfo.CurrentCulture);
                    case DataTypeEnum.dbDouble: return System.Convert.ToDouble(value, CultureInfo.CurrentCulture);
                    case DataTypeEnum.dbDate: return System.Convert.ToDateTime(value, CultureInfo.CurrentCulture);
                    case DataTypeEnum.dbBinary: case DataTypeEnum.dbLongBinary: return (byte[])value;
                    default: return System.Convert.ToString(value, CultureInfo.CurrentCulture);
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                throw DBEngineClass.Error(3421, "Data type conversion error.");
            }
        }
    }

    /// <summary>
    /// The rows of a table or a SELECT, read when the recordset opens. A table, or a SELECT * from one table, can be
    /// changed: AddNew appends a row at the end, Edit changes the current one; Update writes it to the table.
    /// </summary>
    internal class DaoRecordset : Recordset
    {
        private const string RowIdColumn = "__dao_rowid";
        private static readonly Regex SingleTable = new Regex(@"^\s*SELECT\s+\*\s+FROM\s+(\[[^\]]+\]|\w+)(\s+WHERE\b.*)?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private DaoDatabase db;
        private readonly string table;
        private readonly bool readOnly;
        private readonly List<DaoField> fields = new List<DaoField>();
        private readonly List<object[]> rows = new List<object[]>();
        private readonly List<long> rowIds = new List<long>();
        private int position;
        private object[] buffer;
        private bool adding;

        public DaoRecordset(DaoDatabase db, string source, bool readOnly)
        {
            this.db = db;
            this.readOnly = readOnly;
            string sql = source.Trim().TrimEnd(';');
            bool isSelect = sql.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase);
            if (!isSelect)
            {
                // A saved query's name fails here with 3078, since only tables are looked up,
                // while DAO opens queries by name too.
                if (!TableExists(source))
                    throw DBEngineClass.Error(3078, "The Microsoft Jet database engine cannot find the input table or query '" + source + "'. Make sure it exists and that its name is spelled correctly.");
                table = source;
                sql = "SELECT rowid AS " + RowIdColumn + ", * FROM " + DaoDatabase.Quote(source);
            }
            else
            {
                // Only SELECT * from one table, with or without WHERE, stays updatable; a column
                // list or a join gives a read-only set here, where Jet can update many such
                // queries.
                Match m = SingleTable.Match(sql);
                if (m.Success)
                {
                    table = m.Groups[1].Value.Trim('[', ']');
                    sql = "SELECT rowid AS " + RowIdColumn + ", * FROM " + m.Groups[1].Value + m.Groups[2].Value;
                }
            }
            try
            {
                // The text runs as SQLite SQL, so Jet-only syntax such as #date# literals does not
                // work as it does in DAO.
                using (var cmd = new SQLiteCommand(sql, db.Open()))
                using (var r = cmd.ExecuteReader())
                {
                    int first = table != null ? 1 : 0;
                    for (int i = first; i < r.FieldCount; i++)
                        fields.Add(new DaoField(this, i - first, r.GetName(i), DaoField.DaoType(r.GetDataTypeName(i))));
                    while (r.Read())
                    {
                        object[] row = new object[fields.Count];
                        for (int i = 0; i < row.Length; i++)
                            row[i] = Read(r, i + first, fields[i].Type);
                        rows.Add(row);
                        rowIds.Add(table != null ? r.GetInt64(0) : 0);
                    }
                }
            }
            catch (SQLiteException e)
            {
                throw DBEngineClass.Error(3061, "Syntax error or unknown name in query expression '" + source + "': " + e.Message);
            }
        }

        private bool TableExists(string name)
        {
            using (var cmd = new SQLiteCommand("SELECT count(*) FROM sqlite_master WHERE type='table' AND name=@n COLLATE NOCASE", db.Open()))
            {
                cmd.Parameters.AddWithValue("@n", name);
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
        }

        private static object Read(SQLiteDataReader r, int i, short type)
        {
            if (r.IsDBNull(i))
                return DBNull.Value;
            object v = r.GetValue(i);
            return v is long || v is double || v is string && type != (short)DataTypeEnum.dbText && type != (short)DataTypeEnum.dbMemo ? DaoField.Convert(v, type) : v;
        }

        public Fields Fields { get { return new DaoFields(fields, null); } }
        public bool BOF { get { return rows.Count == 0 || position < 0; } }
        public bool EOF { get { return rows.Count == 0 || position >= rows.Count; } }
        public bool NoMatch { get; private set; }
        /// <summary>
        /// Counts all rows at once, while DAO's RecordCount for a dynaset or snapshot counts only
        /// the rows visited until MoveLast.
        /// </summary>
        public int RecordCount { get { return rows.Count; } }

        private DaoDatabase Db()
        {
            if (db == null)
                throw DBEngineClass.Error(3420, "Object invalid or no longer set.");
            return db;
        }

        internal object Get(int ordinal)
        {
            Db();
            if (buffer != null)
                return buffer[ordinal];
            if (BOF || EOF)
                throw DBEngineClass.Error(3021, "No current record.");
            return rows[position][ordinal];
        }

        internal void Set(int ordinal, object value)
        {
            Db();
            if (buffer == null)
                throw DBEngineClass.Error(3020, "Update or CancelUpdate without AddNew or Edit.");
            buffer[ordinal] = value;
        }

        private void Updatable()
        {
            Db();
            if (readOnly || table == null)
                throw DBEngineClass.Error(3027, "Cannot update. Database or object is read-only.");
        }

        public void AddNew()
        {
            Updatable();
            buffer = Enumerable.Repeat((object)DBNull.Value, fields.Count).ToArray();
            adding = true;
        }

        public void Edit()
        {
            Updatable();
            if (BOF || EOF)
                throw DBEngineClass.Error(3021, "No current record.");
            buffer = (object[])rows[position].Clone();
            adding = false;
        }

        public void Update(int UpdateType = 1, bool Force = false)
        {
            Db();
            if (buffer == null)
                throw DBEngineClass.Error(3020, "Update or CancelUpdate without AddNew or Edit.");
            using (var cmd = new SQLiteCommand(db.Open()))
            {
                for (int i = 0; i < fields.Count; i++)
                    cmd.Parameters.AddWithValue("@p" + i, buffer[i]);
                if (adding)
                {
                    cmd.CommandText = "INSERT INTO " + DaoDatabase.Quote(table) + " (" + string.Join(", ", fields.Select(f => DaoDatabase.Quote(f.Name)))
                        + ") VALUES (" + string.Join(", ", fields.Select((f, i) => "@p" + i)) + ")";
                    cmd.ExecuteNonQuery();
                    rows.Add(buffer);
                    rowIds.Add(db.Connection.LastInsertRowId);
                }
                else
                {
                    cmd.CommandText = "UPDATE " + DaoDatabase.Quote(table) + " SET " + string.Join(", ", fields.Select((f, i) => DaoDatabase.Quote(f.Name) + " = @p" + i))
                        + " WHERE rowid = @rowid";
                    cmd.Parameters.AddWithValue("@rowid", rowIds[position]);
                    cmd.ExecuteNonQuery();
                    rows[position] = buffer;
                }
            }
            buffer = null;
        }

        public void Close()
        {
            Db();
            db = null;
        }

        /// <summary>Moves to the first record that meets the criteria (a WHERE expression over the fields); NoMatch says whether one did.</summary>
        public void FindFirst(string Criteria)
        {
            Db();
            string select = "SELECT CASE WHEN (" + Criteria + ") THEN 1 ELSE 0 END FROM (SELECT " + string.Join(", ", fields.Select((f, i) => "@p" + i + " AS " + DaoDatabase.Quote(f.Name))) + ")";
            for (int row = 0; row < rows.Count; row++)
                using (var cmd = new SQLiteCommand(select, db.Open()))
                {
                    for (int i = 0; i < fields.Count; i++)
                        cmd.Parameters.AddWithValue("@p" + i, rows[row][i]);
                    object hit;
                    try { hit = cmd.ExecuteScalar(); }
                    catch (SQLiteException e) { throw DBEngineClass.Error(3077, "Syntax error in expression: " + e.Message); }
                    if (Convert.ToInt32(hit) == 1)
                    {
                        position = row;
                        NoMatch = false;
                        return;
                    }
                }
            NoMatch = true;
        }

        private void Move(int to)
        {
            Db();
            buffer = null;
            position = to;
        }

        /// <summary>
        /// On an empty set MoveFirst and MoveLast raise no error here, unlike DAO, which gives 3021
        /// "No current record."
        /// </summary>
        public void MoveFirst() { Move(0); }
        public void MoveLast(int Options = 0) { Move(rows.Count - 1); }
        public void MovePrevious()
        {
            if (BOF) throw DBEngineClass.Error(3021, "No current record.");
            Move(position - 1);
        }
        public void MoveNext()
        {
            if (EOF) throw DBEngineClass.Error(3021, "No current record.");
            Move(position + 1);
        }
    }
}
