/*
 * Runs one reference-code request cycle for a list of devices. UpdateRefCodeForDevices wires the
 * caller's error and notification managers into the helper utilities and the web-service client,
 * then builds per-device request data through the device mapper and sends the requests. It then
 * starts the watchdog timer and blocks until the client's wait ends. Finally it writes the
 * returned reference codes onto the devices. AbortService shuts down both the client and the
 * timer, and is called after a send or wait failure and after success.
 */
using System.Collections.Generic;
using CiscoHashCodeHelper.Interfaces;
using NreAPI;
using ElterixAPI;
using CiscoHashCodeHelper.CiscoICTWebService;
using System.Windows.Forms;

namespace CiscoHashCodeHelper
{
    public class CiscoReferenceCodeService : ICiscoReferenceCodeService
    {

        private IErrorsManager _errorManager;

        /// <summary>
        /// Created once per service instance and then reused, so its device map lives as long as
        /// this object.
        /// </summary>
        private IDeviceDeviceDataManager _deviceMapper;
        private ICiscoReferenceCodeHelperUtils _ciscoReferenceCodeHelperUtils;

        #region Dependency Injection
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IEngineUtils EngineUtilsDependency { get; set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private IEngineUtils EngineUtilsProperty
        {
            get
            {
                if (EngineUtilsDependency!=null)
                {
                    return EngineUtilsDependency;
                }
                return EngineUtils.Instance;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IDeviceDeviceDataManager DeviceMapperDependency { get; set; }
        private IDeviceDeviceDataManager DeviceMapperProperty
        {
            get
            {
                if (_deviceMapper==null)
                {
                    if (DeviceMapperDependency!=null)
                    {
                        _deviceMapper = DeviceMapperDependency;
                    }
                    else 
                    {
                        _deviceMapper = new DeviceDeviceDataManager();
                    }
                }
                return _deviceMapper; ;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public INotificationManager NotificationManagerProperty { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public ICiscoReferenceCodeHelperUtils CiscoReferenceCodeHelperUtilsDependency { get; set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private ICiscoReferenceCodeHelperUtils CiscoReferenceCodeHelperUtilsProperty
        {
            get
            {
                // An injected utilities object wins on every read; otherwise one instance is
                // created lazily and kept, so the timer started here and the one AbortService
                // stops belong to the same object.
                if (CiscoReferenceCodeHelperUtilsDependency!=null)
                {
                    return CiscoReferenceCodeHelperUtilsDependency;
                }
                if (_ciscoReferenceCodeHelperUtils==null)
                {
                    _ciscoReferenceCodeHelperUtils = new CiscoReferenceCodeHelperUtils();
                }
                return _ciscoReferenceCodeHelperUtils;

            }
        }
        #endregion



        /// <summary>
        /// Updates the reference code for devices.
        /// </summary>
        /// <param name="devices">The devices.</param>
        /// <param name="errorManager">The error manager.</param>
        /// <param name="client">The client.</param>
        /// <returns></returns>
        public virtual bool UpdateRefCodeForDevices(List<Device> devices, IErrorsManager errorManager, INotificationManager notificationManagerProperty,ICiscoWebServiceClient client = null)
        {
            _errorManager = errorManager;
            NotificationManagerProperty = notificationManagerProperty;

            // Must come before CreateServiceTimer so the timer's elapsed handler has both
            // managers.
            CiscoReferenceCodeHelperUtilsProperty.InitCiscoReferenceCodeHelperUtils
                (errorManager, NotificationManagerProperty);


            // An empty list records an error and returns false before any client or UI thread is
            // created.
            if (devices.Count == 0)
            {
                _errorManager.AddError("Filtered Cisco devices list is empty");
                return false;
            }

            // A failed validation only records an error; processing continues with the same
            // devices.
            if (!EngineUtilsProperty.IsDevicesPassedValidation(devices))
            {
                _errorManager.AddError(Constant.ErrorMessages.ERROR_DEVICES_COLLECTION_CONTAINS_NON_VALIDATED_DEVICES);
            }


            // A caller may pass its own client; otherwise a new CiscoWebServiceClient is created
            // and given the same managers and mapper used here.
            if(client == null)
            {
                client = new CiscoWebServiceClient();
                client.Create(_errorManager, EngineUtilsProperty, DeviceMapperProperty, NotificationManagerProperty);
            }
            NotificationManagerProperty.CreateAndRunUpdateUIThread();
            
            // Returns false when the mapper's map is empty, before any request is sent;
            // AbortService is not called on this path.
            if (!DeviceMapperProperty.InitDevicesMapBeforeGetHash(devices))
            {
                return false;
            }
            if (!client.SendRequestsForDevices())
            {
                AbortService(ref client);
                return false;
            }
            // Started only after all requests are out, so its interval covers just the wait for
            // responses.
            CiscoReferenceCodeHelperUtilsProperty.CreateServiceTimer();

            if (!client.WaitForResponse())
            {
                AbortService(ref client);
                return false;
            }

            // Reached only after a successful wait; copies each entry's returned codes onto its
            // physical descendants.
            DeviceMapperProperty.UpdateDevicesWithDataFromResponse();
            // WaitForResponse has already aborted the client, so the client call here finds
            // nothing to do and this mainly stops the timer.
            AbortService(ref client);

            return true;
        }

        
        /// <summary>
        /// Aborts the service.
        /// </summary>
        /// <param name="client">The client.</param>
        public virtual void AbortService(ref ICiscoWebServiceClient client)
        {
            // Stops the client first and then the timer; the client is taken by ref but not
            // reassigned.
            client.AbortWebService();
            CiscoReferenceCodeHelperUtilsProperty.AbortServiceTimer();
        }
    }
}
