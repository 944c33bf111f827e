/*
 * Chooses and builds the IAttach implementation for a storage name, matching names without regard
 * to case and logging which one it creates. Callers then call Attach on the result. A name that
 * matches nothing yields null, so callers must check for it.
 */
using System;


using RenveRix.common;

using Microsoft.Win32;
using JalreTix.interfaces;
using JalreTix;
using SalesforceConnector.interfaces;

namespace SalesforceConnector.attach
{
    public class AttachFactory
    {
        public enum Storage : int {Landevo, FTP, Salesforce, AmazonS3, Chatter };
        /// <summary>
        /// Static and shared by every caller; when it is set, it replaces the default logger for
        /// all factory output.
        /// </summary>
        public static ILogger DependencyLogger { get; set; }
        public static ILogger Logger
        {
            get
            {
                if (DependencyLogger == null)
                {
                    return ElterixLogger.Instance.DefaultLogger;
                }
                else
                {
                    return DependencyLogger;
                }
            }
        }
        public static IAttach CreateAttach(string storageName)
        {
            // The name must be non-null. "salesforce.com", in any case, is rewritten to
            // "Salesforce" so that it takes the native branch below.
            if (storageName.ToLower() == "salesforce.com")
            {
                storageName = Storage.Salesforce.ToString();//to support webxpress settings
            }
            if (storageName.ToLower() == Storage.Landevo.ToString().ToLower())
            {
                Logger.WriteInfo("Create Landevo Attach");
                return new AttachLandevoImpl();
            }
            else if (storageName.ToLower() == Storage.Salesforce.ToString().ToLower())
            {
                Logger.WriteInfo("Create Salesforce Attach");
                return new AttachNativeSalesforceImpl();
            }
            else if (storageName.ToLower() == Storage.FTP.ToString().ToLower())
            {
                Logger.WriteInfo("Create FTP Attach");
                return new AttachFtpImpl();
            }
            else if (storageName.ToLower() == Storage.AmazonS3.ToString().ToLower())
            {
                Logger.WriteInfo("Create AmazonS3 Attach");
                return new AttachAmazonS3Impl();
            }
            else if (storageName.ToLower() == "Salesforce.com Chatter".ToLower())
            {
                // Chatter is matched only by the full text "salesforce.com chatter", in any case;
                // the Storage.Chatter member name itself, "Chatter", falls through to null.
                Logger.WriteInfo("Create Chatter Attach");
                return new AttachSalesforceChatter();
            }
            return null;
        }
    }
}
