using System;
using System.IO;
using System.Net;
using System.Windows.Interop;
using NDEngine.Http;
using NDEngine.Utils;
using NDEngine.ViewModels;
using NDUIApp.WPF.ViewModels;
using NDUIApp.WPF.Views;

namespace NDUIApp
{
    /// <summary>
    /// The discovery dialog as the drawing host opens it (016's NDNGInvoker): the main window as a modal
    /// child of the host's window, on the host's discovery file, without the new-version check. Its run
    /// events are written to a statistics file the host reads afterwards (GetStatisticPath).
    /// </summary>
    public static class DXInvoker
    {
        private const string StatisticsFileName = "NDStatistics.json";

        private static string _statisticsFilePath;

        /// <summary>The proxy the engine's HTTP requests to discovered nodes go through.</summary>
        public static void SetProxyMethod(Func<IWebProxy> proxyMethod)
        {
            HttpRequestForNode.GetWebProxyMethod = proxyMethod;
        }

        /// <summary>
        /// Shows the dialog on discoveryFilePath (opened if it exists, else made new) until the user closes
        /// it, or until the run completes when closeAfterFinish is set. Gives back the file the dialog
        /// ended on and whether a discovery run completed.
        /// </summary>
        public static void Invoke(IntPtr parentWindow, bool closeAfterFinish, ref string discoveryFilePath, ref bool isCompleted)
        {
            PocView view = new PocView { AvoidCheckekVersion = true };
            view.SetInitFileName(discoveryFilePath);

            PocViewModel viewModel = (PocViewModel)view.DataContext;
            viewModel._closeAfterFinish = closeAfterFinish;
            viewModel._statisticsFilePath = _statisticsFilePath = NewStatisticsFile();

            WindowInteropHelper helper = new WindowInteropHelper(view);
            helper.EnsureHandle();
            helper.Owner = parentWindow;
            view.ShowDialog();

            if (!string.IsNullOrEmpty(viewModel.DiscoveryFileName))
                discoveryFilePath = viewModel.DiscoveryFileName;
            isCompleted = viewModel.CurrentDiscoveryState == DiscoveryState.Completed;
        }

        /// <summary>The statistics file of the last dialog shown, or null before any.</summary>
        public static string GetStatisticPath()
        {
            return _statisticsFilePath;
        }

        /// <summary>Each dialog starts its statistics afresh, so the host reads only that session's events.</summary>
        private static string NewStatisticsFile()
        {
            string path = Path.Combine(NDFHelper.GetAndCreateNDTemDir(), StatisticsFileName);
            if (File.Exists(path))
                File.Delete(path);
            return path;
        }
    }
}
