using System;
using System.ServiceModel;
using log4net;
using System.Reflection;
using System.Threading.Tasks;
using System.Threading;
using UpdaterService;

namespace WinService
{
	/// <summary>
	/// Created inside the updater domain. The host holds a transparent proxy, so every call on it
	/// runs in that domain.
	/// </summary>
	public class UpdaterServiceProxy : MarshalByRefObject, IDisposable
	{
		#region Events and delegates

		public event CrossAppDomainDelegate OnProxyNewVersionIsNeededToBeLoaded;

		#endregion

		#region Fields and consts

		private static readonly ILog _log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		private static ServiceHost _wcfServiceHost;
		private bool _isDisposed = false;

		#endregion

		#region dtor overrides

		public UpdaterServiceProxy()
		{
			// Each domain keeps its own log4net state, so logging is configured here from the
			// configuration file the domain was given.
			log4net.Config.XmlConfigurator.Configure();
			_log.Info("UpdaterServiceProxy ctor() is starting...");

			UpdaterService.UpdaterService.OnUpdaterNewVersionIsNeededToBeLoaded += UpdaterService_OnUpdaterNewVersionIsNeededToBeLoaded;
		}

		public override object InitializeLifetimeService()
		{
			// null RLease() so that service won't be dispose when updater start to update.
			return null;
		}

		public void Dispose()
		{
			if (_isDisposed)
			{
				return;
			}

			_log.Info("UpdaterServiceProxy Dispose() started.");

			if (_wcfServiceHost != null)
			{
				CloseAndDisposeWCFService(ref _wcfServiceHost);
			}

			// Assigning null drops every subscriber, not only this instance's handler.
			UpdaterService.UpdaterService.OnUpdaterNewVersionIsNeededToBeLoaded = null;

			_log.Info("UpdaterServiceProxy Dispose() finished.");

			_isDisposed = true;

			GC.SuppressFinalize(this);
		}

		#endregion

		#region Run and Stop

		public void Run()
		{
			if (_isDisposed)
			{
				return;
			}

			_log.Info("UpdaterServiceProxy Run() started.");

			// Run may be called again. The previous host is closed first so its endpoints are free
			// for the new one.
			if (_wcfServiceHost != null)
			{
				CloseAndDisposeWCFService(ref _wcfServiceHost);
			}

			//Start WCF service
			try
			{
				// The one service instance (InstanceContextMode.Single) is handed to the host: given only the type,
				// Mono's WCF makes one instance for each endpoint, and the launcher's and the UI's calls would not
				// share the clients' data.
				_wcfServiceHost = new ServiceHost(new UpdaterService.UpdaterService());
				_wcfServiceHost.Faulted += ServiceHost_Faulted;
				_wcfServiceHost.Closed += ServiceHost_Closed;
				_wcfServiceHost.Open();

				_log.Info("UpdaterServiceProxy Run() finished.");
			}
			catch (ThreadAbortException e)
			{
				Thread.ResetAbort();
				_log.Warn("UpdaterServiceProxy Run() error - ThreadAbortException.", e);
			}
			catch (Exception e)
			{
				_log.Error("UpdaterServiceProxy Run() error: " + e.Message, e);
			}
		}

		public void Stop(bool p_blnDisposeSelf)
		{
			if (_isDisposed)
			{
				return;
			}

			_log.Info("UpdaterServiceProxy Stop() started.");

			CloseAndDisposeWCFService(ref _wcfServiceHost);

			// Dispose this instance as we lost all AppDomain references and if we won't dispose it here it
			// will never be disposed. This is true only when updater will finish to update and create a new AppDomain.
			if (p_blnDisposeSelf)
			{
				Dispose();
			}

			_log.Info("UpdaterServiceProxy Stop() finished.");
		}

		private void CloseAndDisposeWCFService(ref ServiceHost p_serviceHostToClose)
		{
			if (p_serviceHostToClose == null)
			{
				return;
			}

			try
			{
				// close WCF service host. This is running in the same AppDomain so we can close it before AppDomain unload.
				if (p_serviceHostToClose.State == CommunicationState.Opened)
				{
					int timeoutInSeconds;
					// A value that does not parse leaves 0, which gives Close no time at all. The
					// default "10" allows 10 seconds.
					int.TryParse(Program.GetSettingFromAppConfig("MaxTimeToWaitOnServiceStopInSeconds", "10"), out timeoutInSeconds);
					p_serviceHostToClose.Close(TimeSpan.FromSeconds(timeoutInSeconds));
				}
			}
			catch (ThreadAbortException e)
			{
				// Aborting on any failure makes the host release its endpoints without waiting.
				p_serviceHostToClose.Abort();

				Thread.ResetAbort();
				_log.Warn("UpdaterServiceProxy Run() - Close previous WCF Service Exception - ThreadAbortException.", e);
			}
			catch (Exception e)
			{
				p_serviceHostToClose.Abort();

				_log.Error("UpdaterServiceProxy Run() - Close previous WCF Service Exception", e);
			}
			finally
			{
				// A host given its instance leaves it to its owner; the service stops its timers and work here.
				(p_serviceHostToClose.SingletonInstance as IDisposable)?.Dispose();
				p_serviceHostToClose.Faulted -= ServiceHost_Faulted;
				p_serviceHostToClose.Closed -= ServiceHost_Closed;
				// The ref parameter lets this clear the caller's field.
				p_serviceHostToClose = null;
			}
		}

		private void UpdaterService_OnUpdaterNewVersionIsNeededToBeLoaded()
		{
			if (_isDisposed)
			{
				return;
			}

			// Runs on a task so the service's call returns before its host is closed. Stop(false)
			// keeps the proxy alive until the host's handler has run. With no subscriber, the
			// proxy is not disposed.
			Task.Factory.StartNew(() =>
			{
				Stop(false);

				if (OnProxyNewVersionIsNeededToBeLoaded != null)
				{
					try
					{
						OnProxyNewVersionIsNeededToBeLoaded();
					}
					catch (ThreadAbortException e)
					{
						Thread.ResetAbort();
						_log.Warn("UpdaterService_OnUpdaterNewVersionIsNeededToBeLoaded error ThreadAbortException.", e);
					}
					catch (Exception e)
					{
						_log.Error("UpdaterService_OnUpdaterNewVersionIsNeededToBeLoaded error:", e);
					}

					Dispose();
				}
			});
		}

		#endregion

		#region Handle WCF Service Host

		private void ServiceHost_Closed(object sender, EventArgs e)
		{
			if (_isDisposed)
			{
				return;
			}

			_log.Info("UpdaterServiceProxy ServiceHost_Closed() finished.");
		}

		private void ServiceHost_Faulted(object sender, EventArgs e)
		{
			_log.Info("UpdaterServiceProxy m_serviceHost_Faulted() started.");

			// A faulted host is not reopened; the whole proxy is disposed.
			Dispose();

			_log.Info("UpdaterServiceProxy m_serviceHost_Faulted() finished.");
		}

		#endregion
	}
}
