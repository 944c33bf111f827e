/*
 * Wraps NDUIApp.DXInvoker. It first registers a proxy provider that reads the DX_NMAP proxy from
 * ProxySetting, then forwards the call, and the ref arguments return the discovery file path and
 * the completion flag. GetStatisticPath forwards directly.
 */
using BeldeTia;
using GUIAdapter;
using VelleTro;
using ProxySettingHelper;
using ProxySettingHelper.Utils;
using System;
using System.Windows;
using System.Windows.Interop;
using Solbetia.DX.Net.Integ.Helpers;

namespace Solbetia.DX.Net.Integ.Helpers
{
    public class NDNGInvoker
    {
        public static void Invoke(IntPtr parentWindow, bool bCloseAfterFinish, ref string discoveryFilePath, ref bool isCompleted)
        {
            // The lambda is registered before Invoke runs, and it asks ProxySetting for the proxy
            // each time it is called, not just once.
            NDUIApp.DXInvoker.SetProxyMethod(() => ProxySetting.Instance.GetProxy(ProxyType.DX_NMAP));

            NDUIApp.DXInvoker.Invoke(parentWindow, bCloseAfterFinish, ref discoveryFilePath, ref isCompleted);
        }

        public static string GetStatisticPath()
        {
            return NDUIApp.DXInvoker.GetStatisticPath();
        }
    }
}
