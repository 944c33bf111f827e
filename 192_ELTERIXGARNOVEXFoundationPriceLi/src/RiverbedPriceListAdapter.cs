/*
 * Authenticates users against Riverbed's support login and keeps a local price-list XML file in
 * step with the result. The interactive login and the startup check both go through
 * AuthenticateUserInternal. That method sends the login URL, classifies the final redirect URI,
 * then acts on the result. Success rebuilds the XML from the price-list IDs in the database;
 * rejection deletes the file and resets the application's price lists; a contact error changes
 * nothing locally. The interactive flag only controls whether message boxes are shown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using DxAPI;
using Microsoft.Win32;
using ELTERIX.GARNOVEX.Foundation.PriceListAuthentication;
using NreAPI;
using System.Windows;
using JalreTix;
using Application = DxAPI.Application;

namespace ELTERIX.GARNOVEX.Foundation.PriceListAuthentication
{
    internal class RiverbedPriceListAdapter : IVendorPriceListAdapter
    {
        /// <summary>
        /// Keys the database query, the infolog path lookup and the application price-list reset.
        /// </summary>
        public int VendorID => 297;

        public string VendorName => "Riverbed Technology";

        /// <summary>
        /// The RiverbedLoginUrl app setting overrides the built-in URL. Either one must contain {0}
        /// for the username and {1} for the password, which DoAuthenticate fills in.
        /// </summary>
        public string Url => System.Configuration.ConfigurationManager.AppSettings["RiverbedLoginUrl"] ?? "https://support.riverbed.com/bin/support/login?method=submit&loginPartner=true&partnerUsername={0}&partnerPassword={1}";

        public AuthenticationResult AuthenticationUser(string userName, string password)
        {
            ElterixLogger.Instance.DefaultLogger.WriteInfo("ELTERIX.GARNOVEX.Pricelist Authentication: Attempting to authenticate with Riverbed credentials using Username: " + userName + " ;password:***" + " ;Url:" + Url);
            return AuthenticateUserInternal(userName, password, true);
        }

        private AuthenticationResult AuthenticateUserInternal(string username, string password, bool interactive)
        {
            var result = DoAuthenticate(username, password);
            HandleAuthenticationResult(result, interactive);
            return result;
        }

        private AuthenticationResult DoAuthenticate(string username, string password)
        {
            // Both values are URI-escaped and null becomes empty, so a password such as a&b cannot
            // break the query string.
            string response = InvokeWebService.SendRequest(String.Format(Url, Uri.EscapeDataString(username ?? string.Empty), Uri.EscapeDataString(password ?? string.Empty)));

            if (string.IsNullOrEmpty(response))
                return AuthenticationResult.Error;
            // Success is judged only by the final URI after redirects. If it contains
            // salesforce.com the login counts as Authenticated; any other URI that was reached
            // counts as NotAuthenticated.
            if (!response.Contains("salesforce.com"))
                return AuthenticationResult.NotAuthenticated;
            return AuthenticationResult.Authenticated;
        }

        private void HandleAuthenticationResult(AuthenticationResult result, bool interactive)
        {
            switch (result)
            {
                // A contact error leaves any existing price-list XML in place, unlike a rejected
                // login.
                case AuthenticationResult.Error:
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("ELTERIX.GARNOVEX.Pricelist Authentication: " + "An error has occurred while contacting " + Url + ", username or password may be incorrect.");
                    if (interactive)
                    {
                        MessageBox.Show("An error has occurred while contacting " + VendorName + ". Please try again later.",
                            VendorName + " Login", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    break;
                case AuthenticationResult.Authenticated:
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("ELTERIX.GARNOVEX.Pricelist Riverbed Authentication: Login succeeded");
                    // The XML is written before the message box, so it is already on disk when the
                    // user sees success; a failed save is only logged.
                    SavePriceListXml(new PriceListXml(GetPriceLists()), VendorID);
                    if (interactive)
                    {
                        MessageBox.Show("Authentication was completed successfully.",
                          VendorName + " Login", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                    break;
                case AuthenticationResult.NotAuthenticated:
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("ELTERIX.GARNOVEX.Pricelist Authentication: Riverbed Login failed, username or password may be incorrect.");
                    //Delete the price list xml if the user is not authenticated.
                    //Make sure not to show the 'Riverbed login failed' message box for Design library
                    DeletePriceListXml(VendorID);
                    Application.ResetPricelist(VendorID);
                    if (interactive)
                    {
                        MessageBox.Show(VendorName + " login failed." +
                       "\nPlease check your username and password, or contact your system administrator if the problem persists.",
                       VendorName + " Login", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                    break;
            }
        }

        public IList<PriceList> GetPriceLists()
        {
            IList<PriceList> priceLists = new List<PriceList>();
            // Price-list IDs come from the first column, and Field<int> throws on a null or
            // non-integer value. Every entry gets the same fixed description.
            DataTable dataTable = DBLibManager.InvokeSelectSQL("Select PL_ID_VENDOR from TBL_PRICE_LISTS where VENDOR_ID=" + VendorID);
            foreach (DataRow row in dataTable.Rows)
            {
                int id = row.Field<int>(0);
                priceLists.Add(new PriceList(id, "Riverbed Price List"));
            }
            return priceLists;
        }

        private static void SavePriceListXml(PriceListXml priceListXml, int vendorId)
        {
            //Path for all vendors may not be same.
            string path = GetPriceListXmlPathFromInfolog(vendorId);
            try
            {
                // Missing folders are created first. Any failure here or in Save is logged and
                // swallowed, so authentication still reports success.
                if (!Directory.Exists(Path.GetDirectoryName(path)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                }
                priceListXml.Save(path);
                ElterixLogger.Instance.DefaultLogger.WriteInfo($"Saved the Price Lists xml in: {path}");
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError($"Couldn't save the Price Lists xml \nMessage:{ex.Message}\nInnerException{ex.InnerException}\nStackTrace:{ex.StackTrace}");
            }
        }
        //Each parser constructs price list full path
        private static string GetPriceListXmlPathFromInfolog(int vendorId)
        {
            // Appends the infolog path, with that fixed folder segment removed, straight onto
            // UserAppDataPath with no separator added. If the vendor has no infolog entry, the
            // result is just UserAppDataPath.
            return $"{Application.ActiveApplication.UserAppDataPath}{InfologHelper.GetVendorPriceListXmlPath(vendorId).Replace(@"\Netformx\DesignXpert\", string.Empty)}";
        }

        private static void DeletePriceListXml(int vendorId)
        {
            string path = GetPriceListXmlPathFromInfolog(vendorId);

            // Deletion is skipped when the file is absent, so repeated rejections are harmless.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        public AuthenticationResult AuthenticationUserOnStartUp(string userName, string password)
        {
            RegistryKey registryKey = null;
            string _riverbedRegistryKeyForX64 = string.Empty;

            // Credentials are read from HKLM, not from the parameters; on a 64-bit OS the 32-bit
            // registry view path is opened explicitly.
            if (Environment.Is64BitOperatingSystem)
            {
                _riverbedRegistryKeyForX64 = @"SOFTWARE\Wow6432Node\SolbeTia\Solbetia DesignXpert\Riverbed";
            }
            else
            {
                _riverbedRegistryKeyForX64 = @"SOFTWARE\SolbeTia\Solbetia DesignXpert\Riverbed";
            }

            registryKey = Registry.LocalMachine.OpenSubKey(_riverbedRegistryKeyForX64);
            if (registryKey != null)
            {
                object storedUserName = registryKey.GetValue("Username");
                object storedPassword = registryKey.GetValue("Password");
                // Both stored values must be non-empty; otherwise no request is sent, and the code
                // falls through to deleting the XML.
                if ((storedPassword != null && !string.IsNullOrEmpty(storedPassword.ToString())) &&
                    (storedUserName != null && !string.IsNullOrEmpty(storedUserName.ToString())))
                {
                    string decodedPassword = string.Empty;
                    try
                    {
                        // The stored password is Base64 of UTF-8 text. If decoding fails, the
                        // login is still attempted, with an empty password.
                        byte[] toDecode = Convert.FromBase64String(storedPassword.ToString());
                        decodedPassword = System.Text.Encoding.UTF8.GetString(toDecode);
                    }
                    catch (Exception ex)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError($"En error occurred while decoding the password:{ex.Message}", ex);
                        decodedPassword = string.Empty;
                    }
                    //Check the stored credentials on startup
                    return AuthenticateUserInternal(storedUserName.ToString(), decodedPassword, false);
                }
            }
            //If not credential given or exception found going forward delete the existing price list xml
            DeletePriceListXml(VendorID);
            // Non-interactive, so no message box is shown; NotAuthenticated is returned even
            // though no request was made.
            Application.ResetPricelist(VendorID);
            return AuthenticationResult.NotAuthenticated;
        }
    }
}
