/*
 * Drives WmiCommandHelper through native-style function pointers to delegates and records each
 * callback in a shared list. One test checks that a failed query is logged and leaves no results;
 * the other checks that the first registered progress callback wins and that Destroy silences
 * callbacks and refuses later queries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace ZenriDex.Tests
{
    // WMI (root\cimv2 over DCOM) exists only on Windows; Mono's System.Management does not
    // implement it, so here the host's request reaches the helper's failure path.
    public class WmiCommandHelperTests
    {
        /// <summary>
        /// Static and shared by both tests, so each test clears or reads it only around its own
        /// calls.
        /// </summary>
        static readonly List<string> Calls = new List<string>();
        /// <summary>
        /// The delegates sit in static readonly fields so the garbage collector cannot reclaim them
        /// while native pointers to them are still registered.
        /// </summary>
        static readonly WmiCommandHelper.CommandResultCallback OnResult = (r, err, id) => Calls.Add("result " + id + " " + err);
        static readonly WmiCommandHelper.ProgressCallback OnProgress = id => Calls.Add("progress " + id);
        static readonly WmiCommandHelper.ProgressCallback Other = id => Calls.Add("other " + id);

        /// <summary>
        /// The static constructor runs once before either test, so OnResult and OnProgress are
        /// always the first callbacks registered.
        /// </summary>
        static WmiCommandHelperTests()
        {
            // As the native discovery engine does through NativeBridge: pointers to its callbacks.
            WmiCommandHelper.InitCallbacks(Marshal.GetFunctionPointerForDelegate(OnResult), Marshal.GetFunctionPointerForDelegate(OnProgress));
        }

        /// <summary>
        /// Gives every call a fresh log file; the log path and the debug flag are static settings
        /// on the helper, so the most recent call applies.
        /// </summary>
        static string Log(bool debug)
        {
            var log = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".log");
            WmiCommandHelper.SetLogAndDebugMode(log, debug);
            return log;
        }

        [Fact]
        public void QueryWithoutWmiIsRefusedAndLoggedAndCollectsNothing()
        {
            var log = Log(false);
            var helper = new WmiCommandHelper();

            Assert.False(helper.QueryIP("127.0.0.1", "admin", "secret", 5000, 7));

            Assert.Contains("CreateNewManagementScope - Exception for IP: 127.0.0.1", File.ReadAllText(log));
            List<Dictionary<string, string>> found;
            // After the failed query, GetInformation returns false and GetData clears the string
            // it was given.
            Assert.False(helper.GetInformation("OS", out found));
            string data = "x";
            helper.GetData(ref data);
            Assert.Equal("", data);
        }

        [Fact]
        public void FirstRegisteredCallbackStaysAndDestroyStopsCallbacks()
        {
            var log = Log(true);
            // A second registration with a different progress callback; the assertion below shows
            // it is ignored.
            WmiCommandHelper.InitCallbacks(IntPtr.Zero, Marshal.GetFunctionPointerForDelegate(Other));
            var helper = new WmiCommandHelper();
            helper.QueryIP("10.0.0.9", "u", "p", 0, 12);
            // Clears anything the query itself reported, so only the two OnProgress calls below
            // are counted.
            Calls.Clear();

            helper.OnProgress();
            helper.Destroy();
            // Once Destroy has run, OnProgress adds nothing, so the list holds a single entry
            // carrying the query's id 12.
            helper.OnProgress();

            Assert.Equal(new[] { "progress 12" }, Calls);
            Assert.False(helper.QueryIP("10.0.0.9", "u", "p", 0, 13));
            // The refusal after Destroy is logged, which this test can read because debug mode is
            // on.
            Assert.Contains("Already canceled the query to ip 10.0.0.9", File.ReadAllText(log));
        }
    }
}
