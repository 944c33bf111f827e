/*
 * Tests that need no server. They cover the background invoker with its file-backed store,
 * building a ConfigItem from a reply line that has no specification, and picking software-upgrade
 * options out of service details.
 */
using System;
using System.IO;
using System.Threading;
using BeldeTia.Contract;
using BeldeTia.OAGI1;
using Xunit;

namespace BeldeTia.Tests
{
    /// <summary>
    /// How replies are kept and read without a server: the background cache, reply lines and the
    /// service option lists.
    /// </summary>
    public class ReplyHandlingTests
    {
        [Fact]
        public void AsyncInvoker_KeepsTheResultOfTheLatestRequest()
        {
            string file = Path.Combine(Path.GetTempPath(), "profile-" + Guid.NewGuid().ToString("N") + ".xml");
            var store = new StoredObjectFileContainer<string, string>(file);
            // The count of two expects one signal per finished download. Wait returns only after
            // both the slow request and the fast request have completed.
            var finished = new CountdownEvent(2);
            store.SetDownloadFinishedEvent(status => finished.Signal());
            var invoker = new AsyncInvoker<string, string, string>(store);
            var first = new ManualResetEventSlim();
            try
            {
                // The first request blocks until first is set, so it finishes after the second
                // one. The asserts then check that the second key's result, both in memory and in
                // the file, is unchanged by that late completion.
                invoker.Invalidate("alice", "alice", req => { first.Wait(5000); return "profile of alice"; });
                invoker.Invalidate("bob", "bob", req => "profile of bob");
                Assert.True(SpinWait.SpinUntil(() => invoker.GetObject("bob") != null, 5000));
                first.Set();
                Assert.True(finished.Wait(5000));

                DateTime? stored = null;
                Assert.Equal("profile of bob", invoker.GetObject("bob"));
                Assert.Equal("profile of bob", store.GetObjectFromFile("bob", ref stored));
            }
            finally
            {
                // Setting the event again releases the blocked request if an assert threw before
                // the release above. Without it, a background worker could be left waiting for up
                // to five seconds.
                first.Set();
                File.Delete(file);
            }
        }

        [Fact]
        public void ConfigItem_OfAReplyLineWithoutSpecification_KeepsItsLineNumber()
        {
            var line = new ConfigurationLineType
            {
                LineNumber = new IdentifierType1 { Value = "3" },
                ConfiguredItem = new[] { new ConfiguredItemType { Item = new ItemType() } },
            };
            // The line number text "3" becomes curID 3 even though the configured item has no
            // specification details.
            Assert.Equal(3m, new ConfigItem(line).curID);
        }

        [Fact]
        public void SoftwareUpgradeOptions_AreThoseOfTheChosenProgramAndSelections()
        {
            Func<string, string, string, string, GetServiceDetailsItem> item = (program, hardware, engineer, software) => new GetServiceDetailsItem
            {
                BaseParams = new ServicePreferences { ServiceProgramDescription = program, AdvHardwareReplacement = hardware, OnsiteFieldEngineer = engineer, SoftwareUpdate = software },
            };
            // The last item has no BaseParams and must simply be left out of the result, not cause
            // a failure.
            var details = new GetServiceDetailsResult
            {
                ItemList = new[]
                {
                    item("SNTC", "8x5xNBD", "No", "Yes"),
                    item("SNTC", "24x7x4", "No", "Major"),
                    item("Partner Support", "8x5xNBD", "No", "Minor"),
                    new GetServiceDetailsItem(),
                },
            };
            // Only the first item matches program, hardware replacement and field engineer
            // together. The second differs in hardware and the third in program, so only the first
            // item's "Yes" is returned.
            Assert.Equal(new[] { "Yes" }, details.GetSoftwareUpgrade("SNTC", "8x5xNBD", "No"));
        }
    }
}
