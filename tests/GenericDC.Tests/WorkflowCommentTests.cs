/*
 * Checks that the workflow rule still offers the Status field's next states when the favourites
 * settings file has XML comments before the Grid field and before the Owner column. The test
 * rewrites the shared settings file in the output folder, then loads and opens the form project,
 * sets Status to Draft, and runs GenericDC.OpenDCForm on the form device. The finally block writes
 * the original text back so later tests read the file unchanged.
 */
using System.Data;
using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace GenericDC.Tests
{
    /// <summary>The project-properties form when its settings file carries comments among the fields and columns.</summary>
    public class WorkflowCommentTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(WorkflowCommentTests).Assembly.Location);

        [Fact]
        public void SettingsWithCommentsStillGiveTheWorkflowChoices()
        {
            string settings = Path.Combine(Dir, "db", "files", "favorites", "ProjectProperties.xml");
            string original = File.ReadAllText(settings);
            try
            {
                // Each Replace puts a comment just before its target text; if a target were
                // absent, the file would be written back unchanged and the test would no longer
                // cover comments.
                File.WriteAllText(settings, original.Replace("<field name=\"Grid\"", "<!-- the grid -->\n    <field name=\"Grid\"")
                    .Replace("<column refName=\"Owner\" />", "<!-- no workflow for the owner -->\n        <column refName=\"Owner\" />"));
                HostProject project = HostProject.Load(Path.Combine(Dir, "Form.xml"), DeviceLibrary.LoadDefault());
                NativeHost.Open(project);
                HostDevice status = project.FindDevice("Status");
                status.SetProperty(HostProperty.ValueId, "Draft");

                int result;
                ManagedRules.Evaluate(Path.Combine(Dir, "GenericDC.dll"), "GenericDC.OpenDCForm", project.FindDevice("Project form"), out result);

                Assert.Equal(1, result);
                Assert.Equal(new[] { "Draft", "Review" }, status.OptionalValues.Rows.Cast<DataRow>().Select(r => (string)r["Caption"]));
            }
            finally
            {
                File.WriteAllText(settings, original);
            }
        }
    }
}
