using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CustomReport.Tests
{
    /// <summary>
    /// The custom report wizard as the host starts it (Host.exe ... object CustomReport.dll CustomReport.Application
    /// ShowWizard GetFilePath), run as its own program in an application domain so that the wizard finds the
    /// templates beside it; a timer there works the wizard's controls as a user would and closes its messages.
    /// </summary>
    public class WizardTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(WizardTests).Assembly.Location);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "customreport-" + Guid.NewGuid().ToString("N"));
        private readonly string basePath;

        public WizardTests()
        {
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            basePath = Path.Combine(folder, "Base.xltx");
            File.Copy(Path.Combine(Dir, "Db", "Files", "SYSTEM", "CustomizeTemplates", "Bill_of_Materials_Customize.xltx"), basePath);
            // Opened here first: Mono crashes opening a workbook in a wizard's domain after an earlier one unloaded
            // unless this domain has opened one before.
            Sheet(basePath);
            File.WriteAllText(Path.Combine(folder, "Reports.xml"), "<Project Name=\"Reports\" />");
            // The user's settings: new reports copy the base template; a bare template name is looked for beside it.
            string preferences = Path.Combine(folder, "Solbetia", "DesignXpert", "PREFERENCES");
            Directory.CreateDirectory(preferences);
            File.WriteAllText(Path.Combine(preferences, "DXConfiguration.xml"), "<DXConfiguration><CustomizeReport><CopyTemplatePath>"
                + basePath + "</CopyTemplatePath><PriceTemplatePath>" + Path.Combine(folder, "Price.xltx") + "</PriceTemplatePath></CustomizeReport></DXConfiguration>");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>Runs the wizard with the script's steps; gives the messages it showed and what the host printed.</summary>
        private List<string> Run(string script)
        {
            AppDomain domain = AppDomain.CreateDomain("wizard", null, new AppDomainSetup { ApplicationBase = Dir });
            try
            {
                domain.SetData("script", script);
                domain.SetData("folder", folder);
                domain.DoCallBack(Driver.Start);
                domain.ExecuteAssembly(Path.Combine(Dir, "Host.exe"), new[] { Path.Combine(folder, "Reports.xml"), "object",
                    Path.Combine(Dir, "CustomReport.dll"), "CustomReport.Application", "ShowWizard", "GetFilePath" });
                return ((string[])domain.GetData("messages")).ToList();
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static IXLWorksheet Sheet(string file)
        {
            return new XLWorkbook(new MemoryStream(File.ReadAllBytes(file))).Worksheet(1);
        }

        [Fact]
        public void ANewReportTemplateIsMadeWithTheFieldsGroupsAndMenuChosen()
        {
            List<string> messages = Run(nameof(Driver.NewReport));

            // The total price first added before the discount columns is refused until it is last again.
            Assert.Equal(new[] { "Total Price field should always be the last column." }, messages);
            string report = Path.Combine(folder, "Test_Report.xltx");
            IXLWorksheet sheet = Sheet(report);
            Assert.Equal(new[] { "Catalog #", "Description", "Quantity", "Unit Price", "Discount [%]", "Final Price", "Total Price" },
                Enumerable.Range(2, 7).Select(c => sheet.Cell(3, c).GetString()));
            Assert.Equal("IF(ISNUMBER(G5),G5,0)*D5", sheet.Cell("H5").FormulaA1);
            Assert.True(sheet.Row(9).IsHidden);
            Assert.Contains("<group name=\"chassis\" dxName=\"Chassis\" pageBreak=\"1\" />", sheet.Cell("B9").GetString());
            string settings = File.ReadAllText(Path.Combine(folder, "Solbetia", "DesignXpert", "PREFERENCES", "DXConfiguration.xml"));
            Assert.Contains("<CR_REPORTS_SETTINGS_LIST>" + report + "</CR_REPORTS_SETTINGS_LIST>", settings);
        }

        [Fact]
        public void AnEditedTemplateKeepsEachFieldsCellsInItsNewColumnAndLosesItsBackup()
        {
            // Unit price moved first and description removed: the unit price's number format goes with it from E to B.
            Assert.Equal("#,##0.00", Sheet(basePath).Cell("E5").Style.NumberFormat.Format);

            List<string> messages = Run(nameof(Driver.EditReport));

            Assert.Empty(messages);
            IXLWorksheet sheet = Sheet(basePath);
            Assert.Equal(new[] { "Unit Price", "Catalog #", "Quantity", "" }, Enumerable.Range(2, 4).Select(c => sheet.Cell(3, c).GetString()));
            Assert.Equal(new[] { "#,##0.00", "", "0", "" }, Enumerable.Range(2, 4).Select(c => sheet.Cell(5, c).Style.NumberFormat.Format));
            Assert.False(File.Exists(Path.Combine(folder, "~Base.xltx")));
        }

        [Fact]
        public void WithTheShippedDefaultsANewReportCopiesTheBaseTemplateBesideTheProgram()
        {
            // The shipped defaults name no base template: the wizard takes the one in its CustomizeTemplates folder.
            File.Copy(Path.Combine(Dir, "Db", "Files", "PREFERENCES", "DXConfiguration.xml"),
                Path.Combine(folder, "Solbetia", "DesignXpert", "PREFERENCES", "DXConfiguration.xml"), true);
            string report = Path.Combine(Dir, "Db", "Files", "SYSTEM", "CustomizeTemplates", "Shipped_Report.xltx");
            try
            {
                List<string> messages = Run(nameof(Driver.ShippedBase));

                Assert.Equal(new[] { "Step 2 of 4" }, messages);
                Assert.True(File.Exists(report));
            }
            finally
            {
                File.Delete(report);
            }
        }

        [Fact]
        public void ATemplateWithoutParametersIsNotLoadedAndTheWizardStaysOnItsFirstStep()
        {
            using (var book = new XLWorkbook())
            {
                book.AddWorksheet("BOM").Cell("A3").Value = "starttable";
                book.SaveAs(Path.Combine(folder, "Plain.xltx"));
            }

            List<string> messages = Run(nameof(Driver.PlainTemplate));

            Assert.Equal(new[] { "Unable To Load Template.", "Step 1 of 4" }, messages);
        }
    }

    /// <summary>Works the wizard from a timer of the domain the wizard runs in, step by step.</summary>
    public static class Driver
    {
        private static readonly List<string> messages = new List<string>();

        public static void Start()
        {
            string folder = (string)AppDomain.CurrentDomain.GetData("folder");
            Queue<Action<frmMain>> steps = new Queue<Action<frmMain>>((IEnumerable<Action<frmMain>>)typeof(Driver)
                .GetMethod((string)AppDomain.CurrentDomain.GetData("script")).Invoke(null, new object[] { folder }));
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                frmMain wizard = CustomReport.Application.frmMain;
                if (box != null)
                {
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
                else if (wizard != null && wizard.Visible)
                {
                    // Each step is taken from the wizard's own loop, so that this timer closes the messages it shows.
                    Action<frmMain> step = steps.Count > 0 ? steps.Dequeue() : f => f.Close();
                    wizard.BeginInvoke((MethodInvoker)delegate { step(wizard); });
                }
                AppDomain.CurrentDomain.SetData("messages", messages.ToArray());
            };
            timer.Start();
        }

        /// <summary>As a click on the list's item: the list takes the focus, which enables its buttons.</summary>
        private static void Pick(ListBox list, string item)
        {
            list.Focus();
            list.ClearSelected();
            list.SetSelected(list.Items.IndexOf(item), true);
        }

        public static IEnumerable<Action<frmMain>> NewReport(string folder)
        {
            yield return f => f.txtNewTemplateName.Text = "Test_Report";
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => f.cmbFieldGroups.SelectedItem = "Discounts";
            foreach (string field in new[] { "Total Price", "Discount [%]", "Final Price" })
                yield return f => { Pick(f.lstOptionalFields, field); f.cmdAddToSelected.PerformClick(); };
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => { Pick(f.lstSelectedFields, "Total Price"); f.UpFields.DownButton(); f.UpFields.DownButton(); };
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => { Pick(f.lstOptionalGrouping, "Chassis"); f.cmdAddToSelGroup.PerformClick(); };
            yield return f => { Pick(f.lstSelectedGrouping, "Chassis"); f.chkPageBreak.CheckState = CheckState.Checked; };
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => f.chkCreateMenu.CheckState = CheckState.Checked;
            yield return f => f._cmdNav_4.PerformClick();
        }

        public static IEnumerable<Action<frmMain>> EditReport(string folder)
        {
            yield return f => f.optEditReport.Checked = true;
            yield return f => f.txtExistingTemplate.Text = Path.Combine(folder, "Base.xltx");
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => { Pick(f.lstSelectedFields, "Unit Price"); f.UpFields.UpButton(); f.UpFields.UpButton(); f.UpFields.UpButton(); };
            yield return f => { Pick(f.lstSelectedFields, "Description"); f.cmdAddToOptional.PerformClick(); };
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => f._cmdNav_4.PerformClick();
        }

        public static IEnumerable<Action<frmMain>> ShippedBase(string folder)
        {
            yield return f => f.txtNewTemplateName.Text = "Shipped_Report";
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => messages.Add(f.Text.Substring(f.Text.IndexOf("Step")));
        }

        public static IEnumerable<Action<frmMain>> PlainTemplate(string folder)
        {
            yield return f => f.optEditReport.Checked = true;
            yield return f => f.txtExistingTemplate.Text = Path.Combine(folder, "Plain.xltx");
            yield return f => f._cmdNav_3.PerformClick();
            yield return f => messages.Add(f.Text.Substring(f.Text.IndexOf("Step")));
        }
    }
}
