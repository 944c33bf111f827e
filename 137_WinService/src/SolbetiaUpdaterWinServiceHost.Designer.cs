namespace WinService
{
	partial class SolbetiaUpdaterWinServiceHost
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	
		/// <summary>
		/// Initializes a new instance of the updater host service.
		/// </summary>
		public SolbetiaUpdaterWinServiceHost()
		{
			_log.Info("SolbetiaUpdaterWinServiceHost ctor() started.");

			this.InitializeComponent();

			this.ServiceName = Program.GetSettingFromAppConfig("WinService_ServiceName", "SolbetiaUpdaterHost");
			this.AutoLog = true;
			this.CanPauseAndContinue = false;
			this.CanShutdown = false;
			this.CanStop = true;
			_log.Info("SolbetiaUpdaterWinServiceHost ctor() finished.");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ServiceName = "Service1";
		}

		#endregion
	}
}
