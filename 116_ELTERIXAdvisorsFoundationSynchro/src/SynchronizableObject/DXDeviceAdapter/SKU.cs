/*
 * Adapter for an SKU device in the hierarchy. It lists its children as SKUs and assigns the
 * device's site. It attaches new child SKUs either by object or by catalog number and vendor. It
 * also manages the drawing and the system-selected flag, and opens the device's configurator or
 * properties window over the active application's main window. Failures while opening that window
 * surface as FoundationException.
 */
using DxAPI;
using ELTERIX.Advisors.Foundation.Synchronizer.FoundationExceptions;
using ELTERIX.Advisors.Foundation.Synchronizer.Utils.DeviceAdapterUtils;
using NreAPI;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter
{
    internal class SKU : HierarchicalDeviceAdapter
    {
        #region Properites
        public new IEnumerable<SKU> FirstLevelComponents
        {
            get
            {
                // Each child is first wrapped by the base property and then rewrapped as an SKU
                // from its device. This property hides the base property rather than overriding
                // it, so code holding a HierarchicalDeviceAdapter reference still gets the base
                // wrappers.
                return base.FirstLevelComponents.Select(component => component.TheDevice.AsSKU());
            }
        }

        public Device Site
        {
            get
            {
                return TheDevice.Site;
            }
            set
            {
                Device currentSite = null;
                if (value != null)
                {
                    currentSite = value;
                }

                // Any exception from the device is swallowed, so a rejected assignment raises no
                // error. Reading Site back is the only way to see whether the assignment took
                // effect.
                try
                {
                    this.TheDevice.Site = currentSite;
                }
                catch (Exception)
                {
                }
            }
        }

        public String CatalogNumber
        {
            get
            {
                return this.TheDevice.CatalogNum;
            }
        }

        #endregion

        #region Ctor(s)
        internal SKU(Device sku)
            : base(sku)
        {

        }
        #endregion

        #region Method(s)
        internal override DeviceAdapter Add(Object productNameOrDeviceAdapter, Type typeOfObjectToAdd = null)
        {
            if (productNameOrDeviceAdapter == null)
            {
                throw new ArgumentNullException();
            }

            // The whole argument is handed unchanged to Device.Attach, so it may be a product name
            // or an object.
            return this.AddSKU(productNameOrDeviceAdapter);
        }

        internal override DeviceAdapter Add(String catalogNumber, String vendor)
        {
            // Both parts are required; a null or empty catalog number or vendor throws
            // ArgumentNullException.
            if (String.IsNullOrEmpty(catalogNumber) || String.IsNullOrEmpty(vendor))
            {
                throw new ArgumentNullException();
            }

            return this.AddSKU(catalogNumber, vendor);
        }

        public Boolean SetNewDrawing(String drawingFullPathName)
        {
            // A null or empty path returns false without touching the device.
            if (String.IsNullOrEmpty(drawingFullPathName))
            {
                return false;
            }

            return this.TheDevice.SetNewDrawing(drawingFullPathName);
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

        private SKU AddSKU(String catalogNumber, String vendor, UInt32 quantity = 1)
        {
            Device skuDevice = this.TheDevice.AttachByCatalogAndVendor(catalogNumber, vendor);
            if (skuDevice != null)
            {
                return skuDevice.AsSKU();
            }

            return null;
        }

        public Boolean IsSystemSelected()
        {
            return this.TheDevice.IsSystemSelected();
        }

        public Boolean SetIsSystemSelected(Boolean IsSystemSelected)
        {
            this.TheDevice.SetIsSystemSelected(IsSystemSelected);
            // The flag is read back, so true means the device now holds the requested value, not
            // merely that the call returned.
            return this.TheDevice.IsSystemSelected() == IsSystemSelected;
        }

        public void OpenDXConfigurator(Boolean isOpenReadOnlyMode = false)
        {
            try
            {
                Application dxApplication = Application.ActiveApplication;

                // With no active application, nothing is opened and no error is raised.
                if (dxApplication != null)
                {
                    IntPtr dxApplicationHandle = dxApplication.MainWindowHandle;

                    // Read-only mode opens the properties window, and otherwise the editable
                    // configurator opens. Both are parented to the application's main window
                    // handle.
                    if (isOpenReadOnlyMode)
                    {
                        this.TheDevice.OpenProperties(dxApplicationHandle);
                    }
                    else
                    {
                        this.TheDevice.OpenConfigurator(dxApplicationHandle);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure, including those from the device calls, is rethrown as
                // FoundationException with the original as its inner exception.
                throw new FoundationException(String.Format("OpenDXConfigurator, failed to open DX Configurator"), ex);
            }
        }
        #endregion
    }
}
