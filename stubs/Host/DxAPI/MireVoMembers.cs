// Stands in for the host application's registration serial number and device-library version, which DxAPI's
// Application passes on (the support mail of 179 and the support dialog of 065 show them).
using System;
using System.Globalization;
using System.IO;
using Host;
using Microsoft.Win32;

namespace DxAPI
{
    public partial class Application
    {
        /// <summary>The serial number the product was registered with; empty when it is not registered.</summary>
        public string SerialNumber
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SolbeTia\\Solbetia DesignXpert\\Registration"))
                {
                    return key == null ? "" : (key.GetValue("Serial Number") as string ?? "");
                }
            }
        }

        /// <summary>The version of the device library the host loaded: the stand-in's library file carries none, so its date.</summary>
        public string LibVersion
        {
            get
            {
                string file = Path.Combine(HostMainFrame.AppPath, DeviceLibrary.FileName);
                return File.Exists(file) ? File.GetLastWriteTime(file).ToString("yyyy.MM.dd", CultureInfo.InvariantCulture) : "";
            }
        }
    }
}
