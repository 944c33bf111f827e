/*
 * Keeps one shared duplex WCF channel to the updater UI service open and subscribed, and
 * UiContractCallback receives the service's callbacks. The static constructor builds the single
 * instance, the callback and the factory, then opens the channel. Any fault or failed open aborts
 * the channel and starts a timer that retries OpenChannel until a retry succeeds, then disposes
 * the timer. ServiceConnectionChangedEvent reports false when that timer starts and true when a
 * retry succeeds. Proxy, factory and callback are static, so Instance, UIServiceProxy and Dispose
 * all act on one channel.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using Contract;
using log4net;
using UpdaterUtils;

namespace UpdaterClientUI.Infra
{
    public class ServiceContractWrapper : IDisposable
    {
        private static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const int SERVICE_ALIVE_INTERVAL = 10000;

        /// <summary>
        /// Replaced on every reconnect, so callers should read UIServiceProxy each time rather than
        /// keep the reference.
        /// </summary>
        private static IUpdaterUIService _uiServiceProxy;

        private static readonly ServiceContractWrapper _subscribeToServiceHelper = null;

        private static readonly UiContractCallback _callBackContract;

        private static readonly DuplexChannelFactory<IUpdaterUIService> _factory;

        /// <summary>
        /// Non-null only while reconnecting. Its presence is what stops OpenChannel and
        /// OnServiceFaulted from starting a second timer.
        /// </summary>
        private Timer _reconnectToServiceTimer;

        public event Action<bool> ServiceConnectionChangedEvent;

        static ServiceContractWrapper()
        {
            _subscribeToServiceHelper = new ServiceContractWrapper();
            _callBackContract = new UiContractCallback();
            _factory = new DuplexChannelFactory<IUpdaterUIService>(_callBackContract, "UpdaterUiService");
            // Runs after _factory is assigned, which OpenChannel needs to create the channel. A
            // failure here already starts the reconnect timer during type initialization.
            _subscribeToServiceHelper.OpenChannel();
        }

        public static ServiceContractWrapper Instance
        {
            get
            {
                return _subscribeToServiceHelper;
            }
        }

        public bool IsChannelOpened
        {
            get { return _uiServiceProxy != null && ((ICommunicationObject)_uiServiceProxy).State == CommunicationState.Opened; }
        }

        private bool OpenChannel()
        {
            bool isOpened = true;
            try
            {                
                _log.Info("Initializing channel and subscribing...");

                // Detaching from the old channel keeps a late fault on it from starting another
                // reconnect cycle.
                if (_uiServiceProxy != null)
                {
                    ((ICommunicationObject)_uiServiceProxy).Faulted -= OnServiceFaulted;
                }

                _uiServiceProxy = _factory.CreateChannel();
                ((ICommunicationObject)_uiServiceProxy).Faulted += OnServiceFaulted;
                // Subscribe is the first call over the new channel, so an unreachable service
                // surfaces here and is caught below.
                _uiServiceProxy.Subscribe();
            }
            catch (Exception ex)
            {                
                ((ICommunicationObject)_uiServiceProxy).Abort();
                _log.ErrorFormat("Create UIService Proxy failed. <Message: {0}>", ex.Message);                
                isOpened = false;
                
            }

            // if opening the channel was unsuccessful and we are not already waiting to reconnect to service then treat
            // as service faulted
            if (!isOpened && _reconnectToServiceTimer == null)
            {
                // When no timer is running, a failed open starts the reconnect cycle itself.
                // During a retry the timer is already set, so a failure just waits for the next
                // tick.
                _log.Warn("Failed to open channel, without getting faulted event. calling the faulted event manually... ");
                OnServiceFaulted(_uiServiceProxy, null);
            }

            return isOpened;
        }
      
        private void OnServiceFaulted(object sender, EventArgs e)
        {
            _log.Warn("Got service faulted event.");
            ((IClientChannel)sender).Abort();

            // Initialize reconnect to service timer if not already initialized, It is initialized only if it hasn't been 
            // initialized yet
            if (_reconnectToServiceTimer == null)
            {
                var reconnectToServiceInterval = Utils.GetValFromAppConfig("ReconnectToServiceIntervalMs", 10000, "Updater");
                TimerCallback timerCallback = state => ReconnectToService();
                // A due time of 0 makes the first retry run at once on a thread-pool thread, and
                // later retries come every interval milliseconds. The interval is read through
                // Utils.GetValFromAppConfig under ReconnectToServiceIntervalMs, with 10000 passed
                // alongside.
                _reconnectToServiceTimer = new Timer(timerCallback, null, 0, reconnectToServiceInterval);

                _log.InfoFormat("Initialized reconnecting timer <interval = {0}>", reconnectToServiceInterval);

                if (ServiceConnectionChangedEvent != null)
                {
                    // Raised only when the timer is created, so subscribers see one false per
                    // outage however many faults arrive.
                    ServiceConnectionChangedEvent(false);
                }

            }
            else
            {
                _log.Info("Reconnecting timer already initialized ");
            }
        }

        // this method will be invoked in a cycle
        private void ReconnectToService()
        {
            if (_uiServiceProxy == null)
            {
                _log.Error("_uiServiceProxy is null!");
                return;
            }

            var state = ((ICommunicationObject)_uiServiceProxy).State;
            _log.InfoFormat("Trying to reconnect to service. Service channel state = {0} (expected to be != Opened)", state);
            if (state != CommunicationState.Opened)
            {
                if (OpenChannel())
                {
                    // If the service is connected then call the connection changed event and dispose of the reconnection
                    // timer (if it hasn't already been disposed of int the callback)
                    if (ServiceConnectionChangedEvent != null)
                    {
                        // This runs on the timer's thread-pool thread, so UI handlers must marshal
                        // to the dispatcher themselves.
                        ServiceConnectionChangedEvent(true);
                    }

                    if (_reconnectToServiceTimer != null)
                    {
                        // Disposing the timer from inside its own callback stops further ticks.
                        // Setting it to null lets the next fault start a fresh timer.
                        _reconnectToServiceTimer.Dispose();
                        _reconnectToServiceTimer = null;
                    }
                }
                
            }
        }

        public static UiContractCallback CallBackContract
        {
            get { return _callBackContract; }
        }

        public IUpdaterUIService UIServiceProxy
        {
            get { return _uiServiceProxy; }
        }

        public void Unsubscribe()
        {
            _log.Info("Un-subscribing service callback...");
            try
            {
                // Skips the call unless the channel is Opened, and any failure is only logged, so
                // shutdown carries on.
                if (IsChannelOpened)
                {
                    UIServiceProxy.Unsubscribe();
                }
            }
            catch(Exception ex)
            {
                _log.WarnFormat("An error occurred while trying to unsubscribe to service. <Message: {0}>", ex.Message);
            }
        }

        private void CloseChannel()
        {            
            if (_uiServiceProxy == null)
            {
                _log.Error("_uiServiceProxy is null!");
                return;
            }

            var state = ((ICommunicationObject)_uiServiceProxy).State;
            _log.InfoFormat("Closing service channel. Channel state = {0}", state);
            // Only an Opened channel is closed. A CommunicationException during Close falls back
            // to Abort, while other exceptions reach the catch in Dispose.
            if (state == CommunicationState.Opened)
            {
                try
                {
                    ((ICommunicationObject)_uiServiceProxy).Close();
                }
                catch (CommunicationException)
                {
                    ((ICommunicationObject)_uiServiceProxy).Abort();
                }
            }
        }

        private void CloseFactory()
        {
            _log.Info("Closing factory");
            // Timeout and communication failures on Close fall back to Abort, so the factory is
            // still torn down.
            if (_factory.State == CommunicationState.Opened)
            {
                try
                {
                    _factory.Close();
                }
                catch (TimeoutException)
                {
                    _factory.Abort();
                }
                catch (CommunicationException)
                {
                    _factory.Abort();
                }
            }
        }


        public void Dispose()
        {
            try
            {
                // The channel is closed before the factory that created it.
                CloseChannel();
                CloseFactory();
            }
            catch (Exception ex)
            {
                _log.Error(ex);
            }
        }
    
    }
}
