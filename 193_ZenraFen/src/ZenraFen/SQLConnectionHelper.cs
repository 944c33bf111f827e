/*
 * Builds an ODBC connection string for the catalog database, checks that a named SQL Server
 * instance's service is up and that the database opens and holds property rows, and converts the
 * ODBC settings into a SqlClient builder. GetConnectionString prefers a string from the first line
 * of an ini file beside the executing assembly and otherwise falls back to fixed local settings.
 * ValidateSQLConnectivity calls VerifyInstallation (which relies on the private service lookup)
 * before opening the connection and running a count query. Results and errors come back through
 * ref strings, where an empty error message means success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Data;
using System.Data.Common;
using System.ServiceProcess;
using System.Data.Odbc;

namespace ZenraFen
{
    /// <summary>
    /// A helper static class to provide common functionality for SQL Connectivity.
    /// </summary>
    public class SQLConnectionHelper
    {
        private const string DENALI_CMDLINE_VERIFICATION_SCRIPT = "SqlLocalDB info ";
        private const string DENALI_CMDLINE_START_INSTANCE_SCRIPT = "SqlLocalDB start ";
        private const string ELTERIX_DB_INSTANCE_NAME = "NFXSQLDX";
        private const string DENALI_INSTANCE_STATE = "State:";
        private const string DENALI_INSTANCE_STATE_RUNNING = "Running";
        private const string ELTERIX_REGISTRY_SIGNAL_KEY = @"{HKEY_CURRENT_USER\Software\SolbeTia\Solbetia DesignXpert\VerifyDBExists}";
        /// <summary>
        /// Yields a single row whose ROWS_NUM column ValidateSQLConnectivity parses to decide
        /// whether the table is empty.
        /// </summary>
        private const string SQL_QUERY_DB_PROP_EXIST = "SELECT COUNT(*) AS ROWS_NUM FROM TBL_DB_PROP";

        /// <summary>
        /// Both outputs are reset first, so callers get empty strings unless a step fills them;
        /// errMsg is only set when the ini line cannot be parsed by the ODBC builder.
        /// </summary>
        public static void GetConnectionString(ref string connectinString, ref string errMsg)
        {
            errMsg = string.Empty;
            connectinString = string.Empty;

            string ourExePath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // The ini file is looked up next to the assembly file, not in the current working
            // directory.
            string iniFilePath = Path.Combine(ourExePath, "nxvalidation.ini");
            if (File.Exists(iniFilePath))
            {
                string[] lines = File.ReadAllLines(iniFilePath);
                if (lines.Count() > 0)
                {
                    string line = lines[0];
                    // Only the first line is read, and everything up to and including "ODBC;" is
                    // dropped, e.g. "X=ODBC;Driver={SQL Server};Server=s" leaves "Driver={SQL
                    // Server};Server=s".
                    int indexOfOdbc = line.IndexOf("ODBC" + ";");
                    if (indexOfOdbc >= 0)
                    {
                        line = line.Substring(indexOfOdbc + ("ODBC" + ";").Length);
                        try
                        {
                            OdbcConnectionStringBuilder odbcConnectionStringBuilder = new OdbcConnectionStringBuilder(line);
                            // Any user id and password in the ini line are overwritten, so the
                            // credentials always come from here.
                            odbcConnectionStringBuilder["UId"] = "dxuser";
                            odbcConnectionStringBuilder["Pwd"] = "DB_PASSWORD_PLACEHOLDER";
                            connectinString  = odbcConnectionStringBuilder.ToString();
                        }
                        catch (Exception ex)
                        {
                            errMsg = ex.ToString();
                        }
                        // Returning here means the fallback is used only when the file is missing,
                        // empty or lacks "ODBC;" on its first line; a parse failure returns an
                        // empty string with errMsg set instead of falling back.
                        return;
                    }        
                }
            }

            // The fallback uses a local shared-memory server, SQL authentication, the DxCatalog
            // database and a 45 second timeout.
            OdbcConnectionStringBuilder odbcConnectionStringBuilder1 = new OdbcConnectionStringBuilder() { Driver = "SQL Server" };
            odbcConnectionStringBuilder1.Add("Server", "lpc:.\\ElterixSqlDx");
            odbcConnectionStringBuilder1.Add("trusted_connection", "No"/*Windows authentication*/);
            odbcConnectionStringBuilder1.Add("database", "DxCatalog");
            odbcConnectionStringBuilder1.Add("UId", "dxuser");
            odbcConnectionStringBuilder1.Add("Pwd", "DB_PASSWORD_PLACEHOLDER");
            odbcConnectionStringBuilder1.Add("Connection Timeout", 45);
            connectinString = odbcConnectionStringBuilder1.ConnectionString;
        }
        /// <summary>
        /// Steps run in order and stop at the first failure: installation check, opening the
        /// connection, then the count query. retConnectinString is set to the input only after a
        /// successful open and cleared on any later failure; if the installation check fails it is
        /// left untouched.
        /// </summary>
        public static void ValidateSQLConnectivity(string connectionString, ref string retConnectinString, ref string errMsg)
        {
            // 1. Check SQL Server prerequisits:
            //  1.1 Is SQL Server installed
            //  1.2 Is SQL Server Instance installed
            //  1.3 Is SQL Server instance running\
            VerifyInstallation(ref errMsg);
            // errMsg is never cleared here and VerifyInstallation writes it only on failure, so a
            // non-empty value passed in also skips the connection check.
            if (string.IsNullOrEmpty(errMsg))
            {
                // 2. Check SQL Server Conenction

                using (OdbcConnection connection = new OdbcConnection(connectionString))
                {
                    try
                    {
                        connection.Open();
                        retConnectinString = connectionString;
                    }
                    catch (Exception err)
                    {
                        errMsg = string.Format("System failed to open SQL Server Database. {0}", err.ToString());
                        retConnectinString = string.Empty;
                        return;
                    }

                    using (OdbcCommand command = new OdbcCommand(SQL_QUERY_DB_PROP_EXIST.Trim(), connection))
                    {
                        try
                        {
                            OdbcDataReader dr = command.ExecuteReader();
                            // A COUNT(*) query normally returns one row, so getting none is
                            // treated as the table being unreadable.
                            if (dr == null || dr.HasRows == false || !dr.Read())
                            {
                                errMsg = "DXCatalog.mdf - TBL_DB_PROP could not be open.";
                                retConnectinString = string.Empty;
                                connection.Close();
                                return;
                            }
                            int rowsNum;
                            // If ROWS_NUM does not parse as an int, no error is set and the
                            // connection string from the open step is kept.
                            if (int.TryParse(dr["ROWS_NUM"].ToString(), out rowsNum))
                            {
                                // Zero rows counts as failure even though the query itself ran.
                                if (rowsNum == 0)
                                {
                                    errMsg = "DXCatalog.mdf - TBL_DB_PROP table is empty.";
                                    retConnectinString = string.Empty;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            errMsg = string.Format("GetDBConnectionString::ExecuteReader: {0}", e.ToString());
                            retConnectinString = string.Empty;
                            connection.Close();
                            return;
                        }

                    }
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Returns null when GetConnectionString reports an error; otherwise copies server,
        /// database, user id and password from the ODBC string into a SqlClient builder. Connection
        /// string builder keys match case-insensitively, so "Uid" finds the "UId" entry written
        /// earlier.
        /// </summary>
        public static DbConnectionStringBuilder GetSqlConnectionStringBuilder()
        {
            string odbcConnectionStr = string.Empty;
            string errMsg2 = string.Empty;

            GetConnectionString(ref odbcConnectionStr, ref errMsg2);
            if (!string.IsNullOrEmpty(errMsg2))
                return null;
            
            OdbcConnectionStringBuilder odbcConnectionStringBuilder = new OdbcConnectionStringBuilder(odbcConnectionStr);


            SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder();
            object val;
            odbcConnectionStringBuilder.TryGetValue("Server", out val);
            sqlConnectionStringBuilder.DataSource = val as string;
            odbcConnectionStringBuilder.TryGetValue("database", out val);
            sqlConnectionStringBuilder.InitialCatalog = val as string;
            odbcConnectionStringBuilder.TryGetValue("Uid", out val);
            sqlConnectionStringBuilder.UserID = val as string;
            odbcConnectionStringBuilder.TryGetValue("Pwd", out val);
            sqlConnectionStringBuilder.Password = val as string;

            // SQL authentication uses the copied user id and password; multiple active result sets
            // let several readers stay open on one connection.
            sqlConnectionStringBuilder.IntegratedSecurity = false;
            sqlConnectionStringBuilder.MultipleActiveResultSets = true;

            return sqlConnectionStringBuilder;
        }

        /// <summary>
        /// Writes errMsg only on failure and leaves it unchanged otherwise.
        /// </summary>
        public static void VerifyInstallation(ref string errMsg)
        {
            
            if(!CheckSQLExpressPrerquisits())
            {
                errMsg = "SQL Server is not installed properly.";
                return;
            }
        }

        /// <summary>
        /// True when any service named "MSSQL$" plus the instance constant, compared ignoring case,
        /// is running or start pending; a stopped instance counts as not installed and is not
        /// started here.
        /// </summary>
        private static Boolean CheckSQLExpressPrerquisits()
        {
            // Prepare the service name
            string lookupServiceName = string.Format("MSSQL${0}", ELTERIX_DB_INSTANCE_NAME);

            // Grab all the services on the system 
            ServiceController[] services = System.ServiceProcess.ServiceController.GetServices();

            // Query all the services to find the correct instance 
            IEnumerable<ServiceController> query = services.Where((ServiceController service) =>
            {
                // Check against the service name (case insensitive)
                return (service.ServiceName.Equals(lookupServiceName, StringComparison.InvariantCultureIgnoreCase) &&
                    // Check the Status of the service
                    (service.Status == ServiceControllerStatus.Running || service.Status == ServiceControllerStatus.StartPending));
            });

            // Return the result 
            return query.Count() > 0;
        }

    }
}
