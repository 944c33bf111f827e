/*
 * Tests how ScopeControlViewModel behaves when it has no scope data to work with. Before every
 * test, Make_Default_Initialization builds a new ScopeData and a new view model around it, so no
 * state carries over between tests. Each test then takes data away in one of three ways: it clears
 * the model's Data, clears its DrawingList, or nulls a local reference. It then reads a property
 * or calls a method and asserts Hidden, false, or an empty collection. FakeItEasy's A<T>.Ignored,
 * read outside a call configuration, gives default(T), so those arguments are null collections and
 * false flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Solbetia.ReportScopeDialog;
using Solbetia.ReportScopeDialog.Controls;
using FakeItEasy;
using System.Windows;

namespace Solbetia.ReportScopeDialog.UnitTests {
    [TestClass()]
    public class ReportScopeControlUnitTest {
        public ReportScopeControlUnitTest() {
        }

        /// <summary>
        /// Holds the ScopeData handed to the view model in setup; nulling this field later leaves
        /// the model's own reference intact and only changes what a test passes in.
        /// </summary>
        private ScopeData _Data;
        private IScopeControlViewModel _ControlModel;
        /// <summary>
        /// Expected value for every visibility property once data is gone.
        /// </summary>
        private Visibility _fakeHidden = Visibility.Hidden;

        private bool _fakeReturnFalse = false;
        private bool _fakeReturnTrue = true;

        /// <summary>
        /// MSTest runs this before each test method, so every test starts with a non-null ScopeData
        /// inside a new view model.
        /// </summary>
        [TestInitialize]
        public void Make_Default_Initialization() {
            _Data = new ScopeData();
            _ControlModel = new ScopeControlViewModel(_Data);

        }

        /// <summary>
        /// SiteVisibility NoData 返回是否显示
        /// </summary>
        [TestMethod()]
        public void SiteVisibility_NoData_ReturnVisiable() {
            // 测试1 - New DialogMode时data 为 null
            _ControlModel.Data = null;
            // The getter runs after Data was set to null, so the test passes only if it returns
            // Hidden rather than throwing.
            var actualvalue = _ControlModel.SiteVisibility;
            Assert.AreEqual(_fakeHidden, actualvalue);
        }

        /// <summary>
        /// CurrentDrawingVisibility NoData 是否显示
        /// </summary>
        [TestMethod()]
        public void CurrentDrawingVisibility_NoData_ReturnHidden() {
            // 测试1 - New DialogMode时data 为 null
            _ControlModel.Data = null;
            // Same no-data path as SiteVisibility, with the same Hidden expectation.
            var actualvalue = _ControlModel.CurrentDrawingVisibility;
            Assert.AreEqual(_fakeHidden, actualvalue);
        }

        /// <summary>
        /// TreeViewDrawingsVisiable NoData 是否显示
        /// </summary>
        [TestMethod()]
        public void TreeViewDrawingsVisiable_NoData_ReturnVisiable() {
            
            // 测试1 - New DialogMode时data 为 null
            _ControlModel.Data = null;
            // Like the other visibility checks, the expected value with null Data is Hidden.
            var actualvalue = _ControlModel.TreeViewDrawingsVisiable;
            Assert.AreEqual(_fakeHidden, actualvalue);
        }

        /// <summary>
        /// Initalize NoData 返回值
        /// </summary> 
        [TestMethod()]
        public void Initalize_NoData_RetrunFalse() {

            // 测试1 - New DialogMode时data 为 null
            _Data = null;
            // Null goes straight into Initalize while the model still holds the setup ScopeData,
            // so this checks the argument path, not the stored Data.
            var actualvalue = _ControlModel.Initalize(_Data);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }


        /// <summary>
        /// SetItemState No Data 返回值
        /// </summary>
        [TestMethod()]
        public void SetItemState_NoData_ReturnFalse() {

            // 测试1 - New DialogMode时data 为 null
            _Data = null;
            // A<T>.Ignored outside a call configuration evaluates to default(T), so this
            // collection is null.
            var fakeOctData = A<ObservableCollection<DrawingEntity>>.Ignored;

            // The four flags are all false for the same reason, and the model's Data is still the
            // setup object because only the local field was nulled.
            var actualvalue = _ControlModel.SetItemState(fakeOctData, A<bool>.Ignored, A<bool>.Ignored, A<bool>.Ignored, A<bool>.Ignored);

            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        /// SetSubDrawingItems No Data 返回值
        /// </summary>
        [TestMethod()]
        public void SetSubDrawingItems_NoData_ReturnFalse() {
            _ControlModel.Data = null;
            var fakeOctData = A<ObservableCollection<DrawingEntity>>.Ignored;
            // Here the model's Data really is null, and the collection and both flags arrive as
            // null and false.
            var actualvalue = _ControlModel.SetSubDrawingItems(fakeOctData, A<bool>.Ignored, A<bool>.Ignored);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        /// SelectedAllItems No Data 返回值
        /// </summary>
        [TestMethod()]
        public void SelectedAllItems_NoData_ReturnFalse() {
            _ControlModel.Data = null;
            var fakeOctData = A<ObservableCollection<DrawingEntity>>.Ignored;
            // A null dictionary, passed alongside a null collection while Data is null.
            var fakeStrDic = A<Dictionary<string, string>>.Ignored;
            var actualvalue = _ControlModel.SelectedAllItems(fakeOctData, fakeStrDic);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        /// SelecteSitesChecked No Data 返回值
        /// </summary>
        [TestMethod()]
        public void SelecteSitesChecked_NoData_ReturnFalse() {
            _ControlModel.Data = null;
            var fakeOctData = A<ObservableCollection<SiteEntity>>.Ignored;
            var fakeOctDataSource = A<ObservableCollection<SiteEntity>>.Ignored;
            // Both the selection and the source site collections are null here.
            var actualvalue = _ControlModel.SelecteSitesChecked(fakeOctData, fakeOctDataSource);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }

        /// <summary>
        /// DrawingsSelected No Data 返回值
        /// </summary>
        [TestMethod()]
        public void DrawingsSelected_NoData_ReturnFalse() {

            // Only DrawingList is cleared and Data stays set; Count is read on the result, so the
            // getter must return an empty list, not null.
            _ControlModel.Data.DrawingList = null;
            var actualvalue = _ControlModel.DrawingsSelected;
            Assert.AreEqual(0, actualvalue.Count);
        }

        /// <summary>
        /// SitesSelected No Data 返回值
        /// </summary>
        [TestMethod()]
        public void SitesSelected_NoData_ReturnFalse() {
            _ControlModel.Data.DrawingList = null;
            // SitesSelected is read after clearing DrawingList; the assertion needs a non-null
            // collection with zero items.
            var actualvalue = _ControlModel.SitesSelected;
            Assert.AreEqual(0, actualvalue.Count);
        }

        /// <summary>
        ///Initalize NoData 返回值
        /// </summary>
        [TestMethod()]
        public void Initalize_NoData_ReturnFalse() {
            // Same check as Initalize_NoData_RetrunFalse: null goes to Initalize while the model
            // keeps its setup data.
            _Data = null;
            var actualvalue = _ControlModel.Initalize(_Data);
            Assert.AreEqual(_fakeReturnFalse, actualvalue);
        }
    }
}
