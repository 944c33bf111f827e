using System;
using System.Data.Common;
using System.Data.Odbc;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// Maintains OdbcConnection
    /// </summary>
    public class ConnectionProvider
    {
        private  OdbcConnection connection;
        private string connectionString;

        #region Singlton

        /// <summary>
        /// One shared instance serves every caller, and locking on it serialises all calls to
        /// GetConnection.
        /// </summary>
        private static ConnectionProvider sConnectionProvider = new ConnectionProvider();

        /// <summary>
        /// Keeps track of and returns the OdbcConnection that is opened for the caller.
        /// The calling code does not have to remember to open or close the connection 
        /// (unless the force flag is turned on)
        /// </summary>
        /// <param name="strConnnectinString">db connection string</param>
        /// <param name="forceReopen">force to close and reopen the connection string defined by strConnnectinString</param>
        /// <returns></returns>
        public static OdbcConnection GetConnection(string strConnnectinString, bool forceReopen)
        {
            OdbcConnection returnConnection = null;
            lock (sConnectionProvider)
            {
                try
                {
                    // Comparing by string value means only a changed connection string drops the
                    // cached connection; an identical string keeps it open across calls.
                    if (sConnectionProvider.connectionString != strConnnectinString)
                    {
                        // Dispose of previous connection.
                        if (sConnectionProvider.connection != null)
                        {
                            // The old connection targets the previous string and is disposed
                            // before a new one is opened, so two cached connections never coexist.
                            sConnectionProvider.connection.Dispose();
                            sConnectionProvider.connection = null;
                        }

                        // Create a new connection
                        sConnectionProvider.connectionString = strConnnectinString.Clone() as string;
                    }

                    // This runs after the string check, so a reopen forced on a new string finds
                    // the connection already null and just opens once.
                    if (forceReopen && sConnectionProvider.connection != null)
                    {
                        // close the connection so that we get refreshed information
                        try
                        {
                            sConnectionProvider.connection.Dispose();
                        }
                        catch (Exception e)
                        {
                            System.Diagnostics.Trace.WriteLine(e.ToString());
                        }
                        // Cleared even when Dispose throws, so the next block always builds a
                        // fresh connection.
                        sConnectionProvider.connection = null;
                    }

                    if (sConnectionProvider.connection == null)
                    {
                        OdbcConnection newConnection = new OdbcConnection(sConnectionProvider.connectionString);
                        newConnection.Open();
                        sConnectionProvider.connection = newConnection;
                    }

                    // Any failure above leaves this unset, so callers get null rather than an
                    // exception and must check for it.
                    returnConnection = sConnectionProvider.connection;
                }
                catch (Exception e)
                {
                    System.Diagnostics.Trace.WriteLine(e.ToString());
                }
            }
            
            return returnConnection;

        }
        #endregion
    }
}
