/*
 * Checks that the Salesforce customizer, run twice in one process, writes each system XML with
 * that file's own attribute groups. Customize copies the test Salesforce.xml into a named
 * subfolder, points it at the local server and puts the Budget mapping in the given group. It then
 * logs in, clicks Next through five customizer screens from a timer and closes the completion
 * message box. BudgetGroup reads the group back from the written file. The single test runs this
 * twice in turn with different groups.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RenveRix.common.interfaces;
using QuaraVo.interfaces;
using SalesforceConnectorDesktopUtils;
using Xunit;
using Consts = RenveRix.common.Consts;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;

namespace ConnectorTests
{
    /// <summary>The customizer's generated system XML when it runs more than once in one process.</summary>
    public class SalesforceXmlGeneratorTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "sfg-" + Guid.NewGuid().ToString("N"));
        private readonly SalesforceServer.SalesforceServer _server;

        public SalesforceXmlGeneratorTests()
        {
            Directory.CreateDirectory(_dir);
            // The server listens on the port of the production login address, the same one the
            // desktop dialog tests use.
            _server = new SalesforceServer.SalesforceServer(new Uri(SalesforceConnector.SalesforceConsts.SfEnvironmentUrl.Production).Port,
                Path.Combine(_dir, "server"), "jo@design.test", "pw-1", "TOKEN").Start();
        }

        public void Dispose()
        {
            _server.Stop();
            Directory.Delete(_dir, true);
        }

        /// <summary>Walks the customizer through its screens on a copy of the test system XML with Budget in the given group.</summary>
        private string Customize(string name, string budgetGroup)
        {
            string dir = Path.Combine(_dir, name);
            Directory.CreateDirectory(dir);
            string xml = Path.Combine(dir, "Salesforce.xml");
            // If the template's Budget mapping text differs from this pattern, Replace changes
            // nothing and the group stays SFDC.
            File.WriteAllText(xml, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Salesforce.xml"))
                .Replace("{TargetURL}", _server.LoginUrl)
                .Replace("TargetAttribute=\"Budget\" TargetAttributeFriendlyName=\"Budget\" TargetAttrGroup=\"SFDC\"",
                         "TargetAttribute=\"Budget\" TargetAttributeFriendlyName=\"Budget\" TargetAttrGroup=\"" + budgetGroup + "\""));
            TestContext ctx = new TestContext(xml, Path.Combine(dir, "Campus.npz"), null);
            ICRM crm = new SalesforceConnector.Creator().CreateCRM(xml);
            ICRMDesktopUtils utils = new Creator().CreateCRMDesktopUtils(crm);
            string errMsg = ""; Consts.ReturnCode rc = Consts.ReturnCode.Success;
            Assert.True(crm.Login(ctx, "jo@design.test", "pw-1", "TOKEN", ref errMsg, ref rc), errMsg);

            int next = 0;
            // Every form seen on a tick is kept, so all of them can be disposed on this thread
            // after the dialog returns.
            var shown = new System.Collections.Generic.HashSet<Form>();
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (form == null) return;
                shown.Add(form);
                // next counts actions. Values 0 to 4 are Next clicks on the customizer, 5 closes
                // the message box, and above 5 the timer disposes itself. A tick that finds any
                // other form on top does nothing.
                if (next < 5 && form.GetType().Name == "FormCustomizer")
                {
                    Button button = (Button)form.Controls.Find("ButtonNext", true).Single();
                    // Posted through BeginInvoke, so the click runs on the form's message loop
                    // rather than inside the tick.
                    form.BeginInvoke(new Action(button.PerformClick));
                    next++;
                }
                else if (next == 5 && form.GetType().Name == "MessageBoxForm") { form.Close(); next++; }
                else if (next > 5) timer.Dispose();
            };
            timer.Start();
            Assert.True(utils.CustomizeXml(ctx, ref errMsg, ref rc), errMsg);
            // Disposed here, on this thread, rather than by the finalizer after the display is gone.
            foreach (Form form in shown) form.Dispose();
            return xml;
        }

        private static string BudgetGroup(string xml)
        {
            // Single fails the test unless exactly one Opportunity mapping targets Budget.
            return new RenveRix.common.xml.CRMXml(xml).GetBaseObject("Opportunity").RepositoryToDX.MappingObjects.Values
                .Single(m => m.TargetAttributeName == "Budget").TargetAttrGroup;
        }

        [Fact]
        public void ASecondFileKeepsItsOwnAttributeGroupsNotThoseOfTheFileBefore()
        {
            // The second file must carry Money, not the Costs group written by the first run.
            Assert.Equal("Costs", BudgetGroup(Customize("first", "Costs")));
            Assert.Equal("Money", BudgetGroup(Customize("second", "Money")));
        }
    }
}
