/*
 * Runs the project-properties workflow rules through ManagedRules.Evaluate on a freshly loaded and
 * opened form project. Each test first opens the form with a given Status through
 * OpenedWithStatus, which requires OpenDCForm to return 1. It then changes Status, runs
 * FieldChangeDC on that field, and checks the offered choices and the form's .CheckedIn attribute.
 */
using System.Data;
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace GenericDC.Tests
{
    /// <summary>The project-properties workflow rules, evaluated as the host evaluates a rule on a device.</summary>
    public class WorkflowRuleTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(WorkflowRuleTests).Assembly.Location);
        private static readonly string Dll = Path.Combine(Dir, "GenericDC.dll");

        private static HostProject Open()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Form.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return project;
        }

        private static int Run(string rule, HostDevice device)
        {
            int result;
            ManagedRules.Evaluate(Dll, rule, device, out result);
            return result;
        }

        /// <summary>
        /// Reads the Caption of each optional-value row in order; a null OptionalValues gives null,
        /// which the tests read as no choices offered.
        /// </summary>
        private static string[] Choices(HostDevice d) =>
            d.OptionalValues?.Rows.Cast<DataRow>().Select(r => (string)r["Caption"]).ToArray();

        private static HostDevice OpenedWithStatus(HostProject project, string status)
        {
            HostDevice field = project.FindDevice("Status");
            field.SetProperty(HostProperty.ValueId, status);
            Assert.Equal(1, Run("GenericDC.OpenDCForm", project.FindDevice("Project form")));
            return field;
        }

        [Fact]
        public void OpenForm_OffersNextStates_AndAChangeMovesThemOn()
        {
            HostProject project = Open();
            HostDevice status = OpenedWithStatus(project, "Draft");

            Assert.Equal(new[] { "Draft", "Review" }, Choices(status));
            Assert.Null(Choices(project.FindDevice("Owner")));

            status.SetProperty(HostProperty.ValueId, "Review");
            Assert.Equal(1, Run("GenericDC.FieldChangeDC", status));

            // As asserted here, the current state comes first and is followed by the states
            // reachable from it: Draft offers Draft and Review, while Review offers Review,
            // Approved and Draft.
            Assert.Equal(new[] { "Review", "Approved", "Draft" }, Choices(status));
            // A change along a transition leaves .CheckedIn at No; the next test shows that a
            // change outside the transitions gives Yes and clears the choices.
            Assert.Equal("No", project.FindDevice("Project form").FindAttribute(".CheckedIn").Value);
        }

        [Fact]
        public void ChangeThatIsNoTransition_ClearsTheChoices()
        {
            HostProject project = Open();
            HostDevice status = OpenedWithStatus(project, "Draft");

            status.SetProperty(HostProperty.ValueId, "Approved");
            Assert.Equal(1, Run("GenericDC.FieldChangeDC", status));

            Assert.Null(Choices(status));
            Assert.Equal("Yes", project.FindDevice("Project form").FindAttribute(".CheckedIn").Value);
        }
    }
}
