/*
 * Opens the BOM analyzer, license and customer-info dialogs modally for host code. The analyzer
 * path builds a new Autofac container and resolves view-model factories from it. It wires summary,
 * tree and device-log view models into one window. After the window closes, it turns the confirmed
 * replacements into a map of outgoing to incoming devices, looks up each incoming device's product
 * id in the library database, and passes the map to the caller's callback.
 */
using Autofac;
using Solbetia.WpfControls.Common;
using Solbetia.WpfControls.Model;
using Solbetia.WpfControls.Model.BomAnalyzer;
using Solbetia.WpfControls.Model.HubProjectRepository;
using Solbetia.WpfControls.Model.LocationsConfiguration;
using Solbetia.WpfControls.Resources;
using Solbetia.WpfControls.Utils;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;
using Solbetia.WpfControls.ViewModels.LocationsConfiguration;
using Solbetia.WpfControls.Views.BomAnalyzer;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Forms;

namespace Solbetia.WpfControls
{
    public class BomAnalyzerBridge
    {
        #region Variables

        /// <summary>
        /// Rebuilt on every analyzer call; it supplies the delegate factories for the tree and
        /// device-log view models.
        /// </summary>
        static ILifetimeScope _lifetimeScope;
        private static event DelegateReplaceDevices EventReplaceDevices;

        #endregion Variables

        #region Events Functions

        /// <summary>
        /// Blocks until the analyzer window closes and returns true when it was not cancelled;
        /// replacements are collected and applied only in that case.
        /// </summary>
        public static bool InvokeBomAnalyzerWindow(BomAnalyzerData data, string libraryConnectionString, DelegateReplaceDevices replaceDevicesFunc = null)
        {
            // The wait cursor covers container setup and window construction, and is reset before
            // the modal loop starts so it does not stay up over the dialog.
            Cursor.Current = Cursors.WaitCursor;
            
            var builder = new ContainerBuilder();
            builder.RegisterModule<IoCCommonModule>();
            _lifetimeScope = builder.Build();

            var bomDataSummaryItemFactory = _lifetimeScope.Resolve<BomAnalysisTreeVm.Factory>();
            var bomAnalyzerLogFactory = _lifetimeScope.Resolve<BomAnalyzerDeviceVm.Factory>();

            var summaryViewModel = new BomSummaryVm(data.SummaryData)
            {
                CurrencyMsg = data.CurrencyMsg
            };

            var logViewModel = bomAnalyzerLogFactory.Invoke(data.Devices);
            var dataViewModel = bomDataSummaryItemFactory.Invoke(data.ProjectName, new ObservableCollection<AnalyzerTreeItem>(data.DevicesTree), null);

            var bAnalyzerWindows = new BomAnalyzerWindow(summaryViewModel, dataViewModel, logViewModel, data.ProjectName);
            bAnalyzerWindows.BomMainControl.SetExcelFilePath(data.ExcelFilePath);

            Cursor.Current = Cursors.Default;

            bAnalyzerWindows.ShowDialog();
            var cancelled = bAnalyzerWindows.BomMainControl.Cancelled;

            if (!cancelled)
            {
                var replacements = dataViewModel.BomReplacementService.GetAllItems();
                if (replacements != null && replacements.Count > 0)
                {
                    Dictionary<BaseDevice, BaseDevice> devicesToReplace = new Dictionary<BaseDevice, BaseDevice>();
                    // Each value pairs an outgoing device (Key) with its replacement (Value); a
                    // pair missing either side is skipped rather than failing the whole set.
                    foreach (var info in replacements.Values)
                    {
                        BaseDevice deviceOut = info.Key; 
                        BaseDevice deviceIn = info.Value;
                        if (deviceOut == null || deviceIn == null)
                        {
                            continue;
                        }
                        // The catalog number becomes a quoted literal before the lookup:
                        // semicolons are removed and single quotes doubled, so AB'1;2 turns into
                        // 'AB''12'.
                        deviceIn.ProductID = AnalyzerUtils.GetDeviceProductId(libraryConnectionString, $"'{deviceIn.CatalogNum.Replace(";", "").Replace("'", "''")}'");
                        // Dictionary.Add throws if two pairs name the same outgoing device.
                        devicesToReplace.Add(deviceOut, deviceIn);
                    }

                    // The callback and the warning both run even when every pair was skipped and
                    // the map is empty.
                    replaceDevicesFunc?.Invoke(devicesToReplace);
                    System.Windows.Forms.MessageBox.Show(Resource.IDS_BOM_ANALYZER_REPLACE_WARNING, Resource.IDS_BOM_ANALYZER_CAPTION, MessageBoxButtons.OK);
                }
            }

            // Removes the caller's callback from the static event, but only when that event
            // already has subscribers.
            if (EventReplaceDevices != null)
                EventReplaceDevices -= replaceDevicesFunc;

            return !cancelled;
        }

        public static void InvokeBomAnalyzerLicenseWindow(string projectName)
        {
            Cursor.Current = Cursors.WaitCursor;

            var bomAnalyzerLicense = new BomAnalyzerLicenseWindow(projectName);

            Cursor.Current = Cursors.Default;
            bomAnalyzerLicense.ShowDialog();
        }

        public static bool InvokeCustomerInfoDialog(CustomerInfo info)
        {
            var customerInfoVm = new CustomerInfoVm(info);
            var customerInfoWindow = new Views.BomAnalyzer.CustomerInfoWindow(customerInfoVm);
            customerInfoWindow.DataContext = info;
            // A null dialog result counts as false, so only an explicit true result returns true.
            return customerInfoWindow.ShowDialog().GetValueOrDefault(false);
        }
    }
    #endregion
}
