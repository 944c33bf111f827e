/*
 * Holds the report settings edited in a Windows Forms dialog and moves them between the current
 * user's 32-bit registry view and the XML configuration store. Load fills every property from
 * those stores, applying defaults where a value is missing, and creates the registry helper that
 * Save also uses, so Load must run before Save. Save checks the password pair, writes each
 * property back, and returns false on a mismatch or on any exception, which is logged rather than
 * rethrown. In the registry, booleans are stored as "1" or "0" strings.
 */
using System;
using System.Windows.Forms;
using ZenraFen;

namespace Solbetia.Configuration.Models
{
    public class ReportsModel
    {
        /// <summary>
        /// Assigned only in Load; if Load was never called, the first SetValue in Save throws
        /// inside its try, so Save logs and returns false.
        /// </summary>
        Solbetia.Common.Utils.RegistryHelper registryHelper;

        public bool CustomOrder { get; set; }

        /// <summary>
        /// Load always sets this and EnableProtection to opposite values; Save reads only
        /// EnableProtection.
        /// </summary>
        public bool DisableProtection { get; set; }

        public bool EnableProtection { get; set; }

        public string Password { get; set; }

        public string PasswordConfirm { get; set; }

        public string CiscoQuoteTemplate { get; set; }

        public bool ZeroItems { get; set; }

        public bool EOLItems { get; set; }

        public bool NAItemsChecked { get; set; }

        public bool BundledItems { get; set; }

        public bool SummaryDefault { get; set; }

        /// <summary>
        /// Load always gives this a value; Save writes an empty string when it is null, and the
        /// next Load turns that back into 14.
        /// </summary>
        public int? ExperationDays { get; set; }

        public ReportsModel()
        {
            // Load overwrites these only when a stored password exists, so they stay empty while
            // protection is off.
            Password = string.Empty;
            PasswordConfirm = string.Empty;
        }

        public void Load()
        {
            registryHelper = new Solbetia.Common.Utils.RegistryHelper();
            using (Microsoft.Win32.RegistryKey hkmRegHive =
                   Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser,
                       Microsoft.Win32.RegistryView.Registry32))
            {
                try
                {

                    string sValue = registryHelper.GetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report Order");
                    CustomOrder = sValue == "1";

                    sValue = registryHelper.GetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Report Protection",
                        "RepLoc");
                    // A non-empty "RepLoc" value is both the on-switch and the password itself;
                    // both fields receive it so that Save's confirmation check passes unless the
                    // user edits one of them.
                    if (!string.IsNullOrEmpty(sValue))
                    {
                        EnableProtection = true;
                        DisableProtection = false;
                        Password = sValue;
                        PasswordConfirm = sValue;
                    }
                    else
                    {
                        EnableProtection = false;
                        DisableProtection = true;
                    }

                    sValue = registryHelper.GetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report Zero Items");
                    // A missing or empty value counts as checked, so these four item filters
                    // default to on; for example, with nothing stored, ZeroItems is true and Save
                    // then writes "1". Once Save has written "0", the filter stays off.
                    ZeroItems = sValue == "1" || sValue == string.Empty;

                    sValue = registryHelper.GetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report NA Items");
                    NAItemsChecked = sValue == "1" || sValue == string.Empty;

                    sValue = registryHelper.GetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report EOL Items");
                    EOLItems = sValue == "1" || sValue == string.Empty;

                    sValue = registryHelper.GetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report Include Items");
                    BundledItems = sValue == "1" || sValue == string.Empty;

                    XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.ExcelReports, CONFIGURATION_PARAMS.IncludeSummaryByDefault,
                        out sValue);
                    // Save stores bool.ToString(), which is "True" or "False", so this
                    // case-insensitive comparison is what lets the saved value round-trip.
                    SummaryDefault = sValue.Equals("true", StringComparison.OrdinalIgnoreCase);

                    sValue = registryHelper.GetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report Expiration Date");
                    int days;
                    if (string.IsNullOrEmpty(sValue))
                    {
                        days = 14;
                    }
                    else
                    {
                        // A value that is not an integer, such as "abc", makes TryParse leave days
                        // at 0, so ExperationDays becomes 0 rather than 14.
                        int.TryParse(sValue, out days);
                    }
                    ExperationDays = days;

                    // When the XML holds no template, CiscoQuoteTemplate keeps its previous value,
                    // which is null on a new instance.
                    if (XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.CiscoData, CONFIGURATION_PARAMS.CiscoQuoteTemplate,
                            out sValue))
                    {
                        // A value without a colon is treated as relative to the application
                        // folder, so "Templates\Quote.xlsx" becomes the startup path plus
                        // "\Templates\Quote.xlsx"; a value with a drive, such as "C:\...", is kept
                        // as is.
                        if (!sValue.Contains(":"))
                        {
                            System.Text.StringBuilder root = new System.Text.StringBuilder(Application.StartupPath).
                                Append("\\").Append(sValue);
                            sValue = root.ToString();
                        }

                        CiscoQuoteTemplate = sValue;
                    }
                }
                catch (Exception ex)
                {
                    // An exception skips the remaining reads; properties set before it keep their
                    // loaded values, and the rest keep whatever they held.
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Save proxy config to xml failed", ex);
                }
            }
        }

        public bool Save()
        {
            // The confirmation only matters when protection is on; with it off, the password
            // fields are ignored and an empty RepLoc is written.
            if (EnableProtection)
            {
                // Returning here happens before any write, so the registry and XML stay unchanged.
                if (Password != PasswordConfirm)
                {
                    MessageBox.Show("The password confirmation does not match", "Solbetia DesignXpert",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return false;
                }
            }

            using (Microsoft.Win32.RegistryKey hkmRegHive =
                   Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser,
                       Microsoft.Win32.RegistryView.Registry32))
            {
                try
                {
                    // An empty string is how protection is switched off, since Load treats an
                    // empty RepLoc as disabled.
                    registryHelper.SetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Report Protection",
                        "RepLoc", EnableProtection ? Password : string.Empty);

                    registryHelper.SetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report Order", CustomOrder ? "1" : "0");

                    registryHelper.SetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report Zero Items", ZeroItems ? "1" : "0");

                    registryHelper.SetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report NA Items", NAItemsChecked ? "1" : "0");

                    registryHelper.SetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report EOL Items", EOLItems ? "1" : "0");

                    registryHelper.SetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report Include Items", BundledItems ? "1" : "0");

                    registryHelper.SetValue(hkmRegHive, @"SOFTWARE\Solbetia\Solbetia DesignXpert\Reports",
                        "Report Expiration Date", ExperationDays.HasValue ? ExperationDays.ToString() : string.Empty);

                    XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.ExcelReports, CONFIGURATION_PARAMS.IncludeSummaryByDefault,
                        SummaryDefault.ToString());

                    // The absolute path that Load built is written back, so a relative template
                    // setting becomes absolute after the first save.
                    XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.CiscoData, CONFIGURATION_PARAMS.CiscoQuoteTemplate
                        , CiscoQuoteTemplate);
                }
                catch (Exception ex)
                {
                    // The writes run in sequence with no rollback, so an exception leaves earlier
                    // values saved and later ones unchanged.
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteDebug("Save proxy config to xml failed", ex);
                    return false;
                }
            }

            // Reached only when validation passed and every write finished without an exception.
            return true;
        }
    }
}
