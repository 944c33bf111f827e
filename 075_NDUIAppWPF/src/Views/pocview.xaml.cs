/*
 * Code-behind for the main discovery window. Outside design mode it creates a PocViewModel, makes
 * it the DataContext and shows its SelectedPage in PagesViewer, animating each page swap in the
 * direction the view model reports. On closing it offers to save changed settings, waits out or
 * stops a running discovery, and cancels the close if the user declines or the discovery manager
 * is still stopping. On load it opens or creates the discovery file passed to SetInitFileName,
 * applies a default profile, and then, unless AvoidCheckekVersion is set, asks a deploy-info
 * service for the current version.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using log4net;
using SyriVo.Contracts;
using SyriVo.Services;

using NDEngine.General;
using NDEngine.General.Managers;
using NDUIApp.WPF.Utils;
using NDUIApp.WPF.ViewModels;

using System.Reflection;
using DevExpress.Xpf.Grid;
using NDUIApp;
using NDEngine.ViewModels;
using NDUIApp.WPF.Utils.Connectors;

namespace NDUIApp.WPF.Views
{
	public partial class PocView : Window
	{
		/// <summary>
		/// Stays null in design mode, because the constructor creates it only at run time.
		/// </summary>
		private PocViewModel _viewModel = null;
		private string _initFilName;

		protected static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Set while a close is being handled; a second Closing event arriving meanwhile, for
		/// instance during the message boxes or event pumping, is cancelled. Every path that
		/// cancels the close resets it.
		/// </summary>
		private bool _Closing;

		/// <summary>
		/// When true, the Loaded handler returns before the version check.
		/// </summary>
		internal bool AvoidCheckekVersion = false;

		#region Constructors

		public PocView()
		{
			this.InitializeComponent();

			if (!DesignerProperties.GetIsInDesignMode(new DependencyObject()))
			{
				_viewModel = new PocViewModel();
				_viewModel.OnPageIndexChanged += _viewModel_OnPageIndexChanged;
				this.DataContext = _viewModel;
				_viewModel.CurWindow = this;

				// The handler posts to this window's Dispatcher with BeginInvoke, so
				// NotifyTokenChange runs asynchronously on the UI thread whichever thread raises
				// the event.
				ConnectorManager.TokenInfoNotify += () =>
			{
				this.Dispatcher.BeginInvoke(new Action(() =>
				  {
					  _viewModel.NotifyTokenChange();
				  }));
			};



				// The first page is shown directly, without a slide animation.
				PagesViewer.Content = _viewModel.SelectedPage;
			}
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Must be called before the window loads, since the Loaded handler is where the stored
		/// name is read.
		/// </summary>
		public void SetInitFileName(string initFileName)
		{
			_initFilName = initFileName;
		}

		#endregion Public Methods

		#region Event Handlers

		private void _viewModel_OnPageIndexChanged(bool isIndexMovedForward)
		{
			// Content is swapped only when the page really changed; a forward move plays
			// slideLeftToRight, any other move slideRightToLeft.
			if (PagesViewer.Content != _viewModel.SelectedPage)
			{
				PagesViewer.Content = _viewModel.SelectedPage;
				if (isIndexMovedForward)
				{

					PagesViewer.BeginStoryboard(PagesViewer.Resources["slideLeftToRight"] as Storyboard);
				}
				else
				{
					PagesViewer.BeginStoryboard(PagesViewer.Resources["slideRightToLeft"] as Storyboard);
				}
			}
		}
		private void Window_Closing(object sender, CancelEventArgs e)
		{

			if (_Closing)
			{
				e.Cancel = true;
				return;
			}

			_Closing = true;
			try
			{
				// Yes saves only if the command can execute, No closes without saving, and Cancel
				// marks the close cancelled while execution still continues to the discovery
				// checks below.
				if (PocViewModel.ConfigChanged)
				{
					MessageBoxResult res = MessageBox.Show("Do you want to save current project settings?", "Solbetia Discovery", MessageBoxButton.YesNoCancel, MessageBoxImage.Question, MessageBoxResult.Yes);
					if (res == MessageBoxResult.Yes)
					{
						if (_viewModel.SaveProjectCommand.CanExecute(null))
							_viewModel.SaveProjectCommand.Execute(null);
					}
					if (res == MessageBoxResult.Cancel)
					{
						_Closing = false;
						e.Cancel = true;
					}
				}
				PocViewModel m = PocViewModel.Instance;
				DiscoveryState ds;
				if (m != null && m.ShowProgressBar)
				{
					ds = m.CurrentDiscoveryState;
					if (ds == DiscoveryState.Pausing || ds == DiscoveryState.Stopping)
					{
						// Pausing and Stopping are transient, so UI events are pumped until the
						// state settles before deciding whether discovery is running.
						do
						{
							WinHelpers.DoEventAndSleep();
							ds = m.CurrentDiscoveryState;
						} while (ds == DiscoveryState.Pausing || ds == DiscoveryState.Stopping);
					}
					ds = m.CurrentDiscoveryState;
					if (ds == DiscoveryState.Running)
					{
						MessageBoxResult r = (MessageBox.Show("Discovery is running. Do you wish to stop discovery and close?", "Solbetia Discovery", MessageBoxButton.YesNo,
								MessageBoxImage.Question, MessageBoxResult.No));
						if (r == MessageBoxResult.No)
						{
							_Closing = false;
							e.Cancel = true;
						}
						else
						{
							// After requesting the stop, events are pumped until the state leaves
							// Stopping, so the window does not close mid-stop.
							if (m.CanExecuteStopScanCommand())
							{
								m.OnStopScanCommand();
								ds = m.CurrentDiscoveryState;
								do
								{
									WinHelpers.DoEventAndSleep();
									ds = m.CurrentDiscoveryState;
								} while (ds == DiscoveryState.Stopping);
							}
						}
					}
				}
				// Even after the checks above, a discovery manager still stopping cancels the
				// close and clears the guard so the user can try again.
				DiscoveryManager dsm = DiscoveryManager.Inst;
				if (dsm != null && dsm.IsStopping)
				{
					_Closing = false;
					e.Cancel = true;
				}
			}
			catch (Exception exc)
			{
				// A failure is only logged; the close proceeds unless e.Cancel was already set.
				_log.Error(exc);
			}
		}

		/// <summary>
		/// Runs as async void, so every exception, including one from the awaited version check,
		/// must be caught here or nothing would observe it.
		/// </summary>
		private async void PocViewWindow_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				if (!string.IsNullOrEmpty(_initFilName))
				{
					// An existing path is opened as a discovery file; a missing path is
					// initialized as a new file with that name.
					if (System.IO.File.Exists(_initFilName))
					{
						_viewModel.OpenExistingDiscoveryFile(_initFilName);
					}
					else
					{
						_viewModel.InitNewDiscoveryFile(_initFilName);
					}
				}

				if (LocalAppSetting.NoStartapPage || DiscoveryPlanEditorViewModel.AvoidProfileChange)
				{
					// With no startup page or profile changes blocked, a window still on
					// Profiles.None is switched to Custom with configuration and CSA collection
					// both turned on.
					if (_viewModel.SelectedProfile == Profiles.None)
					{
						_viewModel.SelectedProfile = Profiles.Custom;
						if (_viewModel._planEditorViewModel != null)
						{
							_viewModel._planEditorViewModel.CollectConfiguration = true;
							_viewModel._planEditorViewModel.CollectCsa = true;
						}
					}
				}

				// Without an init file, setup above should not count as unsaved changes, so the
				// close-time save prompt does not appear.
				if (string.IsNullOrEmpty(_initFilName))
					PocViewModel.ConfigChanged = false;

				if (this.AvoidCheckekVersion)
					return;
				await DoVersionCheckingAsync();
			}
			catch (Exception exc)
			{
				_log?.Error(exc.ToString());
			}
		}

		/// <summary>
		/// Does nothing when the deployInfoAPI app setting is empty; otherwise it shows the
		/// notification dialog only if the reported version differs in any way, a download url is
		/// given, discovery is not running and the window is enabled.
		/// </summary>
		private async System.Threading.Tasks.Task DoVersionCheckingAsync()
		{
			string deployInfoAPI = global::System.Configuration.ConfigurationManager.AppSettings["deployInfoAPI"];
			if (!string.IsNullOrEmpty(deployInfoAPI))
			{
				DeployInfoResponse diResponse = await DeployInfoService.GetInfo(new BaseRequest { APIURL = deployInfoAPI });
				if (diResponse?.DeployInfo != null)
				{
					if (LocalAppSetting.VersionNumber != diResponse?.DeployInfo.version)
					{
						if (!string.IsNullOrEmpty(diResponse?.DeployInfo.url) && _viewModel != null && _viewModel.CurrentDiscoveryState != DiscoveryState.Running && this.IsEnabled)
						{
							NewVersionNotificationViewModel viewModel = new NewVersionNotificationViewModel(diResponse.DeployInfo.version, diResponse.DeployInfo.url);
							NewVersionNotificationView newVersionNotificationView = new NewVersionNotificationView();
							newVersionNotificationView.Owner = this;
							newVersionNotificationView.DataContext = viewModel;
							newVersionNotificationView.ShowDialog();
						}
					}
				}
			}
		}



		#endregion Event Handlers
	}
}
