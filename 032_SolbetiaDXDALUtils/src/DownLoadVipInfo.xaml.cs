/*
 * Shows a progress window for a download. When the window loads, it calls
 * PromotionXpert.DownloadAlternateSKUInformation with the given proxy and logger, and Complete
 * later updates the status text and the button. The button cancels PromotionXpert's shared _cts
 * and closes the window.
 */
using System;
using System.CodeDom.Compiler;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Solbetia.DX.DAL.Utils;
using System.Windows.Threading;

namespace Solbetia.DX.DAL.Utils
{
    /// <summary>
    ///DownLoadVipInfo.xaml 的交互逻辑
    /// </summary>
    public partial class DownLoadVipInfo : Window, IComponentConnector
    {
        PromotionXpert _proXp = new PromotionXpert();

        public DownLoadVipInfo(IWebProxy proxy, dynamic logger = null)
        {
            InitializeComponent();
            txDownLoadState.Text = "Downloading";
            StartDownLoad(proxy, logger);

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            PromotionXpert._cts.Cancel();
            Close();
        }

        void StartDownLoad(IWebProxy proxy, dynamic logger = null)
        {
            // The download starts from the Loaded handler rather than from the constructor; any
            // exception it throws is logged and the window stays open.
            this.Loaded += (o, e) =>
            {
                try
                {
                    PromotionXpert.DownloadAlternateSKUInformation(proxy, logger);
                }
                catch (Exception ex)
                {
                    LoggerWrapper.WriteError("Solbetia.DX.DAL.Utils.VxPDbAccess.StartDownLoad - ", ex);
                }
            };
        }
        internal void Complete(string msg)
        {
            txDownLoadState.Text = msg;
            button.Content = "OK";
            // Only the exact text "Download Completed" closes the window; any other message stays
            // shown, with the progress bar stopped and the button labelled OK.
            if (msg == "Download Completed")
                this.Close();
            pbDownload.IsIndeterminate = false;
        }
    }
}
