/*
 * Filters a device collection, or the scope under a root device, through the engine utilities and
 * hands the result to the reference-code service. It also relays that service's progress and
 * completion notifications to its own subscribers. Each collaborator can be injected through a
 * public *Dependency property; otherwise a private *Property getter supplies it. Both load methods
 * run the same steps in order: reset the error manager with the caller's dictionary, pick the
 * devices, rewire the notification handlers, run UpdateRefCodeForDevices, then pass the error
 * manager's messages back through the ref parameter. The result is the service's bool, or false
 * when the device collection is null.
 */
using System.Collections;
using System.Collections.Generic;
using ElterixAPI;
using NreAPI;
using CiscoHashCodeHelper.Interfaces;

namespace CiscoHashCodeHelper
{
    internal class CiscoReferenceCodeHelperManager : ICiscoHashCodeHelperActivator
    {
        #region Private Members
        /// <summary>
        /// Overwritten on every read of CiscoReferenceCodeServiceProperty, so it only holds the
        /// most recently resolved service.
        /// </summary>
        private ICiscoReferenceCodeService _ciscoReferenceCodeService;

        /// <summary>
        /// Holds the fallback ErrorsManager created when none is injected; the same instance is
        /// reused across later calls.
        /// </summary>
        private IErrorsManager _errorManager;
        /// <summary>
        /// Cached on first read of NotificationManagerProperty; after that, setting
        /// NotificationManagerDependency no longer changes which manager is used.
        /// </summary>
        private INotificationManager _notificationManager;

        #endregion

        #region Public Properties
        /// <summary>
        /// The device attribute name under which UpdateDeviceWithRefCode stores each reference
        /// code.
        /// </summary>
        public string RefCodeAttributeName { get { return Constant.AttributeName.CISCO_REF_CODE; } }
        #endregion

        #region Public Events
        public event LoadHashCodeCompletedEventHandler LoadHashCodeCompletedEvent;
        public event LoadHashInProgressEventHandler LoadHashInProgressEvent;
        #endregion


        /// <summary>
        /// Relays a completion notification to this object's subscribers, with this object as
        /// sender; does nothing when nobody is subscribed.
        /// </summary>
        internal virtual void FireLoadComplete(LoadCompleteEventArgs e)
        {
            if (LoadHashCodeCompletedEvent != null)
            {
                LoadHashCodeCompletedEvent(this, e);
            }
        }

        /// <summary>
        /// Returns true with no subscribers or when no handler sets e.UserCancel, and false when
        /// one does. Example: a single handler that sets UserCancel to true gives false.
        /// </summary>
        internal virtual bool FireInProgress(LoadInProgressEventArgs e)
        {
            if (LoadHashInProgressEvent!=null)
            {
                LoadHashInProgressEvent(this, e);
                if (e.UserCancel == true)
                {
                    return false;
                }
            }
            return true;
        }

        #region Dependency Injection
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IEngineUtils EngineUtilsDependency { get; set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private IEngineUtils EngineUtilsProperty
        {
            get
            {
                // Uses the injected utilities when set, otherwise the shared EngineUtils.Instance;
                // this is checked again on every read.
                if (EngineUtilsDependency!=null)
                {
                    return EngineUtilsDependency;
                }
                return EngineUtils.Instance;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public ICiscoReferenceCodeService CiscoReferenceCodeServiceDependency { get; set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private ICiscoReferenceCodeService CiscoReferenceCodeServiceProperty
        {
            // Unlike the other getters this one does not cache: without an injected service, every
            // read constructs a new CiscoReferenceCodeService. Each load method reads it once, so
            // one load uses one service.
            get
            {
                if (CiscoReferenceCodeServiceDependency!=null)
                {
                    _ciscoReferenceCodeService = CiscoReferenceCodeServiceDependency;
                }
                else
                {
                    _ciscoReferenceCodeService = new CiscoReferenceCodeService();
                }
                return _ciscoReferenceCodeService;
            }
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public IErrorsManager ErrorManagerDependency { get; set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private IErrorsManager ErrorManagerProperty
        {
            get
            {
                // An injected error manager takes precedence on every read, even over one already
                // created; otherwise one ErrorsManager is created lazily and kept.
                if (ErrorManagerDependency!=null)
                {
                    _errorManager = ErrorManagerDependency;
                }
                else if(_errorManager==null)
                {
                    _errorManager = new ErrorsManager();
                }
                return _errorManager;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public INotificationManager NotificationManagerDependency { get; set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private INotificationManager NotificationManagerProperty
        {
            get
            {
                if (_notificationManager == null)
                {
                    if (NotificationManagerDependency!=null)
                    {
                        _notificationManager = NotificationManagerDependency;
                    }
                    else 
                    {
                        _notificationManager = new NotificationManager();
                    }
                }
                return _notificationManager;
            }
        }
        #endregion


        #region Public Methods
        /// <summary>
        /// Loads the hash code.
        /// </summary>
        /// <param name="devices">The devices.</param>
        /// <param name="errMessages">The error messages.</param>
        /// <returns></returns>
        public virtual bool LoadHashCode(IEnumerable devices, ref Dictionary<RefCodeError, string> errMessages)
        {
            // Initialising first lets the null check below record its error in the manager tied to
            // the caller's dictionary.
            ErrorManagerProperty.InitErrorManager(errMessages);

            if (devices== null)
            {
                ErrorManagerProperty.AddError("Devices Collection is null");
                // On this early return errMessages is not reassigned, unlike the normal path
                // below.
                return false;
            }

            // An empty filtered list is not checked here; the service reports it as an error and
            // returns false.
            List<Device> ciscoDevices = EngineUtilsProperty.GetCiscoDevices(devices);
            // Handlers are removed before being added, so repeated calls on one
            // instance raise each event once.
            NotificationManagerProperty.LoadHashCodeCompletedEvent -= NotificationManagerProperty_LoadHashCodeCompletedEvent;
            NotificationManagerProperty.LoadHashInProgressEvent -= NotificationManagerProperty_LoadHashInProgressEvent;
            NotificationManagerProperty.LoadHashCodeCompletedEvent += NotificationManagerProperty_LoadHashCodeCompletedEvent;
            NotificationManagerProperty.LoadHashInProgressEvent += NotificationManagerProperty_LoadHashInProgressEvent;
            // The same error and notification managers are passed on, so the service's errors and
            // progress reach the objects this class reads and listens to.
            bool result = CiscoReferenceCodeServiceProperty.UpdateRefCodeForDevices(ciscoDevices, ErrorManagerProperty, NotificationManagerProperty );
            // Reassigning the ref parameter returns the manager's message dictionary, which may be
            // a different object from the one passed in.
            errMessages = ErrorManagerProperty.ErrorMessages;
            return result;
        }

        /// <summary>
        /// Loads the hash from root.
        /// </summary>
        /// <param name="rootDevice">The root device.</param>
        /// <param name="errMessages">The error messages.</param>
        /// <returns></returns>
        public virtual bool LoadHashFromRoot(Device rootDevice, ref Dictionary<RefCodeError, string> errMessages)
        {
            ErrorManagerProperty.InitErrorManager(errMessages);

            // Unlike LoadHashCode there is no null check here, so rootDevice goes to
            // GetScopeCiscoDevices as given.
            List<Device> filteredDevices = EngineUtilsProperty.GetScopeCiscoDevices(rootDevice);
            NotificationManagerProperty.LoadHashCodeCompletedEvent -= NotificationManagerProperty_LoadHashCodeCompletedEvent;
            NotificationManagerProperty.LoadHashInProgressEvent -= NotificationManagerProperty_LoadHashInProgressEvent;
            NotificationManagerProperty.LoadHashCodeCompletedEvent += NotificationManagerProperty_LoadHashCodeCompletedEvent;
            NotificationManagerProperty.LoadHashInProgressEvent += NotificationManagerProperty_LoadHashInProgressEvent;
            bool result = CiscoReferenceCodeServiceProperty.UpdateRefCodeForDevices(filteredDevices, ErrorManagerProperty, NotificationManagerProperty);
            errMessages = ErrorManagerProperty.ErrorMessages;
            return result;
        }

        internal void NotificationManagerProperty_LoadHashCodeCompletedEvent(object sender, LoadCompleteEventArgs e)
        {
            FireLoadComplete(e);
        }
        /// <summary>
        /// Forwards progress to this object's subscribers; the bool from FireInProgress is
        /// discarded, so a cancel request only shows in e.UserCancel.
        /// </summary>
        internal void NotificationManagerProperty_LoadHashInProgressEvent(object sender, LoadInProgressEventArgs e)
        {
            FireInProgress(e);
        }


        /// <summary>
        /// Gets the device validation status.
        /// </summary>
        /// <param name="dev">The device.</param>
        /// <returns></returns>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public Validation GetDeviceValidationStatus(Device dev)
        {
            return EngineUtilsProperty.GetValidationStatus(dev);
        }
        #endregion


    }
}
