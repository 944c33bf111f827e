// Stands in for the host's DxAPI members the DesignXpert glue (065) calls: the active project's
// connection string (its database, see Model/HostDatabases.cs), the default install country
// (branding, then the user's CCWData.xml), the missing bill-to address check the host makes with its
// CCW helper (061, through its public API by name, as the native host reaches it), and opening a
// device's configuration (through the glue's configurator, 065, by name). Compiled into DxAPI.
using System;
using System.Reflection;
using Host;
using Solbetia.CCWDataManager;

namespace DxAPI
{
    public partial class Application
    {
        /// <summary>
        /// The connection string of the open project's database (see HostDatabases); false, and the
        /// string left as given, when no project is open.
        /// </summary>
        public static bool GetActiveProjectConnectionString(ref string connectionString)
        {
            if (NativeHost.Project == null)
                return false;
            connectionString = HostDatabases.ProjectConnectionString(NativeHost.Project);
            return true;
        }

        /// <summary>The install country the branding names (its code, "InstallCountry"); false when it names none.</summary>
        public static bool GetBrandingInfoInstallCountry(ref string countryName, ref string countryCode)
        {
            return CountryOf(GetBrandingInfo("InstallCountry"), ref countryName, ref countryCode);
        }

        /// <summary>The country of the user's CCW data (CountryCode of CCWData.xml); false when none can be read.</summary>
        public static bool GetCCWDefaultCountry(ref string countryName, ref string countryCode)
        {
            string code;
            return CCWXmlManager.GetCCWDataValue("CountryCode", out code) && CountryOf(code, ref countryName, ref countryCode);
        }

        private static bool CountryOf(string code, ref string countryName, ref string countryCode)
        {
            string name = null;
            if (string.IsNullOrEmpty(code) || !GetCCWCountryName(code, ref name))
                return false;
            countryCode = code;
            countryName = name;
            return true;
        }

        /// <summary>The host's default CCW parameters (BribeTia's ParamsExplorer); null when CCW is not set up.</summary>
        private static dynamic DefaultCCWParams()
        {
            Type explorer = Type.GetType("BribeTia.ParamsExplorer, BribeTia");
            return explorer?.GetMethod("GetDefaultConfigSetRequestParam", Type.EmptyTypes)?.Invoke(null, null);
        }

        /// <summary>The page that explains a missing bill-to address (MissingBillToAddressWarningURL of the CCW URLs); null when none.</summary>
        public static string GetMissingBillToAddressWarningURL()
        {
            dynamic p = DefaultCCWParams();
            return p == null || p.ccw_ws_endpointAddress == null ? null : (string)p.ccw_ws_endpointAddress.MissingBillToAddressWarningURL;
        }

        /// <summary>
        /// Whether the user's CCW profile lacks a bill-to site: the profile is asked for again when checking
        /// for changes, else the cached one is used. False without CCW parameters or a profile.
        /// </summary>
        public static bool MissingBillAddressInProfile(bool bCheckForChanges)
        {
            dynamic p = DefaultCCWParams();
            Type service = Type.GetType("CCWMediator.ProfileService, CCWMediator");
            Type extensions = Type.GetType("BeldeTia.Contract.Extensions, BeldeTia");
            if (p == null || service == null || extensions == null)
                return false;
            object profile = service.GetMethod(bCheckForChanges ? "GetUserProfile" : "GetUserProfileAsyncOrCached").Invoke(null, new object[] { p });
            return profile != null && (bool)extensions.GetMethod("MissingBillToSite").Invoke(null, new[] { profile });
        }

        /// <summary>
        /// Opens the configuration of the device placed with that graphics id: the device is selected,
        /// the request written to the output window, and its configurator opened through the glue's
        /// OpenDeviceConfigurator (065, 062's engine); bIsValid tells whether the device passes its error
        /// prevention. False when there is no such device or the configurator builds no tree for it.
        /// </summary>
        public static bool OpenConfiguration(int devGObjId, ref bool bIsValid)
        {
            HostDevice device = NativeHost.Project?.GetDevice(devGObjId);
            if (device == null)
                return false;
            HostSelection.Objects.Clear();
            HostSelection.Objects.Add(device);
            SendOutputData("Configure " + device.Name, OutputDestination.OutputWindow);
            Type glue = Type.GetType("Module1, NreDXClrHelperEx", true);
            bool opened = (int)glue.GetMethod("OpenDeviceConfigurator", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { GlueHelper.Of(glue), device.Index }) != 0;
            bIsValid = device.Entry != null && device.ErrorPrevention.IsValid;
            return opened;
        }
    }
}
