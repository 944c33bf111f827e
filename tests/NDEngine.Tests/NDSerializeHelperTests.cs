/*
 * Saves an entity table for a two-switch stack as a JSON attribute of device 1 in a fresh
 * discovery database. It then checks NDSerializeHelper's stack test against it. A device whose
 * serial number appears as a member of another device's stack counts as a non-main part, while
 * device 1, which reported the stack, does not. The database lives in a per-test temp folder,
 * which Dispose deletes after closing the database without saving.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using NDEngine.General;
using NDEngine.Utils;
using Newtonsoft.Json;
using Xunit;

namespace NDEngine.Tests
{
    public class NDSerializeHelperTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "nd-serialize-" + Guid.NewGuid().ToString("N"));

        public NDSerializeHelperTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Discovery.CloseDBNoSave();
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        [Fact]
        public void SwitchFoundAsAMemberOfAnotherNodesStackIsANonMainPart()
        {
            Assert.True(Discovery.PrepareForNewDiscovery(Path.Combine(_dir, "stack.sqlite")));
            var table = new DataTable();
            // Fourteen columns are named 0 to 13. Each row below supplies only twelve values, so
            // the last two columns stay empty.
            for (int i = 0; i <= 13; i++)
            {
                table.Columns.Add(i.ToString());
            }
            // entPhysicalTable of a two-switch stack: the stack itself (class 11), then each member chassis (class 3).
            table.Rows.Add("1", null, null, null, "0", "11", null, "Stack", null, null, null, "");
            table.Rows.Add("1001", null, null, null, "1", "3", null, "Switch 1", null, null, null, "FOC1111A1AA");
            table.Rows.Add("2001", null, null, null, "1", "3", null, "Switch 2", null, null, null, "FOC2222B2BB");
            // The table is stored under device 1 at 10.0.0.1. CollectSNEntityRelations builds its
            // map from these saved attributes.
            Discovery.DbDal.SaveDeviceAttributeToDb(1, "10.0.0.1", "1.3.6.1.2.1.47.1.1.1.1", JsonConvert.SerializeObject(table), 1);

            var map = NDSerializeHelper.CollectSNEntityRelations();

            Assert.True(NDSerializeHelper.IsMNonMainPartOfStack(map, new Device(IPAddress.Parse("10.0.0.2")) { Id = 2, SerialNumber = "FOC2222B2BB" }));
            Assert.False(NDSerializeHelper.IsMNonMainPartOfStack(map, new Device(IPAddress.Parse("10.0.0.1")) { Id = 1, SerialNumber = "FOC1111A1AA" }));
        }
    }
}
