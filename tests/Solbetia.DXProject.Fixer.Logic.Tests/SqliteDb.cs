using System;
using System.Collections.Generic;
using System.Data.SQLite;
using Solbetia.DXProject.Fixer.Interface;

// The connection a caller hands the fixer: an open SQLite database.
class SqliteDb : IConnection, IDisposable
{
    readonly SQLiteConnection con;

    public SqliteDb(string path)
    {
        con = new SQLiteConnection("Data Source=" + path);
        con.Open();
    }

    public void ExecuteSQL(string sql)
    {
        using (var cmd = new SQLiteCommand(sql, con)) cmd.ExecuteNonQuery();
    }

    public void ProceedVoidMethod(string sql, ProceedRecord method)
    {
        using (var cmd = new SQLiteCommand(sql, con))
        using (var r = cmd.ExecuteReader())
            while (r.Read()) method(new Row(r));
    }

    public string Join(string sql)
    {
        var items = new List<string>();
        ProceedVoidMethod(sql, r => items.Add(r.GetString(0)));
        return string.Join(",", items);
    }

    public void Dispose() { con.Dispose(); }

    class Row : IReader
    {
        readonly SQLiteDataReader r;
        public Row(SQLiteDataReader r) { this.r = r; }
        public int GetInt32(int i) { return Convert.ToInt32(r.GetValue(i)); }
        public int GetInt32(int i, bool allowNull) { return r.IsDBNull(i) && allowNull ? 0 : GetInt32(i); }
        public string GetString(int i) { return Convert.ToString(r.GetValue(i)); }
        public string GetString(int i, bool allowNull) { return r.IsDBNull(i) && allowNull ? null : GetString(i); }
        public DateTime? GetDateTime(int i, bool allowNull) { return r.IsDBNull(i) && allowNull ? (DateTime?)null : r.GetDateTime(i); }
    }
}
