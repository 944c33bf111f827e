/*
 * Wraps the ICTWS proxy used to fetch reference codes. Create stores the managers, prepares the
 * response handler, builds the proxy, hooks its completion event and applies credentials.
 * SendRequestsForDevices issues one asynchronous request for each entry in the device mapper's
 * map, and every completion goes to the response handler. WaitForResponse polls the notification
 * manager until it stops reporting progress, then always calls AbortWebService, which detaches,
 * aborts and disposes the proxy.
 */
using CiscoHashCodeHelper.CiscoICTWebService;
using CiscoHashCodeHelper.Interfaces;
using System;
using System.Net;
using System.Threading;
using System.Windows.Forms;


namespace CiscoHashCodeHelper
{
    public class CiscoWebServiceClient : ICiscoWebServiceClient
    {
        private IResponseHandler _responseHandlerProperty;
        private CiscoHashCodeHelper.CiscoICTWebService.prepareConfigSetCompletedEventHandler _configSetCompletedEventHandler;
        /// <summary>
        /// Null before Create and after AbortWebService, so SendRequestsForDevices needs Create to
        /// have run first.
        /// </summary>
        private ICTWS client;

        #region Dependency Injection

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IEngineUtils EngineUtilsProperty { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IErrorsManager ErrorManagerProperty { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IDeviceDeviceDataManager DeviceMapperProperty { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IResponseHandler ResponseHandlerDependancy { get; set; }

        private IResponseHandler ResponseHandlerProperty
        {
            get
            {
                // An injected handler replaces the cached one on every read; otherwise one
                // ResponseHandler is created on first use and kept.
                if (ResponseHandlerDependancy == null)
                {
                    if (_responseHandlerProperty == null)
                    {
                        _responseHandlerProperty = new CiscoHashCodeHelper.ResponseHandler();
                    }
                }
                else
                {
                    _responseHandlerProperty = ResponseHandlerDependancy;
                }
                return _responseHandlerProperty;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public INotificationManager NotificationManagerProperty { get; set; }

        #endregion

        /// <summary>
        /// Creates the specified errors manager.
        /// </summary>
        /// <param name="errorsManager">The errors manager.</param>
        /// <param name="engineUtils">The engine utils.</param>
        /// <param name="deviceMapper">The device mapper.</param>
        /// <returns></returns>
        public ICTWS Create(IErrorsManager errorsManager, IEngineUtils engineUtils, IDeviceDeviceDataManager deviceMapper, INotificationManager notificationManager)
        {

            // Dependencies are set first so the catch below can record errors and the response
            // handler is initialised before any response arrives.
            InitDependancies(engineUtils, errorsManager, deviceMapper, notificationManager);

            try
            {
                client = new ICTWS();
                
                _configSetCompletedEventHandler = new CiscoHashCodeHelper.CiscoICTWebService.prepareConfigSetCompletedEventHandler(client_prepareConfigSetCompleted);
                client.prepareConfigSetCompleted += _configSetCompletedEventHandler.Invoke;
                SetCredentials(client);
                
                return client;
            }
            catch (Exception e)
            {
                // Any exception while building the proxy is recorded with its full text and null
                // is returned.
                ErrorManagerProperty.AddError(e.ToString());
                return null;
            }
        }
        
        internal void InitDependancies(IEngineUtils engineUtils, IErrorsManager errorsManager, IDeviceDeviceDataManager deviceMapper, INotificationManager notificationManager)
        {
            EngineUtilsProperty = engineUtils;
            ErrorManagerProperty = errorsManager;
            DeviceMapperProperty = deviceMapper;
            NotificationManagerProperty = notificationManager;
            ResponseHandlerProperty.InitResponseHandler(ErrorManagerProperty, DeviceMapperProperty, NotificationManagerProperty);
        }

        /// <summary>
        /// Sets the credentials.
        /// </summary>
        /// <param name="client">The client.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public virtual void SetCredentials(ICTWS client)
        {
            string url = "https://tools.cisco.com/GCT/sparx/services/ICTWS";
            string userName = "YOUR_USERNAME";
            string psaaword = "YOUR_PASSWORD";
            int timeOut = 100;
            // The local values are defaults passed by reference, so GetCiscoCredentials can
            // replace any of them before they are applied to the proxy.
            EngineUtilsProperty.GetCiscoCredentials(ref url, ref userName, ref psaaword, ref timeOut);
            client.Url = url;
            client.Credentials = new NetworkCredential(userName, psaaword);
            client.Timeout = timeOut;
        }

        /// <summary>
        /// Handles the prepareConfigSetCompleted event of the client control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="prepareConfigSetCompletedEventArgs"/> instance containing the event data.</param>
        internal void client_prepareConfigSetCompleted(object sender, prepareConfigSetCompletedEventArgs e)
        {
            // Every completion, successful or not, is handed unchanged to the response handler.
            ResponseHandlerProperty.HandleReponse(e);
        }

        /// <summary>
        /// Sends the requests for devices.
        /// </summary>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public bool SendRequestsForDevices()
        {
            try
            {
                // Gives the notification manager the number of requests about to be sent.
                NotificationManagerProperty.MaxDevicesCount = this.DeviceMapperProperty.DevicesMap.Count;
                foreach (var devicePair in this.DeviceMapperProperty.DevicesMap)
                {
                    // The map key is passed as the async call's user state, which the event-based
                    // pattern returns in the completion args' UserState.
                    client.prepareConfigSetAsync(devicePair.Value.RequestXML, devicePair.Key);
                    // A 50 ms pause between sends: 20 devices add about one second before this
                    // method returns.
                    System.Threading.Thread.Sleep(50);
                }
                return true;
            }
            catch (Exception e)
            {
                // An exception stops the loop, so requests already sent remain outstanding while
                // false is returned.
                ErrorManagerProperty.AddError(e.Message);
                return false;
            }
        }

        /// <summary>
        /// Aborts the web service.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public virtual void AbortWebService()
        {
            try
            {
                if (client != null)
                {
                    client.prepareConfigSetCompleted -= _configSetCompletedEventHandler;
                    client.Abort();
                    client.Dispose();
                    // Clearing the field makes repeated calls no-ops; errors during shutdown are
                    // recorded, not rethrown.
                    client = null;
                }
            }
            catch (Exception e)
            {
                ErrorManagerProperty.AddError(e.Message);
            }
        }

        /// <summary>
        /// Waits for response.
        /// </summary>
        /// <returns></returns>
        public bool WaitForResponse()
        {
            try
            {
                // The do-while sleeps at least once, so waiting takes 100 ms or more even when
                // nothing is in progress.
                do
                {
                    System.Threading.Thread.Sleep(100);
                    // Pumps Windows Forms messages on the calling thread, so callbacks and UI
                    // updates posted to that thread can run while it waits.
                    Application.DoEvents();
                } while (NotificationManagerProperty.InProgress() == true);
                return true;
            }
            catch (Exception e)
            {
                ErrorManagerProperty.AddError(e.Message);
                return false;
            }
            finally
            {
                // Runs on every exit path, so the proxy is already aborted and cleared when the
                // caller's own abort runs.
                AbortWebService();
            }
        }
    }
}
