/*
 * Runs a native pricing routine exported by Ui.dll that takes no arguments and returns nothing.
 * Any exception from the call, such as the DLL or entry point not being found, is logged with its
 * stack trace rather than rethrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using JalreTix;

namespace Solbetia.Configuration.Models
{
    public class VendorSpecificAvayaModel
    {
        [DllImport("Ui.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void GlobalOnBnClickedAvayaPricing();

        public VendorSpecificAvayaModel()
        {
        }

        public void RunAvayaPricing()
        {
            try
            {
                GlobalOnBnClickedAvayaPricing();
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex.Message + "\nStackTrace:" + ex.StackTrace + "\nInnerException:" + ex.InnerException);
            }
        }
    }
}
