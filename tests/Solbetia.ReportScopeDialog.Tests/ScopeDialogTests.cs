/*
 * Builds scope data of three top-level drawings, where the active "Floor 1" has one sub-drawing.
 * The document and Excel scope view models are then driven without their windows. The constructor
 * points XDG_CONFIG_HOME at a fresh temp folder, so settings written by SaveXmlData land there and
 * each test starts without a saved file. Dispose restores the variable and deletes the folder.
 * Excel tests save through one view model and read back through a second one built on new data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Solbetia.ReportScopeDialog;
using Xunit;

namespace Solbetia.ReportScopeDialog.Tests
{
    public class ScopeDialogTests : IDisposable
    {
        private readonly string _home = Path.Combine(Path.GetTempPath(), "scope-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// May be null; setting it back to null in Dispose removes the variable.
        /// </summary>
        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public ScopeDialogTests()
        {
            // The dialog keeps its settings under the user's application-data folder: a temp one here.
            Directory.CreateDirectory(_home);
            // The settings file then resolves under this folder, as
            // Solbetia/DesignXpert/Reports/ReportScopeParams.xml.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _home);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            Directory.Delete(_home, true);
        }

        /// <summary>
        /// Returns new objects on every call, so a reloaded view model sees only what comes from
        /// the saved file.
        /// </summary>
        private static ScopeData Drawings()
        {
            var floor1 = new DrawingEntity("Floor 1", "1:10", null) { IsActive = true };
            floor1.Children.Add(new DrawingEntity("Floor 1 / Rack A", "1:11", null));
            var list = new ObservableCollection<DrawingEntity>
            {
                floor1, new DrawingEntity("Floor 2", "1:20", null), new DrawingEntity("Roof", "1:30", null),
            };
            // Floor 1 is both flagged active and set as ActiveDrawing.
            return new ScopeData { ScopeTitle = "Bill of materials", DrawingList = list, ActiveDrawing = floor1 };
        }

        // The document scope dialog's view model (ScopeDialogBridge.InvokeDocScopeDialog, without its window):
        // the whole project first, then a user's choice of drawings, with and without their sub-drawings.
        [Fact]
        public void DocumentScopeSelectsTheChosenDrawings()
        {
            var data = Drawings();
            var vm = new DocumentScopeDialogViewModel(data);
            Assert.Equal(ScopeOption.PROJECT, vm.ScopeSelected);
            // With the project scope, all four drawings are selected, the sub-drawing included.
            Assert.Equal(4, vm.DrawingsSelected.Count);

            vm.ScopeControlViewModel.ScopeOptionChecked = ScopeOption.MULTI_DRAWINGS;
            // Switching to multiple drawings starts with nothing selected until drawings are
            // checked.
            Assert.Empty(vm.DrawingsSelected);
            data.DrawingList[0].IsChecked = true;
            data.DrawingList[2].IsChecked = true;
            // Keys are drawing names in list order; only the two checked top-level drawings
            // appear.
            Assert.Equal(new[] { "Floor 1", "Roof" }, vm.DrawingsSelected.Keys);

            vm.ScopeControlViewModel.CheckboxSubDrawingChecked = true;
            // With sub-drawings on, Floor 1's child id 1:11 follows 1:10 in the selection.
            Assert.Equal(new[] { "1:10", "1:11", "1:30" }, vm.DrawingsSelected.Values);
            Assert.True(vm.IncludeSubDrawingsSelected);
        }

        // The Excel scope dialog's view model (ScopeDialogBridge.InvokeExcelScopeDialog): multi-currency swaps the
        // template for its multi-currency variant, and the chosen template and format are saved and read back.
        [Fact]
        public void ExcelScopeSwapsTheTemplateAndKeepsTheChoice()
        {
            var data = Drawings();
            data.ReportTemplatePath = "BOM.xltx";
            // BOM.xltx has a multi-currency variant in the map, which makes IsSupportMultiCurrency
            // true for the current template.
            data.ReportTemplateMap = new Dictionary<string, string> { ["BOM.xltx"] = "BOM multi currency.xltx", ["Quote.xltx"] = null };
            data.IsXmlDataRequire = true;
            var vm = new ExcelScopeDialogViewModel(data);
            Assert.True(vm.IsSupportMultiCurrency);
            Assert.True(vm.OutputFormatExcelChecked);

            // Checking multi-currency writes the variant's path into data.ReportTemplatePath, and
            // the PDF choice sets data.OutputFormat.
            vm.MultiCurrencyChecked = true;
            vm.OutputFormatPdfChecked = true;
            Assert.Equal("BOM multi currency.xltx", data.ReportTemplatePath);
            Assert.Equal(ReportFormat.PDF, data.OutputFormat);
            Assert.True(vm.SaveXmlData());

            // The new data has no template path, so the variant and the PDF choice can only come
            // from the saved file.
            var again = Drawings();
            again.IsXmlDataRequire = true;
            again.ReportTemplateMap = data.ReportTemplateMap;
            var reloaded = new ExcelScopeDialogViewModel(again);
            Assert.Equal("BOM multi currency.xltx", reloaded.ReportTemplatePath);
            Assert.True(reloaded.OutputFormatPdfChecked);
        }

        [Fact]
        public void ExcelScopeShowsMultiCurrencyForASavedMultiCurrencyTemplate()
        {
            var map = new Dictionary<string, string> { ["BOM.xltx"] = "BOM multi currency.xltx" };
            var data = Drawings();
            data.ReportTemplatePath = "BOM.xltx";
            data.ReportTemplateMap = map;
            data.IsXmlDataRequire = true;
            // The object initializer sets MultiCurrencyChecked after the constructor has run.
            var vm = new ExcelScopeDialogViewModel(data) { MultiCurrencyChecked = true };
            Assert.True(vm.SaveXmlData());

            var again = Drawings();
            again.ReportTemplatePath = "BOM.xltx";
            again.ReportTemplateMap = map;
            again.IsXmlDataRequire = true;
            var reloaded = new ExcelScopeDialogViewModel(again);
            // Loading the saved settings overwrites again.ReportTemplatePath, changing it from
            // BOM.xltx to its variant.
            Assert.Equal("BOM multi currency.xltx", again.ReportTemplatePath);
            Assert.True(reloaded.IsSupportMultiCurrency);
            Assert.True(reloaded.MultiCurrencyChecked);
        }

        [Fact]
        public void ExcelScopeReportsAnUnreadableSettingsFile()
        {
            var data = Drawings();
            data.ReportTemplatePath = "BOM.xltx";
            var vm = new ExcelScopeDialogViewModel(data);
            string file = Path.Combine(_home, "Solbetia", "DesignXpert", "Reports", "ReportScopeParams.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The attribute is cut off, so the file is not well-formed XML.
            File.WriteAllText(file, "<ScopeParams ReportTemplate=");

            // LoadXmlData reports the failure by returning false and keeps the template path it
            // already had.
            Assert.False(vm.LoadXmlData());
            Assert.Equal("BOM.xltx", vm.ReportTemplatePath);
        }
    }
}
