/*
 * Tests the NnetEventSink and the advisor table fields against a host form loaded from
 * Advisor.xml. The first test lets the host program build the sink in its object mode and replay
 * the named calls in order, then reads the form's counters. The other tests build sinks directly,
 * or find fields through QaAutomationHelper after OpenForm. Test parallelization is turned off for
 * the assembly because the tests share static host state such as NativeHost and
 * HostMainWindow.Instance.
 */
using System.Collections.Generic;
using System.IO;
using Host;
using NnetGEventSink;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NnetGEventSink.Tests
{
    /// <summary>
    /// The event sink and advisor fields over the host stand-in's form (Advisor.xml: a router's
    /// advisor form with two tabs of fields).
    /// </summary>
    public unsafe class EventSinkTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(EventSinkTests).Assembly.Location);
        private static readonly string Project = Path.Combine(Dir, "Advisor.xml");

        /// <summary>
        /// Registers the loaded project with NativeHost and then opens the main window over it,
        /// returning that window's form.
        /// </summary>
        private static HostForm OpenForm()
        {
            HostProject project = HostProject.Load(Project, DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return HostMainWindow.Open(project).Form;
        }

        /// <summary>
        /// The host makes the sink over its form (Host ... object); the form's control calls it:
        /// nested updates repaint once, at the outer end, and a repaint asked for meanwhile waits.
        /// </summary>
        [Fact]
        public void HostMakesTheSinkOverItsForm_AndTheCallsReachTheForm()
        {
            // Two BeginUpdate calls raise the depth to 2, and the Repaint in between waits. The
            // two EndUpdate calls bring the depth back to 0, which leaves a single repaint.
            int rc = Program.Main(new[] { Project, "object", typeof(NnetEventSink).Assembly.Location, "NnetGEventSink.NnetEventSink",
                "BeginUpdate", "BeginUpdate", "Repaint", "EndUpdate", "EndUpdate", "StartChangeLogging", "RefreshTrees" });
            Assert.Equal(0, rc);

            HostForm form = HostMainWindow.Instance.Form;
            Assert.Equal(0, form.UpdateDepth);
            Assert.Equal(1, form.Repaints);
            Assert.True(form.ChangeLogging);
            Assert.Equal(1, form.TreeRefreshes);

            // A second sink built over the same form's pointer answers for that form.
            var sink = new NnetEventSink(form.Pointer(), null);
            Assert.True(sink.IsFormEnabled());
            Assert.True(sink.Remove());
            sink.DisableProgress(true);
            Assert.True(HostMainWindow.Instance.ProgressDisabled);
            Assert.Equal(NativeHost.Project.FindDevice("Access 1").Index, sink.GetRefreshHint().Index);
        }

        [Fact]
        public void WithoutAFormTheSinkAnswersFalseAndDoesNothing()
        {
            HostForm form = OpenForm();
            // With a null form each call answers false or null, and BeginUpdate leaves the open
            // form's update depth at 0.
            var sink = new NnetEventSink(null, null);

            Assert.False(sink.Remove());
            Assert.False(sink.StartChangeLogging());
            Assert.Null(sink.GetRefreshHint());
            sink.BeginUpdate();
            Assert.Equal(0, form.UpdateDepth);
            // Dialog mode follows the main window, not the sink's form: it is true while the
            // window is open and false after Close.
            Assert.True(sink.IsInDialogMode());
            HostMainWindow.Close();
            Assert.False(sink.IsInDialogMode());
        }

        [Fact]
        public void TableCellsKeepBoolsAsTextAndDropDownsTakeOnlyTheirValues()
        {
            OpenForm();
            var helper = new QaAutomationHelper();
            var solutions = (AdvisorTableField)helper.FindAdvisorField("CisProduct_Solutions_Configuration");
            bool licensed = false;
            // The cell at row 2, column 1 reads as a bool; after writing false, reading it as a
            // string gives "False", so the value is kept as text.
            Assert.True(solutions.GetCellValue(2, 1, ref licensed));
            Assert.True(licensed);
            Assert.True(solutions.SetCellValue(2, 1, false));
            string text = null;
            Assert.True(solutions.GetCellValue(2, 1, ref text));
            Assert.Equal("False", text);
            Assert.False(solutions.GetCellValue(1, 1, ref licensed));  // "Standard" is no bool
            Assert.False(solutions.SetCellValue(0, 9, "x"));           // no row 9
            Assert.Null(solutions.NetActionTbl);                        // a static table has none

            var sites = (AdvisorTableField)helper.FindAdvisorField("CisUniCom_Sites_Config");
            var countries = new List<string>();
            // Row 3, column 1 is a drop-down with four countries, and only those values can be
            // selected; row 1, column 1 has no drop-down.
            Assert.True(sites.GetDropDownContent(3, 1, ref countries));
            Assert.Equal(new[] { "Canada", "France", "Israel", "Japan" }, countries);
            Assert.False(sites.SelectDropDownValue(3, 1, "Narnia"));
            Assert.True(sites.SelectDropDownValue(3, 1, "Canada"));
            Assert.False(sites.GetDropDownContent(1, 1, ref countries));
            Assert.Equal(2, sites.NetActionTbl.Rows);
            Assert.True(sites.NetActionTbl.SelectCell(0, 1));
            Assert.False(sites.NetActionTbl.SelectCell(5, 5));
            Assert.Null(helper.FindAdvisorField("No_Such_Field"));
        }
    }
}
