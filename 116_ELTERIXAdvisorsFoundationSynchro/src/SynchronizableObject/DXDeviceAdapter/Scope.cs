/*
 * Adapter for a scope device. The scope holds its sites under a child product named SITES, and
 * holds SKUs and piggybacks as its direct physical children. Add dispatches on the requested
 * adapter type to attach a site, an SKU or a piggyback, and a second overload attaches an SKU by
 * catalog number and vendor. Every getter re-queries the device and returns lazily wrapped
 * adapters, so two enumerations produce distinct wrapper instances.
 */
using NreAPI;
using System;
using System.Collections.Generic;
using System.Linq;
using ElterixAPI;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal class Scope : DeviceAdapter
    {
        #region Const(s)
        /// <summary>
        /// Name of the child product that contains the sites, looked up with Find.
        /// </summary>
        private const String SitesProductName = "SITES";
        /// <summary>
        /// Device name attached under SITES when a site is added; Add also requires the argument's
        /// text to equal it.
        /// </summary>
        private const String SiteDeviceName = "ElterixSite";
        #endregion

        #region Properties
        protected Device Sites
        {
            get
            {
                // Find runs again on every access, and a null result means the scope has no sites
                // container.
                return TheDevice.Find(SitesProductName);
            }
        }

        protected Collection Childs
        {
            get
            {
                return TheDevice.GetPhysicalSons(false);
            }
        }
        #endregion

        #region Ctor
        internal Scope(Device scope)
            : base(scope)
        {

        }
        #endregion

        #region Method(s)
        public IEnumerable<Site> GetSites()
        {
            IEnumerable<Site> sites = new List<Site>();

            if (this.Sites != null)
            {
                // Only the children of the SITES container count as sites. With no container, the
                // empty list is returned.
                sites = this.Sites.GetPhysicalSons(false).Cast<Device>().Select(siteDevice => siteDevice.AsSite());
            }

            return sites;
        }

        public IEnumerable<SKU> GetSKUs()
        {
            IEnumerable<SKU> skus = new List<SKU>();

            if (this.Childs != null)
            {
                // Every direct child is wrapped as an SKU, with no filtering by kind.
                skus = this.Childs.Cast<Device>().Select(skuDevice => skuDevice.AsSKU());
            }

            return skus;
        }

        public IEnumerable<Piggyback> GetPiggybacks()
        {
            IEnumerable<Piggyback> piggybacks = new List<Piggyback>();

            if (this.Childs != null)
            {
                // Wraps the same direct children as GetSKUs, here as Piggyback adapters, again
                // with no filtering.
                piggybacks = this.Childs.Cast<Device>().Select(piggyDevice => piggyDevice.AsPiggyback());
            }

            return piggybacks;
        }

        private Site AddSite()
        {
            if (this.Sites != null)
            {
                // The new site is always attached under the fixed name, whatever text the caller
                // passed to Add.
                Device siteDevice = this.Sites.Attach(SiteDeviceName);
                if (siteDevice != null)
                {
                    return SiteExtensionMethods.AsSite(siteDevice);
                }
            }

            return null;
        }

        private SKU AddSKU(Object productNameOrDeviceAdapter, UInt32 quantity = 1)
        {
            Device skuDevice = this.TheDevice.Attach(productNameOrDeviceAdapter);
            if (skuDevice != null)
            {
                return skuDevice.AsSKU();
            }
            return null;
        }

        private Piggyback AddPiggyback(Object productNameOrDeviceAdapter, UInt32 quantity = 1)
        {
            // A blank or whitespace-only name returns null here, whereas Add rejects only a null
            // argument.
            if (String.IsNullOrWhiteSpace(productNameOrDeviceAdapter.ToString()))
            {
                return null;
            }

            Device piggyDevice = this.TheDevice.ForcedAttach(productNameOrDeviceAdapter.ToString(), 0);
            if (piggyDevice != null)
            {
                return PiggybackExtensions.AsPiggyback(piggyDevice);
            }

            return null;
        }

        private SKU AddSKU(String catalogNumber, String vendor, UInt32 quantity = 1)
        {
            Device skuDevice = this.TheDevice.AttachByCatalogAndVendor(catalogNumber, vendor);
            if (skuDevice != null)
            {
                return skuDevice.AsSKU();
            }

            return null;
        }

        internal override DeviceAdapter Add(Object productNameOrDeviceAdapter, Type typeOfObjectToAdd = null)
        {
            if (productNameOrDeviceAdapter == null)
            {
                throw new ArgumentNullException();
            }

            // Adding site is only applicable on Device instance of "ElterixSite" - meaning the base object needs to be of type "Site"
            if ((typeOfObjectToAdd == typeof(Site) && productNameOrDeviceAdapter.ToString() == SiteDeviceName))
            {
                return this.AddSite();
            }
            else if (typeOfObjectToAdd == typeof(SKU))
            {
                return this.AddSKU(productNameOrDeviceAdapter);
            }
            else if (typeOfObjectToAdd == typeof(Piggyback))
            {
                return this.AddPiggyback(productNameOrDeviceAdapter);
            }

            // This point is reached for a null type, any other type, or a Site request whose text
            // is not ElterixSite. For example, Add("Other", typeof(Site)) returns null and
            // attaches nothing.
            return null;
        }

        internal override DeviceAdapter Add(string catalogNumber, string vendor)
        {
            // Both values are required, and missing either one throws ArgumentNullException.
            if (String.IsNullOrEmpty(catalogNumber) || String.IsNullOrEmpty(vendor))
            {
                throw new ArgumentNullException();
            }

            return this.AddSKU(catalogNumber, vendor);
        }
        #endregion
    }
}
