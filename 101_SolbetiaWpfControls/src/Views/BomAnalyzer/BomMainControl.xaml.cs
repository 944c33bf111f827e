/*
 * The main BOM analyzer panel: SetVm hands the three view models to the summary and analysis child
 * controls and then binds the panel to itself, so its XAML can read CurrencyMsg. Apply and Cancel
 * both close the host window, and Cancel also sets Cancelled so the caller can tell the outcome
 * afterwards. Export opens the stored Excel file with the shell.
 */
using Solbetia.WpfControls.Base.Controls;
using Solbetia.WpfControls.Base.Core;
using Solbetia.WpfControls.ViewModels.BomAnalyzer;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Views.BomAnalyzer
{
    /// <summary>
    /// Interaction logic for BomMainControl.xaml
    /// </summary>
    public partial class BomMainControl : UserControl
    {
        /// <summary>
        /// Stays null until SetExcelFilePath is called, and Export does nothing while it is null or
        /// empty.
        /// </summary>
        private string _ExcelFilePath;

        public BomMainControl()
        {
            InitializeComponent();

        }

        public bool Cancelled { get; protected set; }
        public string CurrencyMsg { get; protected set; }

        public void SetVm(BomSummaryVm BomSummaryVm, BomAnalysisTreeVm AnalysisTreeVm, BomAnalyzerDeviceVm AnalysisDataVm)
        {
            BomSummaryControl.SetDataContext(BomSummaryVm);
            BomAnalysisControl.SetDataContext(AnalysisTreeVm, AnalysisDataVm);

            CurrencyMsg = BomSummaryVm.CurrencyMsg;
            // DataContext is set after CurrencyMsg is assigned, because the property raises no
            // change notification and the bindings read it only when the context is set.
            DataContext = this;
        }

        public void SetExcelFilePath(string excelFilePath)
        {
            _ExcelFilePath = excelFilePath;

            // With no file path, the tab control takes ElterixTabControlStyle from the shared
            // style dictionary, and with a path its style is left unchanged.
            if (string.IsNullOrEmpty(_ExcelFilePath))
            {
                var uri = new Uri("/Solbetia.WpfControls.Base;component/Styles/ElterixStyles.xaml", UriKind.Relative);
                var resource = (ResourceDictionary)Application.LoadComponent(uri);
                if (resource != null)
                {
                    var style = resource["ElterixTabControlStyle"] as Style;
                    if (style != null)
                        TabControl.Style = style;
                }
            }
        }
        private void CloseWindow()
        {
            var window = Window.GetWindow(this);
            if (window != null) window.Close();
        }




        #region Event Handlers

        protected void ElterixApplyButton_Click(object sender, RoutedEventArgs e)
        {
            CloseWindow();
        }

        protected void ElterixCancelButton_Click(object sender, RoutedEventArgs e)
        {
            Cancelled = true;
            CloseWindow();
        }

        protected void ElterixExportButton_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(_ExcelFilePath))
            {
                try
                {
                    // Starting a process on a file path opens it in its associated application,
                    // and any failure is swallowed, so the button then does nothing visible.
                    Process.Start(_ExcelFilePath);
                }
                catch { }
            }
        }



        #endregion
    }
}
