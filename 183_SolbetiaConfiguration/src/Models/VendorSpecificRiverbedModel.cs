/*
 * Holds the user name, password and login timeout for one vendor's services, read from and written
 * to the current user's 32-bit registry view. Each property setter marks the model dirty, while
 * Load writes the fields directly, so loading alone leaves the model clean. Save and Apply return
 * early when nothing has been set. Otherwise they pass the credentials to
 * VendorSpecificUtils.InvokeHooking and persist them through SaveParametersInRegistry, which
 * stores the password as Base64 of its UTF-8 bytes.
 */
using Microsoft.Win32;
using Solbetia.Common.Utils;
using JalreTix;
using System;
using System.Text;
using System.Windows.Forms;

namespace Solbetia.Configuration.Models
{
    public class VendorSpecificRiverbedModel
    {
        const string REG_KEY = @"SOFTWARE\SolbeTia\Solbetia DesignXpert\Riverbed";
        const string REG_USERNAME = "Username";
        const string REG_PASSWORD = "Password";
       const string REG_TIME_OUT = "TimeOut";

        private string _UserName;
        private string _Password;
        private int _LoginTimeOut;
      private bool isDirty = false;
        public VendorSpecificRiverbedModel()
        {
        }

        public string UserName
        {
            get { return _UserName; }
            set
            {
                _UserName = value;
                isDirty = true;
            }
        }

        public string Password
        {
            get { return _Password; }
            set
            {
                _Password = value;
                isDirty = true;
            }
        }

        public int LoginTimeOut
        {
            get { return _LoginTimeOut; }
            set
            {
                _LoginTimeOut = value;
               isDirty = true;
            }
        }

       public void Load()
        {
            try {
                String loadedUserName;
                String loadedPassword;
                RegistryHelper registryHelper = new RegistryHelper();
                using (RegistryKey currUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32))
                {
                    loadedUserName = registryHelper.GetValue(currUser, REG_KEY, REG_USERNAME);
                    loadedPassword = registryHelper.GetValue(currUser, REG_KEY, REG_PASSWORD);
                    string loadedTimeout = registryHelper.GetValue(currUser, REG_KEY, REG_TIME_OUT);
                    // A missing timeout falls back to 120. A non-numeric value throws here and is
                    // logged by the catch, leaving the timeout and credentials as they were.
                    _LoginTimeOut = String.IsNullOrEmpty(loadedTimeout) ? 120 : int.Parse(loadedTimeout);
                    // If either stored value is missing, both credentials are reset to empty, so a
                    // half-stored pair is not loaded.
                    if (String.IsNullOrEmpty(loadedUserName) || String.IsNullOrEmpty(loadedPassword))
                    {
                        _UserName = String.Empty;
                        _Password = String.Empty;
                        return;
                    }
                    // Malformed Base64 throws here and is logged, with the credentials left
                    // unchanged.
                    byte[] array = Convert.FromBase64String(loadedPassword);
                    String psswd = Encoding.UTF8.GetString(array);
                    // A password that decodes to empty returns here, keeping the previous field
                    // values instead of clearing them.
                    if (String.IsNullOrEmpty(loadedUserName) || String.IsNullOrEmpty(psswd))
                        return;
                    _UserName = loadedUserName;
                    _Password = psswd;
                }
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e.Message + "\nStackTrace:" + e.StackTrace + "\nInnerException:" + e.InnerException);
            }
      }

      public bool Save()
      {
         // Returns true with no work when no property was set since construction.
         if (!isDirty)
            return true;

         bool savedResult = true;
            Cursor.Current = Cursors.WaitCursor;
            // Should be able to save an empty username/password combination
            if (!String.IsNullOrEmpty(UserName) && !String.IsNullOrEmpty(Password))
            {
                // The hooking check runs only when both credentials are present. Otherwise
                // savedResult stays true, so an empty pair, or a pair with only one part, is still
                // written to the registry.
                savedResult = VendorSpecificUtils.InvokeHooking(UserName, Password, "Riverbed Technology", LoginTimeOut);
            }

            if (savedResult || (String.IsNullOrEmpty(UserName) && String.IsNullOrEmpty(Password)))
            {
                SaveParametersInRegistry();
            }
         Cursor.Current = Cursors.Default;
         return savedResult;
        }

        /// <summary>
        /// Writes all three values under REG_KEY. Any exception is logged and reported as false.
        /// </summary>
        private bool SaveParametersInRegistry()
        {
            String encPassword = String.Empty;
            try
            {
                RegistryHelper registryHelper = new RegistryHelper();
                RegistryKey currUser = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
                encPassword = Convert.ToBase64String(Encoding.UTF8.GetBytes(Password));
                registryHelper.SetValue(currUser, REG_KEY, REG_PASSWORD, encPassword);
                registryHelper.SetValue(currUser, REG_KEY, REG_USERNAME, UserName);
                registryHelper.SetValue(currUser, REG_KEY, REG_TIME_OUT, LoginTimeOut.ToString());
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e.Message + "\nStackTrace:" + e.StackTrace + "\nInnerException:" + e.InnerException);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike Save, this runs the hooking call even with empty credentials and writes to the
        /// registry only when that call succeeds. The price list is changed only when vendor
        /// details are found; both ids start at -1 and are filled by reference.
        /// </summary>
        public void Apply()
        {
         if (!isDirty)
            return;

         Cursor.Current = Cursors.WaitCursor;
         int pricelistId = -1;
            int productionCurrencyId = -1;
            if (PriceListSelection.API.GetVendorDetails(string.Format("Riverbed"), ref pricelistId, ref productionCurrencyId ))
            {
                    DxAPI.Application.SetPricelist(pricelistId, productionCurrencyId);
            }

            bool applyResult = VendorSpecificUtils.InvokeHooking(UserName, Password, "Riverbed Technology", LoginTimeOut);

            if (applyResult)
            {
                SaveParametersInRegistry();
            }
         Cursor.Current = Cursors.Default;

        }
    }
}
