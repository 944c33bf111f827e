/*
 * Gathers the environment-dependent pieces that tracking needs: appSettings values, the
 * participation choice kept under a per-user registry key, and the entry assembly's name and
 * version. It also supplies a per-user repository folder for session XML files, GUIDs and
 * Unix-second timestamps. An optional infolog XML file, whose path comes from appSettings, can
 * override the application id. Nothing is cached in this class, so changes to the registry or to
 * the infolog file show on the next read.
 */
using Microsoft.Win32;
using System;
using System.Configuration;
using System.IO;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using JalreTix.Analytics.interfaces;

namespace JalreTix.Analytics
{
    /// <summary>
    /// Settings come from the application's app.config (appSettings), the user's participation
    /// choice from HKCU, and tracked sessions are saved under the user's application-data folder.
    /// </summary>
    public class UsageTrackerUtils : IUtils
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER, so each Windows user keeps a separate choice.
        /// </summary>
        private const string RegistryKeyPath = @"SOFTWARE\Solbetia\Solbetia DesignXpert\UsageTracking";
        private const string ParticipationValueName = "ParticipationState";

        public Consts.Analytics.ParticipationState ParticipationState
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyPath))
                {
                    Consts.Analytics.ParticipationState state;
                    // Nothing stored means the user has not chosen yet: None.
                    if (key != null && Enum.TryParse(key.GetValue(ParticipationValueName) as string, out state))
                        return state;
                    return Consts.Analytics.ParticipationState.None;
                }
            }
            set
            {
                // CreateSubKey opens the key or creates it, so the first save works with no key
                // yet; the state is stored by name, which the getter parses back.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyPath))
                {
                    key.SetValue(ParticipationValueName, value.ToString());
                }
            }
        }

        private static Assembly Application
        {
            // GetEntryAssembly is null when called from unmanaged code, and this library's own
            // assembly is used then.
            get { return Assembly.GetEntryAssembly() ?? typeof(UsageTrackerUtils).Assembly; }
        }

        public string ApplicationName
        {
            get { return Application.GetName().Name; }
        }

        public string ApplicationVersionId
        {
            // Version.ToString gives all four parts, e.g. 2.1.0.7.
            get { return Application.GetName().Version.ToString(); }
        }

        /// <summary>
        /// A private application id given in infolog takes the place of the application's name.
        /// </summary>
        public string ApplicationId
        {
            get
            {
                string privateApplicationId;
                Consts.Analytics.ParticipationState state;
                GetUsageTrackingInfoFromInfolog(out privateApplicationId, out state);
                // An empty id and a missing id both fall back to the assembly name; the state read
                // alongside is ignored here.
                return string.IsNullOrEmpty(privateApplicationId) ? ApplicationName : privateApplicationId;
            }
        }

        public string GetValueFromAppConfig(string keyName)
        {
            // Null when the key is absent.
            return ConfigurationManager.AppSettings[keyName];
        }

        public bool AvailableInternetConnection
        {
            get { return NetworkInterface.GetIsNetworkAvailable(); }
        }

        public string RepositoryDirectory
        {
            get
            {
                // Built on the per-user roaming application-data folder, so each Windows user has
                // a separate repository.
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    "Solbetia", "DesignXpert", "UsageTracking");
            }
        }

        public string[] GetRepositoryFiles()
        {
            // A missing folder counts as no files, so callers need not check for it first.
            if (!Directory.Exists(RepositoryDirectory))
                return new string[0];
            return Directory.GetFiles(RepositoryDirectory, "*.xml");
        }

        public bool DeleteRepositoryFiles()
        {
            // Starts true and can only turn false, so one locked file makes the call report
            // failure while the rest are still deleted. Only IOException is caught; any other
            // exception ends the loop and reaches the caller.
            bool deleted = true;
            foreach (string file in GetRepositoryFiles())
            {
                try
                {
                    File.Delete(file);
                }
                catch (IOException)
                {
                    deleted = false;
                }
            }
            return deleted;
        }

        public string CreateNewGuid()
        {
            return Guid.NewGuid().ToString();
        }

        public DateTime GetNow()
        {
            return DateTime.Now;
        }

        public void SaveXmlFile(XmlDocument xDoc, string path)
        {
            // Creates the folder first, since XmlDocument.Save does not create missing folders;
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            xDoc.Save(path);
        }

        /// <summary>
        /// Reads &lt;UsageTracking applicationId="..." participationState="..."/&gt; under the root
        /// of the infolog file named by the appSettings key infologPath. Without it: "" and None.
        /// </summary>
        public void GetUsageTrackingInfoFromInfolog(out string privateApplicationId, out Consts.Analytics.ParticipationState state)
        {
            privateApplicationId = "";
            state = Consts.Analytics.ParticipationState.None;
            string infologPath = GetValueFromAppConfig("infologPath");
            if (string.IsNullOrEmpty(infologPath) || !File.Exists(infologPath))
                return;
            // Only a direct child of the root named UsageTracking is read, not a deeper one.
            XElement usageTracking = XDocument.Load(infologPath).Root.Element("UsageTracking");
            if (usageTracking == null)
                return;
            // A missing attribute casts to null, which ?? turns into the empty string.
            privateApplicationId = (string)usageTracking.Attribute("applicationId") ?? "";
            Enum.TryParse((string)usageTracking.Attribute("participationState"), out state);
        }

        public int GetTimeStamp()
        {
            // Whole seconds since the Unix epoch in UTC, truncated by the cast; 90.9 seconds after
            // the epoch gives 90.
            return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }
    }
}
