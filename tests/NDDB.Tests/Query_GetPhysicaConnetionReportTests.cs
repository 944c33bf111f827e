/*
 * Builds a throwaway SQLite database through ODBC with the four tables the physical connection
 * report reads, fills it with three nodes and two links from node 1, and checks the report. Each
 * link should appear as one row: the connector's interface name, paired with the CalcName of the
 * node at the other end. The second link's far node has no NODE_IF_TABLE row, yet the expected
 * output still lists it.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using NDDB;
using Xunit;

namespace NDDB.Tests
{
    /// <summary>The NDR's physical connection report, run on an SQLite file through its ODBC driver.</summary>
    public class Query_GetPhysicaConnetionReportTests
    {
        [Fact]
        public void ALinkIsListedWhenAnotherNodeHasAnInterfaceOfTheSameIndex()
        {
            // A new Guid per run keeps repeated runs from reusing an old database file; the "N"
            // format gives 32 hex digits with no hyphens.
            string file = Path.Combine(Path.GetTempPath(), "ndr-" + Guid.NewGuid().ToString("N") + ".db");
            try
            {
                using (var db = new OdbcConnection("Driver={SQLite3};Database=" + file))
                {
                    db.Open();
                    foreach (string sql in new[]
                    {
                        "CREATE TABLE NODE_TABLE (NodeId INTEGER, CalcName TEXT, FlagsPersistent INTEGER)",
                        "CREATE TABLE NODE_IF_TABLE (NodeId INTEGER, InterfaceIndex INTEGER, ifSpeed INTEGER, ifType INTEGER)",
                        "CREATE TABLE SUMMARY_PHYSICAL_CONNECTIONS (ConnectorNodeID INTEGER, ConnectorIfIndex INTEGER, ConnectorIfName TEXT, ConnectedNodeID INTEGER, ConnectedIfIndex INTEGER, ConnectedIfName TEXT)",
                        "CREATE TABLE AD_TYPES_DATA_TABLE (TypeIndex INTEGER, Description TEXT)",
                        "INSERT INTO NODE_TABLE VALUES (1, 'Core', 0), (2, 'Edge', 0), (3, 'Access', 0)",
                        "INSERT INTO NODE_IF_TABLE VALUES (2, 5, 1000000, 6), (1, 7, 1000000, 6)",
                        "INSERT INTO SUMMARY_PHYSICAL_CONNECTIONS VALUES (1, 5, 'Gi1/0/5', 2, 5, 'Gi0/5'), (1, 7, 'Gi1/0/7', 3, 1, 'Fa0/1')",
                        "INSERT INTO AD_TYPES_DATA_TABLE VALUES (6, 'ethernetCsmacd')",
                    })
                    {
                        // Each statement runs as its own command, one per string in the list.
                        using (var cmd = new OdbcCommand(sql, db))
                            cmd.ExecuteNonQuery();
                    }

                    // The report reads over the same open connection, so it sees the rows inserted
                    // above.
                    DataTable report = new Query_GetPhysicaConnetionReport(db).Load_p0();

                    // Assert.Equal compares the sequences element by element, so the rows must
                    // also come back in this order.
                    Assert.Equal(new[] { "Gi1/0/5 Edge", "Gi1/0/7 Access" },
                        report.AsEnumerable().Select(r => r["Interface Name"] + " " + r["Connected To Device"]));
                }
            }
            finally
            {
                // Runs even when the assertion fails; the connection is already disposed by then,
                // since its using block ends inside the try.
                File.Delete(file);
            }
        }
    }
}
