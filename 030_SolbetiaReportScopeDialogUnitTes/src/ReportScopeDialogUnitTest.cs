/*
 * Tests ExcelScopeDialogViewModel defaults and return values, built either from null ScopeData or
 * from a freshly constructed one. Setup runs before every test. It gives _FakeData a new ScopeData
 * and leaves _FakeDataNull null, although that field briefly holds a FakeItEasy fake. Each test
 * constructs its own view model from one of the two, then reads a flag or calls initialization,
 * country-map conversion or a template method, and compares the result with true or false. With no
 * data every result is expected false. A default ScopeData turns Excel output on and PDF off, and
 * a CountryMap with one entry lets conversion succeed.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Solbetia.ReportScopeDialog;
using FakeItEasy;

namespace Solbetia.ReportScopeDialog.UnitTests {
    [TestClass()]
    public class ReportScopeDialogUnitTest {

        /// <summary>
        /// Ends setup as null and stands for the no-data case in every test that uses it.
        /// </summary>
        private ScopeData _FakeDataNull;

        /// <summary>
        /// Assigned inside each test rather than in setup, because tests differ in which data they
        /// pass to the constructor.
        /// </summary>
        private IExcelScopeDialogViewModel _DialogModel;

        [TestInitialize]
        public void Make_Default_Initialization() {
            // A new ScopeData for each test, so a CountryMap added in one test does not carry into
            // the next.
            _FakeData= new ScopeData();
            _FakeDataNull = A.Fake<ScopeData>();
            // Replaces the fake with null, so every view model built from _FakeDataNull receives
            // null.
            _FakeDataNull = null;
        }
        /// <summary>
        /// The initializer sets null, but Make_Default_Initialization replaces it before each test
        /// method runs.
        /// </summary>
        private ScopeData _FakeData = null;
        private bool _fakeReturnFalse = false;
        private bool _fakeReturnTrue = true;
        private string _FakeEmptString = string.Empty;


        public ReportScopeDialogUnitTest() {
        }

        /// <summary>
        /// ExcelScopeInitalize No Data 返回值
        /// </summary>
        [TestMethod()]
        public void ExcelScopeInitalize_NoData_ReturnFalse() {
            // Constructing with null data must not throw; ExcelScopeInitalize is then expected to
            // report failure with false.
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            var actualvalue = _DialogModel.ExcelScopeInitalize();

            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        ///  未初始化前 默认值verfiy
        /// </summary>
        [TestMethod()]
        public void MultiCurrencyChecked_NoData_ReturnDefaultFalse() {

            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            // Read straight after construction, without calling ExcelScopeInitalize, so this
            // checks the default value.
            var actualvalue = _DialogModel.MultiCurrencyChecked;

            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }
        /// <summary>
        /// 未初始化前 默认值verfiy
        /// </summary>
        [TestMethod()]
        public void IsSupportMultiCurrency_NoData_ReturnDefaultFalse() {
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            var actualvalue = _DialogModel.IsSupportMultiCurrency;

            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        /// NoData 时OutputFormatExcel 属性验证
        /// </summary>
        [TestMethod()]
        public void OutputFormatExcelChecked_NoData_ReturnDefaultFalse() {
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            // With no data, Excel output is expected to be unchecked.
            var actualvalue = _DialogModel.OutputFormatExcelChecked;
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        /// Data 时OutputFormatExcel 属性验证
        /// </summary>
        [TestMethod()]
        public void OutputFormatExcelChecked_Data_ReturnDefaultTrue() {
            // With a default ScopeData, Excel output is expected to be checked, unlike the null
            // case, so this property depends on data being present.
            _DialogModel = new ExcelScopeDialogViewModel(_FakeData);
            var actualvalue = _DialogModel.OutputFormatExcelChecked;
            Assert.AreEqual(_fakeReturnTrue, actualvalue);
        }

        /// <summary>
        /// NoData 时OutputFormatPdf 属性验证
        /// </summary>
        [TestMethod()]
        public void OutputFormatPdfChecked_NoData_ReturnDefaultFalse() {
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            var actualvalue = _DialogModel.OutputFormatPdfChecked;
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }
        /// <summary>
        /// Data时OutputFormatPdf 属性验证
        /// </summary>
        [TestMethod()]
        public void OutputFormatPdfChecked_Data_ReturnDefaultFalse() {
            _DialogModel = new ExcelScopeDialogViewModel(_FakeData);
            // PDF stays unchecked even with data, which together with the Excel test makes Excel
            // the default output format.
            var actualvalue = _DialogModel.OutputFormatPdfChecked;
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        ///  ConvertCountryMapToList No Data 时返回值
        /// </summary>
        [TestMethod()]
        public void ConvertCountryMapToList_NoData_ReturnFalse() {
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            // With null data the conversion has no map to read and is expected to return false.
            var actualvalue = _DialogModel.ConvertCountryMapToList();
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        ///  ConvertCountryMapToList  Data时返回值
        /// </summary>
        [TestMethod()]
        public void ConvertCountryMapToList_Data_ReturnTrue() {
            // A single CountryMap entry is enough for conversion to report true; the test never
            // inspects the converted result.
            _FakeData.CountryMap = new Dictionary<string, string>();
            _FakeData.CountryMap.Add("", "");
            _DialogModel = new ExcelScopeDialogViewModel(_FakeData);
            var actualvalue = _DialogModel.ConvertCountryMapToList();
            Assert.AreEqual(_fakeReturnTrue, actualvalue);
        }

        /// <summary>
        ///  IsBOMTempalte NoData 时返回值
        /// </summary>
        [TestMethod()]
        public void IsBOMTempalte_NoData_ReturnFalse() {
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            bool useBomTemplate = false;
            // useBomTemplate goes by ref so the method may write back into it, but only the return
            // value is asserted.
            var actualvalue = _DialogModel.IsBOMTempalte(ref useBomTemplate);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        ///  IsBOMTempalte NoData 时返回值
        /// </summary>
        [TestMethod()]
        public void IsBOMTempalte_DataNotExist_ReturnFalse() {
            _FakeData.CountryMap = new Dictionary<string, string>();
            _FakeData.CountryMap.Add("", "");
            // _FakeData gets a CountryMap above, yet the model is built from _FakeDataNull, so
            // that map never reaches it.
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            bool useBomTemplate = false;
            var actualvalue = _DialogModel.IsBOMTempalte(ref useBomTemplate);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        ///  UpdateReportTemplate NoData 时返回值
        /// </summary>
        [TestMethod()]
        public void UpdateReportTemplate_NoData_ReturnFalse() {
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            bool useBomTemplate = false;
            // The flag goes by value here; with no data the update is expected to report false.
            var actualvalue= _DialogModel.UpdateReportTemplate(useBomTemplate);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        ///  UpdateReportTemplate NoData 时返回值
        /// </summary>
        [TestMethod()]
        public void UpdateReportTemplate_DataNotExist_ReturnFalse() {
            _FakeData.CountryMap = new Dictionary<string, string>();
            _FakeData.CountryMap.Add("","");
            // As in IsBOMTempalte_DataNotExist_ReturnFalse, the CountryMap goes on _FakeData while
            // the model receives null.
            _DialogModel = new ExcelScopeDialogViewModel(_FakeDataNull);
            bool useBomTemplate = false;
            var actualvalue = _DialogModel.UpdateReportTemplate(useBomTemplate);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }
    }
}
