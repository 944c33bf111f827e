/*
 * Entry point for vendor credential checks. Callers pass a vendor name; the matching adapter is
 * found by reflection over the executing assembly and is then asked to authenticate.
 * ValidatePriceListOnStartUp runs the same lookup for the Riverbed adapter and lets it re-check
 * stored credentials without user interaction.
 */
using System;
using System.Reflection;
using JalreTix;

namespace ELTERIX.GARNOVEX.Foundation.PriceListAuthentication
{

    public enum AuthenticationResult
    {
        Error,
        Authenticated,
        NotAuthenticated
    }

    public class PriceListAdapter
    {
        /// <summary>
        /// Returns true only for Authenticated. err is set only when validation or the adapter
        /// lookup fails, so an Error or NotAuthenticated result returns false with err unchanged.
        /// </summary>
        public static bool ApplyVendorCredentials(string vendor, string user, string password, ref string err)
        {
            if (string.IsNullOrEmpty(vendor) || string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo($"ELTERIX.GARNOVEX.Pricelist Authentication: input validation failed because one of the following parameters is empty: Vendor={vendor} ;User={user} ;Password={(string.IsNullOrEmpty(password) ? string.Empty : "***")}");
                err = "One or more authentication parameters are invalid. Please contact Solbetia technical support team.";

                return false;
            }

            var adapter = FindVendorPriceListAdapter(vendor);

            if (adapter == null)
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo($"ELTERIX.GARNOVEX.Pricelist Authentication: input validation failed because the Vendor {vendor} does not support user authentication yet.");
                err = $"The vendor {vendor} does not support authentication yet. Please contact Solbetia technical support team.";
                return false;
            }

            var result = adapter.AuthenticationUser(user, password);
            if (result != AuthenticationResult.Authenticated)
                return false;

            return true;
        }

        /// <summary>
        /// Creates an instance of every class in this assembly that implements the interface, using
        /// its parameterless constructor. It returns the first one whose VendorName equals the
        /// argument exactly (case-sensitive), or null when none matches.
        /// </summary>
        private static IVendorPriceListAdapter FindVendorPriceListAdapter(string vendor)
        {
            IVendorPriceListAdapter vendorPriceListAdapter = null;

            foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
            {
                if (typeof(IVendorPriceListAdapter).IsAssignableFrom(type) &&
                    type.IsClass)
                {
                    vendorPriceListAdapter = (IVendorPriceListAdapter)Activator.CreateInstance(type);
                    if (vendorPriceListAdapter != null && vendorPriceListAdapter.VendorName == vendor)
                    {
                        break;
                    }

                    // Cleared so that a last candidate which did not match is not returned.
                    vendorPriceListAdapter = null;
                }
            }

            return vendorPriceListAdapter;
        }

        public static void ValidatePriceListOnStartUp()
        {
            // The name must equal RiverbedPriceListAdapter.VendorName exactly, or nothing runs;
            // the result is discarded because the adapter handles every outcome itself.
            IVendorPriceListAdapter priceListAdapter = FindVendorPriceListAdapter("Riverbed Technology");
            if (priceListAdapter != null)
            {
                priceListAdapter.AuthenticationUserOnStartUp(string.Empty, string.Empty);
            }
        }
    }
}
