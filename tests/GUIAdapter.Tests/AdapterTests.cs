using System;
using System.IO;
using GUIAdapter;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GUIAdapter.Tests
{
    /// <summary>The busy indicator and in-place busy mode over the host stand-in's main window.</summary>
    public class AdapterTests
    {
        private static readonly string Campus = Path.Combine(Path.GetDirectoryName(typeof(AdapterTests).Assembly.Location), "Campus.xml");

        /// <summary>
        /// As a plug-in runs a long operation: Init from the host's call (Host ... call GUIAdapter.dll
        /// GUIAdapter.Adapter Init ...), progress through ProgressCallbackMethod, Destroy at its end.
        /// </summary>
        [Fact]
        public void InitShowsTheIndicatorOverTheMainWindowProgressReachesItAndDestroyClosesIt()
        {
            // An exit code of 0 means the host call reached Init with the caption and the message.
            Assert.Equal(0, Program.Main(new[] { Campus, "call", typeof(Adapter).Assembly.Location, "GUIAdapter.Adapter", "Init", "Apply Services", "Contacting CCW" }));
            HostBusyIndicator busy = HostBusyIndicator.Current;
            Assert.Equal("Apply Services", busy.Caption);
            Assert.Equal(HostMainWindow.Instance.Handle, busy.ParentHandle);

            bool canceled = false;
            Adapter.ProgressCallbackMethod("Reading 3 devices", ref canceled);
            Assert.False(canceled);
            // Cancelling the indicator is reported back through the ref flag on the next progress
            // call.
            busy.Canceled = true;
            Adapter.ProgressCallbackMethod("Reading prices", ref canceled);
            Assert.True(canceled);
            Assert.Equal(new[] { "Reading 3 devices", "Reading prices" }, busy.Messages);

            // Passing an explicit handle replaces the current indicator with one parented to that
            // handle.
            Adapter.Init("Import ConfigSet", "", new IntPtr(0x4242));
            Assert.Equal(0x4242, HostBusyIndicator.Current.ParentHandle);
            Adapter.Destroy();
            Assert.Null(HostBusyIndicator.Current);
            // A second Destroy with no indicator shown must not throw.
            Adapter.Destroy();
        }

        [Fact]
        public void LongOperationsRunInPlaceOnlyInTheHostsOwnMainWindow()
        {
            Adapter.InitProgressIndicator();
            HostMainWindow main = HostMainWindow.Open(null);
            int depthDuringRun = -1;
            // The in-place depth is read inside the operation, where it is 1, and it drops back to
            // 0 afterwards.
            Assert.True(ElterixAPI.ProgressIndicator.MethodWithTask(() => { depthDuringRun = main.InPlaceOperations; return true; }, true));
            Assert.Equal(1, depthDuringRun);
            Assert.Equal(0, main.InPlaceOperations);

            main.Internal = false;
            // The operation's false result is returned as is.
            Assert.False(ElterixAPI.ProgressIndicator.Method(() => false));
            HostMainWindow.Close();
            Assert.True(ElterixAPI.ProgressIndicator.Method(() => true));
            // Only the first operation entered in-place mode. The runs with Internal false and
            // with no main window did not.
            Assert.Equal(1, main.InPlaceOperationsRun);
            Adapter.DestroyProgressIndicator();
            // After DestroyProgressIndicator the delegate is null, so callers can tell that no
            // indicator is installed.
            Assert.Null(ElterixAPI.ProgressIndicator.Method);
        }

        [Fact]
        public void AnOperationThatThrowsStillEndsTheInPlaceMode()
        {
            Adapter.InitProgressIndicator();
            HostMainWindow main = HostMainWindow.Open(null);
            // The exception reaches the caller unchanged.
            Assert.Throws<InvalidOperationException>(() => ElterixAPI.ProgressIndicator.Method(() => throw new InvalidOperationException("No device selected")));
            // The in-place depth is back to 0 even though the operation threw.
            Assert.Equal(0, main.InPlaceOperations);
            HostMainWindow.Close();
            Adapter.DestroyProgressIndicator();
        }
    }
}
