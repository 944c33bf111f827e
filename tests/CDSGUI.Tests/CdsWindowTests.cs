/*
 * Checks the CDS windows through their private controls. After an upload reaches COMPLETE, the
 * transactions window must list it and show its details. The customer search and new-customer
 * forms must write the chosen customer into the static CDSEngine.RegSetting. Controls are reached
 * by field name through reflection, and clicks go through PerformClick so each form's own handlers
 * run.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CDSAPI;
using CDSAPI.Tests;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace CDSGUI.Tests
{
    [Collection("CDS")]
    public class CdsWindowTests
    {
        readonly CdsFixture f;
        public CdsWindowTests(CdsFixture fixture) { f = fixture; }

        /// <summary>
        /// Reads a non-public instance field by name and casts it; a wrong name makes GetField
        /// return null and the call end in a NullReferenceException, and a wrong type fails the
        /// cast.
        /// </summary>
        static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void TheTransactionsWindowListsTheUploadedTransaction()
        {
            CDSTransaction t = f.Upload("Campus", CdsFixture.ThreeDevices("gui"), false);
            Assert.Equal("COMPLETE", f.PollUntil(t.TransactionId, "Status", "COMPLETE"));
            using (var window = new MainForm())
            {
                window.Show();
                // Refresh reloads the grid from the engine; DoEvents then handles the queued
                // window messages so the rows exist before they are read.
                Field<ToolStripButton>(window, "toolStripButtonRefresh").PerformClick();
                Application.DoEvents();
                // Single fails if the uploaded transaction is missing or listed twice.
                UltraGridRow row = Field<UltraGrid>(window, "ultraGridTransactId").Rows.Cast<UltraGridRow>()
                    .Single(r => r.Cells["TID"].Value.ToString() == t.TransactionId);
                Assert.Equal("COMPLETE", row.Cells["StatusCDS"].Value.ToString());
                // The user clicks the row's selector.
                typeof(UltraGrid).GetMethod("SelectRowByUser", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(Field<UltraGrid>(window, "ultraGridTransactId"), new object[] { row });
                Assert.Contains("Request name: Campus", Field<ListBox>(window, "listBoxTransactionDetails").Items.Cast<string>());
                // Selecting the completed transaction enables the download button.
                Assert.True(Field<ToolStripButton>(window, "toolStripButtonDownloadResults").Enabled);
                window.CloseDlg = true;
            }
        }

        [Fact]
        public void TheSearchFindsACustomerAndHandsItToTheRegistration()
        {
            var search = new SearchForm("Northwind") { ParentForm = new RegistrationForm() };
            // The second call names a file that does not exist; the assertions after it expect the
            // lists from the first file to stay loaded.
            search.UpdateData(Path.Combine(Path.GetDirectoryName(typeof(CdsWindowTests).Assembly.Location), "RegistrationData.xml"));
            search.UpdateData("Missing.xml");
            ComboBox country = Field<ComboBox>(search, "cbCountry");
            // UNITED STATES is the country selected at first; choosing CANADA refills the state
            // list with that country's entries only.
            Assert.Equal("UNITED STATES", country.SelectedItem);
            country.SelectedItem = "CANADA";
            Assert.Equal(new[] { "ONTARIO", "QUEBEC" }, Field<ComboBox>(search, "cbState").Items.Cast<string>());
            search.Show();
            Field<Button>(search, "btnSearch").PerformClick();
            UltraGrid grid = Field<UltraGrid>(search, "dataGridViewSearchResult");
            UltraGridRow found = grid.Rows.Cast<UltraGridRow>().Single();
            Assert.Equal("Northwind Logistics", found.Cells["CustomerName"].Value.ToString());
            // Selecting the found row and pressing OK hands the customer to the registration form,
            // which stores its name and state in the static RegSetting.
            found.Selected = true;
            Field<Button>(search, "buttonOK").PerformClick();
            Assert.Equal("Northwind Logistics", CDSEngine.RegSetting.CustomerName);
            Assert.Equal("ONTARIO", CDSEngine.RegSetting.StateProvince);
        }

        [Fact]
        public void ANewCustomerTypedInGoesToTheRegistration()
        {
            var search = new SearchForm { ParentForm = new RegistrationForm(), XmlPath = Path.Combine(Path.GetDirectoryName(typeof(CdsWindowTests).Assembly.Location), "RegistrationData.xml") };
            NewCustomerForm form = Field<NewCustomerForm>(search, "_customerForm");
            form.InitComboBox(search.XmlPath);
            // The first panel's non-label controls in order: index 0 is the customer name, 2 the
            // city and 4 the state combo box.
            Control[] fields = form.Controls[0].Controls.Cast<Control>().Where(c => !(c is Label)).ToArray();
            fields[0].Text = "Fabrikam Stores";
            fields[2].Text = "Austin";
            ((ComboBox)fields[4]).SelectedItem = "CALIFORNIA";
            form.Show();
            // Save sits in the second panel; it copies the typed values, with the default country,
            // into RegSetting.
            form.Controls[1].Controls.Cast<Button>().Single(b => b.Text == "Save").PerformClick();
            Assert.Equal("Fabrikam Stores", CDSEngine.RegSetting.CustomerName);
            Assert.Equal("UNITED STATES", CDSEngine.RegSetting.Country);
            Assert.Equal("CALIFORNIA", CDSEngine.RegSetting.StateProvince);
            Assert.Equal("Austin", CDSEngine.RegSetting.City);
        }
    }
}
