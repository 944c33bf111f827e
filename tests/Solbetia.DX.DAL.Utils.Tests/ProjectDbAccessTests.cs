/*
 * Builds a throwaway SQLite project from Project.sql next to the test assembly. It reopens the
 * project through ProjectDbAccess over the SQLite3 ODBC driver and checks that graphics ids come
 * back only for instances 1 and 2, as 11 and 12. The file is deleted afterwards.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using Solbetia.DX.DAL.Utils;
using Xunit;

namespace Solbetia.DX.DAL.Utils.Tests
{
    public class ProjectDbAccessTests
    {
        [Fact]
        public void GraphicsIdsAreGivenOnlyForTheCiscoDevicesAmongTheGivenInstances()
        {
            string project = Path.Combine(Path.GetTempPath(), "dal-" + Guid.NewGuid().ToString("N") + ".dxp");
            try
            {
                using (SQLiteConnection c = new SQLiteConnection("Data Source=" + project + ";Version=3"))
                using (SQLiteCommand cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Project.sql")), c))
                {
                    c.Open();
                    cmd.ExecuteNonQuery();
                }
                using (ProjectDbAccess db = new ProjectDbAccess("Driver={SQLite3 ODBC Driver};Database=" + project))
                {
                    // Instances 1 and 2 are Cisco switch and router; 3 is an HPE server.
                    DataTable ids = db.GetProductGraphicsID(new long[] { 1, 2, 3 });
                    // Each row is joined as instance id and graphics id and the results are
                    // sorted, so the order the query returns rows in does not matter.
                    Assert.Equal(new[] { "1 11", "2 12" }, ids.AsEnumerable().Select(r => r["DEVICE_INSTANCE_ID"] + " " + r["GOBJ_ID"]).OrderBy(s => s));
                }
            }
            finally
            {
                // Pooled connections and unfinalized SQLite objects can keep the file open.
                // Clearing the pools and running finalizers first lets File.Delete succeed.
                SQLiteConnection.ClearAllPools();
                GC.Collect();
                GC.WaitForPendingFinalizers();
                File.Delete(project);
            }
        }
    }
}
