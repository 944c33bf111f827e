/*
 * Opens a SQLite file at a unique temporary path and closes it, then checks that the connection
 * property is cleared; the file is deleted after the DAL is disposed.
 */
using System;
using System.IO;
using Solbetia.DX.DAL.Utils;
using Xunit;

namespace Solbetia.DX.DAL.Utils.Tests
{
    public class SQLiteDALTests
    {
        [Fact]
        public void CloseDBReleasesTheConnection()
        {
            string file = Path.Combine(Path.GetTempPath(), "dal-" + Guid.NewGuid().ToString("N") + ".sqlite");
            using (SQLiteDAL dal = new SQLiteDAL())
            {
                Assert.True(dal.OpenDB(file));
                dal.CloseDB();
                Assert.Null(dal.DbConnection);
            }
            File.Delete(file);
        }
    }
}
