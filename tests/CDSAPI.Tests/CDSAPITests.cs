/*
 * Exercises edge cases of the CDS engine on the shared CdsFixture, which has already started the
 * local service, opened the host project and started the engine. The cases are an empty device
 * chunk after a full one, loading a response for a transaction with no downloaded data, and a
 * rules file cut short. All tests share the fixture's single engine and service, so the "CDS"
 * collection runs them one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace CDSAPI.Tests
{
    [Collection("CDS")]
    public class CDSAPITests
    {
        readonly CdsFixture f;
        public CDSAPITests(CdsFixture fixture) { f = fixture; }

        [Fact]
        public void ALaterChunkWithoutDevicesKeepsTheEarlierChunksDevices()
        {
            var t = new CDSTransaction("Chunks", "Chunks.ndx") { RegId = "REG-1", ServiceType = "Network Assessment", NumOfDevices = 3 };
            Assert.True(f.Engine.CreateTransaction(t), f.Engine.ErrorMessage);
            int uploads = 0;
            Assert.True(f.Engine.CreareXMLForDeviceList(t.TransactionId, CdsFixture.ThreeDevices("ch"), ref uploads));
            // The second, empty chunk must neither fail nor reset what the first chunk sent; the
            // ref counter adds up across calls, so it stays at 3.
            Assert.True(f.Engine.CreareXMLForDeviceList(t.TransactionId, new List<CDSDevice>(), ref uploads));
            Assert.Equal(3, uploads);
            Assert.True(f.Engine.UploadTransaction(t.TransactionId), f.Engine.ErrorMessage);

            Assert.Equal(3, f.Cds.Services.Inventory.Get(CdsFixture.User, t.TransactionId).Devices.Count);
        }

        [Fact]
        public void ATransactionWithNoDownloadedDataLoadsWithoutDevices()
        {
            var t = new CDSTransaction("Nothing", "Nothing.ndx") { RegId = "REG-1", ServiceType = "Network Assessment" };
            Assert.True(f.Engine.CreateTransaction(t), f.Engine.ErrorMessage);

            Assert.True(f.Engine.LoadTransactionResponse(t, new string[0], new Dictionary<string, CDSDevice>()));
        }

        [Fact]
        public void ARulesFileEndingInsideAnEntryFailsInsteadOfHanging()
        {
            string rules = Path.Combine(Path.GetTempPath(), "cds-rules-" + Guid.NewGuid().ToString("N") + ".txt");
            // The last line has a pattern but no replacement, so the file ends inside an entry.
            File.WriteAllText(rules, "password .*,password *****,\nsnmp-server community .*\n");
            try
            {
                // Runs on a worker task so that a read that never ends shows up as the ten-second
                // timeout below instead of stalling the whole run.
                Task load = Task.Run(() => RegExService.GetRegExService().InitRegEx2ReplaceList(rules));
                Assert.True(Task.WhenAny(load, Task.Delay(TimeSpan.FromSeconds(10))).Result == load, "the load never ended");
                // Task.Exception is an AggregateException, so the reader's own exception is its
                // InnerException.
                Assert.IsType<EndOfStreamException>(load.Exception.InnerException);
            }
            finally { File.Delete(rules); }
        }
    }
}
