/*
 * Wraps one OleDb connection to an Access-format file behind a static Instance. Create disposes
 * the previous instance, stores the password in a static field and then opens the file.
 * BuildConnectorString reads that field, so the password must be stored before any open. Instance
 * methods run the query classes or raw SQL on the shared connection. Most of them catch every
 * exception and return null, -1 or false instead.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Collections;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace NDDB
{
    public class DBAccess : IDisposable
    {
        /// <summary>
        /// Keeps a second Dispose, from the finalizer or an explicit call, from closing the
        /// connection again.
        /// </summary>
        private bool _isDisposed;
        private DbConnection _db;
        /// <summary>
        /// Static, so every open, including the one for the default file in GetDefaultParams, uses
        /// the password given to the last Create.
        /// </summary>
        private static string _password;

        /// <summary>
        /// When the file does not exist, _db stays null: IsDbOpen is false, and calls that use _db
        /// fail inside their try blocks and return their fallback value.
        /// </summary>
        private DBAccess(string path)
        {
            _isDisposed = false;

            if (!File.Exists(path))
                return;

            _db = OpenDB(path);
        }

        ~DBAccess()
        {
            Dispose();
        }

        //Dispose
        public void Dispose()
        {
            if (_isDisposed)
                return;

            _isDisposed = true;

            CloseDB(ref _db);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The old instance is disposed before it is replaced, so only one connection is held
        /// through Instance at a time. Instance is replaced even when opening the new file fails.
        /// </summary>
        public static DBAccess Create(string path, string password)
        {
            if (Instance != null)
            {
                Instance.Dispose();
            }

            _password = password;

            Instance = new DBAccess(path);

            return Instance;

        }


        /// <summary>
        /// The result holds the Provider and Data Source keys, and a database password key only
        /// when a non-empty password was stored. With no provider given, the one for the process
        /// bitness is used.
        /// </summary>
        public static string BuildConnectorString(string path, string provider = null)
        {

            if (string.IsNullOrEmpty(provider))
                provider = DBAccess.GetProvider();

            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder
            {
                Provider = provider,
                DataSource = path
            };

            // Add password
            if (!string.IsNullOrEmpty(_password))
                builder.Add("Jet OLEDB:Database Password", _password);

            return builder.ToString();

        }

        private static string GetProvider()
        {
            // A pointer size of 8 bytes means a 64-bit process, and such a process gets the ACE
            // provider. The Jet provider is used only when the process is 32-bit.
            bool is64Bit = (Marshal.SizeOf(typeof(IntPtr)) == 8);
            return is64Bit ? "Microsoft.ACE.OLEDB.12.0" : "Microsoft.Jet.OLEDB.4.0";
        }

        /// <summary>
        /// Returns an open connection that the caller owns, or null when the path is empty or when
        /// building or opening fails. A connection that fails to open is disposed before null is
        /// returned.
        /// </summary>
        public static DbConnection OpenDB(string path)
        {
            try
            {
                if (string.IsNullOrEmpty(path))
                    return null;

                OleDbConnection db = new OleDbConnection(BuildConnectorString(path, GetProvider()));

                try
                {

                    db.Open();
                }
                catch
                {
                    db.Dispose();
                    return null;
                }

                return db;

            }
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Passed by ref so the field itself becomes null, which makes IsDbOpen report false after
        /// Dispose.
        /// </summary>
        private static void CloseDB(ref DbConnection db)
        {

            try
            {
                if (db != null)
                {
                    db.Dispose();
                    db = null;
                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Set only by Create; it is null until the first Create call.
        /// </summary>
        public static DBAccess Instance { get; private set; }

        public DbConnection GetDbConnection()
        {
            return _db;
        }

        /// <summary>
        /// The data source of the current connection, which is the file path given to Create. It
        /// needs both Instance and its connection to be non-null.
        /// </summary>
        public static string NdrFileName
        {
            get
            {
                return DBAccess.Instance._db.DataSource;
            }
        }

        /// <summary>
        /// Maps each parameter name to its value. The query leaves out rows with null or empty
        /// values, and any failure, such as a duplicate name, makes the method return null.
        /// </summary>
        public IDictionary GetParams()
        {
            Query_GetParamsTable query = new Query_GetParamsTable(_db);

            try
            {
                return query.Load_p0().ToDictionary<string, string>("Name", "Value");
            }
            catch (Exception ex)
            {

            }

            return null;
        }

        public bool IsDbOpen
        {
            get
            {
                return _db != null && _db.State == ConnectionState.Open;
            }
        }

        /// <summary>
        /// Tries the update first, and success means exactly one row changed. Any other count, or
        /// an exception, falls through to the insert, so a name that is missing gets a new row. The
        /// method returns true only when one of the two statements affected exactly one row.
        /// </summary>
        public bool UpdateParam(string paramName, string paramValue)
        {

            bool res = false;
            //Update first 
            try
            {
                Query_UpdateParamsTable cmd = new Query_UpdateParamsTable(_db);
                cmd.Name = paramName;
                cmd.Val = paramValue;

                res = cmd.ExecuteNonQuery_p2() == 1;

                if (res == true)
                    return true;
            }
            catch
            {
            }

            //No row to update, row doesn't exists
            try
            {
                Query_InsertParamsTable cmd = new Query_InsertParamsTable(_db);
                
                cmd.Name = paramName;
                cmd.Val = paramValue;

                res = cmd.ExecuteNonQuery_p2() == 1;
            }
            catch
            {
            }

            return res;
        }

        public IDictionary GetDefaultParams()
        {
            // The default file sits at a fixed relative path under the directory of the executing
            // assembly. It is opened on its own connection with the current static password and is
            // disposed by the using block.
            string appName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\db\files\nd\ADDB.ndr";

            using (DbConnection defaultDb = OpenDB(appName))
            {
                if (defaultDb == null)
                    return null;

                Query_GetParamsTable query = new Query_GetParamsTable(defaultDb);

                try
                {
                    return query.Load_p0().ToDictionary<string, string>("Name", "Value");
                }
                catch (Exception ex)
                {

                }
                return null;
            }
        }

        /// <summary>
        /// Returns the rows for the component tree of the node, or null when the query throws.
        /// </summary>
        public System.Data.DataTable GetDeviceTree(int nodeId)
        {
            DataTable dt = null;

            Query_GetNodeTree sqlQuery = new Query_GetNodeTree(_db);

            sqlQuery.NodeId = nodeId;


            try
            {
                dt = sqlQuery.Load_p1();
            }
            catch (Exception ex)
            {

            }
            return dt;
        }

        /// <summary>
        /// Returns the attribute rows for the node and its components, or null when the query
        /// throws.
        /// </summary>
        public System.Data.DataTable GetDeviceAttr(int nodeId)
        {
            DataTable dt = null;

            Query_GetNodesAttr sqlQuery = new Query_GetNodesAttr(_db);

            sqlQuery.NodeId = nodeId;


            try
            {
                dt = sqlQuery.Load_p1();
            }
            catch (Exception ex)
            {

            }
            return dt;
        }

        /// <summary>
        /// Returns the discovery table with no parameters, or null on failure.
        /// </summary>
        public System.Data.DataTable GetDiscoveryResults()
        {
            Query_GetDiscoveryResults sqlQuery = new Query_GetDiscoveryResults(_db);


            try
            {
                return sqlQuery.Load_p0();
            }
            catch (Exception ex)
            {
                
            }

            return null;
        }


        /// <summary>
        /// Returns the physical connection report, or null on failure.
        /// </summary>
        public System.Data.DataTable GetPhysicaConnetionReportDT()
        {
            DataTable dt = null;

            Query_GetPhysicaConnetionReport sqlQuery = new Query_GetPhysicaConnetionReport(_db);


            try
            {
                dt = sqlQuery.Load_p0();
            }
            catch (Exception ex)
            {

            }
            return dt;
        }

        /// <summary>
        /// Returns the VLAN membership report, or null on failure.
        /// </summary>
        public System.Data.DataTable GetVLANsReportDT()
        {
            DataTable dt = null;

            Query_GetVlansReport sqlQuery = new Query_GetVlansReport(_db);

            try
            {
                dt = sqlQuery.Load_p0();
            }
            catch (Exception ex)
            {
                
            }
            return dt;
        }

        /// <summary>
        /// Returns the report of switch ports mapped to VLANs, or null on failure.
        /// </summary>
        public System.Data.DataTable GetSwitchPortsToVlansReportDT()
        {
            System.Data.DataTable dt = null;

            Query_GetSwitchPortsToVlansReport sqlQuery = new Query_GetSwitchPortsToVlansReport(_db);

            try
            {
                dt = sqlQuery.Load_p0();
            }
            catch (Exception ex)
            {

            }
            return dt;
        }


        /// <summary>
        /// Runs the text as given, with no parameters, and returns its rows, or null when it
        /// throws.
        /// </summary>
        public DataTable RunQuery(string queryStr)
        {
            try
            {
                using (DbCommand cmd = _db.CreateCommand())
                {
                    cmd.CommandText = queryStr;

                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        DataTable dt = new DataTable();

                        dt.Load(reader);

                        return dt;
                    }
                }
            }
            catch (Exception ex)
            {

            }
            return null;
        }

        /// <summary>
        /// Any exception from the statement is swallowed, so the caller gets no result and no
        /// error.
        /// </summary>
        public void ExecuteNonQuery(string queryStr)
        {
            try
            {
                using (DbCommand cmd = _db.CreateCommand())
                {
                    cmd.CommandText = queryStr;

                    cmd.ExecuteNonQuery();

                }
            }
            catch (Exception ex)
            {

            }

            return;
        }

        public void ClearTable(string tblName)
        {
            try
            {
                using (DbCommand cmd = _db.CreateCommand())
                {
                    // All square brackets are removed before the name is wrapped in brackets; for
                    // example, "A]B" becomes "[AB]".
                    string safeName = tblName.Replace("[", "").Replace("]", "");

                    cmd.CommandText = @"Delete from [" + safeName + "]";

                    cmd.ExecuteNonQuery();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns -1 when the attribute row is missing, empty or not numeric. The invariant
        /// culture makes "4.5" parse as 4.5 whatever the decimal separator of the machine is.
        /// </summary>
        public double GetNdrVersion()
        {
            double version = -1;

            try
            {
                string query = "SELECT AttrVal FROM GENERAL_ATTRIBUTES WHERE AttrName='NDVersion'";

                DataTable val = RunQuery(query);

                if (val != null && val.Rows.Count > 0)
                {
                    string ver = val.Rows[0]["AttrVal"] as string;

                    if (!string.IsNullOrEmpty(ver))
                        version = Convert.ToDouble(ver, System.Globalization.CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {
                
            }
            return version;
        }
    }

    
}
