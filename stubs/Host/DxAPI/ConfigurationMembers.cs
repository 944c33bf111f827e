// Stands in for the host's DxAPI members the options dialog (183) reads and sets: the CCW message level,
// auto-attach of services, the advisors a new project gets (e-learning, e-delivery, LMS), the ordering system
// (the CCWOrderingSystem entry of the user's CCWData.xml, as 183 saves it), the CCW countries, the branding
// (the stand-in host ships none), the vendors whose devices the library shows, the default install location,
// the sign-in it keeps for CCW and the price list of a vendor. The host keeps its own options in HKCU
// "SOFTWARE\Solbetia\Solbetia DesignXpert\Host Options". Dialogs the host would open (locations, validation
// errors, price lists) are only reported. Compiled into DxAPI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Host;
using Microsoft.Win32;

namespace DxAPI
{
    /// <summary>The vendors the host's library knows by id.</summary>
    public enum eDeviceVendor
    {
        Cisco = 88,
        Riverbed = 170
    }

    internal static class HostOptions
    {
        internal const string Key = @"SOFTWARE\Solbetia\Solbetia DesignXpert\Host Options";

        internal static int Get(string name, int defaultValue)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Key))
                return key?.GetValue(name) is int value ? value : defaultValue;
        }

        internal static void Set(string name, int value)
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Key))
                key.SetValue(name, value, RegistryValueKind.DWord);
        }
    }

    public partial class Application
    {
        public string RunTimeID => HostProjectAttributes.RuntimeId;

        /// <summary>0 errors, 1 warnings (the default), 2 information.</summary>
        public static int MessagesLevel
        {
            get { return HostOptions.Get("Messages Level", 1); }
            set { HostOptions.Set("Messages Level", value); }
        }

        public static bool AllowCCWAutoAttachServices
        {
            get { return HostOptions.Get("Auto Attach Services", 0) != 0; }
            set { HostOptions.Set("Auto Attach Services", value ? 1 : 0); }
        }

        /// <summary>Seconds the host waits for a sign-in.</summary>
        public static int LoginTimeout => HostOptions.Get("Login Timeout", 120);

        /// <summary>The CCWOrderingSystem entry of the user's CCWData.xml; CCW Build&amp;Price when none is saved.</summary>
        public static string GetCiscoOrderingSystem()
        {
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia", "DesignXpert", "CCWData", "CCWData.xml");
            string value = File.Exists(file) ? (string)XDocument.Load(file).Descendants("CCWOrderingSystem").FirstOrDefault() : null;
            return string.IsNullOrEmpty(value) ? "CCW Build&Price" : value;
        }

        /// <summary>The countries CCW installs in, by name to ISO code.</summary>
        public static void GetCCWCountryMap(ref Dictionary<string, string> countryMap)
        {
            foreach (var country in new[] { "United States|US", "Canada|CA", "United Kingdom|GB", "Germany|DE", "France|FR", "Israel|IL", "Japan|JP", "India|IN" })
                countryMap[country.Split('|')[0]] = country.Split('|')[1];
        }

        /// <summary>The stand-in host ships no branding file: no value, and no repository mode.</summary>
        public static string GetBrandingInfo(string name)
        {
            return string.Empty;
        }

        public static bool GetBrandingInfoProjectRepositoryMode(ref bool hideOption, ref bool hideOptionDueToScheduled)
        {
            return false;
        }

        /// <summary>Whether the library shows the vendor's devices: the vendors of DeviceLibrary.txt.</summary>
        public static bool IsVendorDeviceVisible(int vendorId)
        {
            string vendor = Enum.GetName(typeof(eDeviceVendor), vendorId);
            return vendor != null && DeviceLibrary.LoadDefault().Entries.Any(e => string.Equals(e.Vendor, vendor, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>No location is set as default in the stand-in host: empty, with the plain location icon.</summary>
        public static void GetDefaultInstallLocationData(ref string location, ref string locationName, ref string locationIcon)
        {
            location = locationName = string.Empty;
            locationIcon = new Uri(Path.Combine(HostMainFrame.AppPath, "db", "Icons", "Locations", "Location.png")).AbsoluteUri;
        }

        /// <summary>The host's hooks run after a vendor sign-in: the stand-in host registers none.</summary>
        public static void GetHookMethodsInfo(ref Dictionary<string, MethodInfo> methods)
        {
        }

        public static void RunLocationDialog()
        {
            NativeHost.Log("Host: locations dialog");
        }

        public static void OpenValidationErrorDialog()
        {
            NativeHost.Log("Host: validation errors dialog");
        }

        public static void SetPricelist(int priceListId, int currencyId)
        {
            NativeHost.Log("Host: price list " + priceListId + ", currency " + currencyId);
        }
    }

    public partial class ProjectAdvisorsHolder
    {
        public static bool GetELearnAdvisor() => HostOptions.Get("ELearning Advisor", 0) != 0;
        public static bool GetEDeleviryAdvisor() => HostOptions.Get("EDelivery Advisor", 0) != 0;
        public static bool GetLMSAdvisor() => HostOptions.Get("LMS Advisor", 0) != 0;
        public static void SetELearnAdvisor(bool on) => HostOptions.Set("ELearning Advisor", on ? 1 : 0);
        public static void SetEDeleviryAdvisor(bool on) => HostOptions.Set("EDelivery Advisor", on ? 1 : 0);
        public static void SetLMSAdvisor(bool on) => HostOptions.Set("LMS Advisor", on ? 1 : 0);
    }

    public partial class UploadServices
    {
        /// <summary>
        /// The CCW sign-in the host uses: no user signs out; a user needs a password. The stand-in host does not
        /// reach Cisco here, the CCW calls themselves check the credentials.
        /// </summary>
        public static bool SetExternalLogonInfo(string userName, string password, int timeout, ref string errorMessage)
        {
            bool ok = string.IsNullOrEmpty(userName) || !string.IsNullOrEmpty(password);
            if (HostMainFrame.Current != null) HostMainFrame.Current.LoggedIn = ok && !string.IsNullOrEmpty(userName);
            return ok;
        }

        public static bool SetRegisterParameters(string userName, string password, int timeout, bool save, bool useErrorCorrection)
        {
            HostOptions.Set("Login Timeout", timeout);
            return true;
        }

        public static void SelectPriceList(bool none)
        {
            NativeHost.Log(none ? "Host: no price list" : "Host: price list dialog");
        }
    }
}
