/*
 * Loads a host project, opens it natively, and runs the GenericDC OpenDCForm rule on the project
 * form while the status reads Approved. It then sets the status to Review and runs FieldChangeDC
 * on the status device. The test checks that the rule returns 1, that the status offers Review,
 * Approved and Draft in that order, and that the form's .CheckedIn attribute reads No.
 */
using System.Data;
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace GenericDC.Tests
{
    public class FieldChangeDCTests
    {
        /// <summary>
        /// Form.xml and GenericDC.dll are read from the folder of the test assembly itself.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(FieldChangeDCTests).Assembly.Location);

        [Fact]
        public void MoveOfferedByATransitionWithANamedReasonIsTaken()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Form.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            HostDevice status = project.FindDevice("Status");
            status.SetProperty(HostProperty.ValueId, "Approved");
            int result;
            ManagedRules.Evaluate(Path.Combine(Dir, "GenericDC.dll"), "GenericDC.OpenDCForm", project.FindDevice("Project form"), out result);

            status.SetProperty(HostProperty.ValueId, "Review");
            ManagedRules.Evaluate(Path.Combine(Dir, "GenericDC.dll"), "GenericDC.FieldChangeDC", status, out result);

            Assert.Equal(1, result);
            Assert.Equal(new[] { "Review", "Approved", "Draft" }, status.OptionalValues?.Rows.Cast<DataRow>().Select(r => (string)r["Caption"]));
            Assert.Equal("No", project.FindDevice("Project form").FindAttribute(".CheckedIn").Value);
        }
    }
}
