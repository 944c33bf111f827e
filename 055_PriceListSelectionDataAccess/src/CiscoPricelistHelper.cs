/*
 * Decides whether the online price list applies to vendor 88 by reading saved credentials and an
 * optional default price list ID from a current-user registry key, then loading a header file from
 * the user's application data folder. Init must run first, because it sets LoggedOnline and
 * _defaultPricelist, which OnlineServiceValidation and GetDefaultPricelistId later read.
 * Validation also needs XmlHeaderPriceList to be non-null.
 */
using DxAPI;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;

namespace PriceListSelectionDataAccess
{
    class CiscoPricelistHelper:OnlinePricelistHelper
    {
        #region members
        private const int VENDOR_ID = 88;//Cisco vendorId
        /// <summary>
        /// Cached on first read of CredentialsRegistryPath, so the path is resolved only once per
        /// instance.
        /// </summary>
        private string _ccoRegistryPath = null;
        private const int DEFAULT_PRICELIST = 1109;
        /// <summary>
        /// Zero means no ID is set; Init may overwrite it from the registry.
        /// </summary>
        private int _defaultPricelist = 0;
        private bool _loggedOnline=false;
        #endregion

        #region properties
        internal string CredentialsRegistryPath
        {
            get
            {
                if (_ccoRegistryPath == null)
                {
                    _ccoRegistryPath = DxAPI.Application.ActiveApplication.GetSolbetiaRegistryFullPath(DbResource.CCO_REGISTRY_KEY_PATH);
                }
                return _ccoRegistryPath;
            }
        }
        internal int DefaultPricelist { get => _defaultPricelist; set => _defaultPricelist = value; }
        internal bool LoggedOnline { get => _loggedOnline; set => _loggedOnline = value; }
        #endregion
        internal bool OnlineServiceValidation(int vendorId)
        {
            // Other vendors pass validation, since these online checks do not apply to them.
            if (!isRelevantVendor(vendorId)) return true;
            return (LoggedOnline && XmlHeaderPriceList!=null);
        }
        internal int GetDefaultPricelistId(int vendorId, int currencyId, out bool isRelevant)
        {
            // Only vendor 88 priced in the default currency is relevant; every other case reports
            // isRelevant false and returns 0.
            if (!isRelevantVendor(vendorId) || currencyId != Int32.Parse(DbResource.DEFAULT_CURRENCY_ID))
            {
                isRelevant = false;
                return 0;
            }
            // A relevant vendor gets the ID that Init read from the registry, or DEFAULT_PRICELIST
            // when none was saved, only when credentials were found in Init and the header file
            // is loaded; otherwise 0.
            if (OnlineServiceValidation(vendorId))
            {
                // For example, a saved registry value of "1200" returns 1200, while no saved value
                // returns 1109.
                if (DefaultPricelist == 0)
                {
                    DefaultPricelist = DEFAULT_PRICELIST;
                }
            }
            else
            {
                // Resetting to 0 discards any ID read from the registry, so a later successful
                // validation falls back to DEFAULT_PRICELIST unless Init runs again.
                DefaultPricelist = 0;
            }
            isRelevant=true;
            return DefaultPricelist;
        }

        internal override bool  isRelevantVendor(int vendorId)
        {
            if(vendorId == VENDOR_ID)
            {
                return true;
            }
            return false;
        }
        internal override void Init()
        {
            string CCORegistryUsernameValue = DbResource.CCO_REGISTRY_USERNAME_VALUE;
            string CCORegistryPasswordValue = DbResource.CCO_REGISTRY_PASSWORD_VALUE;
            string CCORegistryDefaultValue = DbResource.CCO_REGISTRY_DEFAULT_VALUE;
            //Open registry key path, get the saved username and password.
            RegistryKey key = null;
            try
            {
                // Opened read-only; a missing key leaves the helper offline.
                key = Registry.CurrentUser.OpenSubKey(CredentialsRegistryPath, false);
                if (key == null)
                {

                    LoggedOnline = false;
                }
                else
                {
                    //get username, password and cco default ID from registry path if exists
                    object username = key.GetValue(CCORegistryUsernameValue);
                    object password = key.GetValue(CCORegistryPasswordValue);
                    // Both username and password must be present and non-empty before the helper
                    // counts as logged in.
                    if ((username == null || string.IsNullOrEmpty(username.ToString())) || (password == null || string.IsNullOrEmpty(password.ToString())))
                    {
                        LoggedOnline = false;
                    }
                    else
                    {
                        #region XmlPricelist
                        if (!LoggedOnline)
                        {
                            LoggedOnline = true;
                        }
                        //set cco default ID as pricelist ID
                        if (!string.IsNullOrEmpty(CCORegistryDefaultValue))
                        {
                            object defaultPricelistObject = key.GetValue(CCORegistryDefaultValue);
                            if (defaultPricelistObject != null && !string.IsNullOrEmpty(defaultPricelistObject.ToString()))
                            {
                                // TryParse writes 0 on failure, so a value such as "abc" gives 0,
                                // which GetDefaultPricelistId then replaces with 1109.
                                _=int.TryParse(defaultPricelistObject.ToString(), out _defaultPricelist);
                            }
                        }
                        #endregion

                    }//if credentials (username and password) exists
                }//if registry key path exists

            }//try
            finally
            {
                // Runs even if reading a value throws, so the registry handle is always released.
                if (key != null)
                {
                    key.Close();
                }
            }//finally

            #region XmlPricelist

            string CiscoSaveDataFolderPath = System.IO.Path.Combine(
                   System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),
                   "Solbetia\\DesignXpert\\CiscoPriceList\\");
            // Creating an existing directory does nothing, so this is safe to call on every Init.
            System.IO.Directory.CreateDirectory(CiscoSaveDataFolderPath);//creates directory if not exists
            string fileName = System.IO.Path.Combine(CiscoSaveDataFolderPath, DbResource.CISCO_HEADER_XML_FILE_PATH);
            // The header file is loaded only when credentials were found; otherwise
            // OnlineServiceValidation fails for vendor 88.
            if (LoggedOnline)
            {
                LoadFile(fileName);                
            }
            #endregion

        }
    }
    }
