#define DEBUG
#define TRACE
#define _ELTERIX_DEBUG_
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using ElterixDiag = JalreTix;
using RenveRix.common;
using static RenveRix.common.Consts;
using DaldeTix;
using Consts = RenveRix.common.Consts;

namespace QuaraVo.ui.customizer
{
	///<summary>
	/// This class includes the customizer base core code
	///</summary>
	public class FormCustomizerBase : Form
	{
		public delegate void HandleSystemErrorDelegate(Exception ex, ref string message, ref ReturnCode rc, string objectTypeName = "");
		protected delegate void WaitWindowCloseDelegate();

		protected static InitWaitMsgForm _waitWindowMsg;

		private InitWaitMsgForm _waitForm;
		private readonly ManualResetEvent _waitShown = new ManualResetEvent(false);

		/// <summary>
		/// Customizer context
		/// </summary>
		public static Context Context;

		protected WizardManagerBase _wizardManager = null;

		/// <summary>
		/// This dictionary holds the customizer windows (screens)
		/// </summary>
		protected SortedDictionary<int, UserControl> _screens = new SortedDictionary<int, UserControl>();

		protected Panel PanelMain;
		protected Button ButtonNext;
		protected Button ButtonBack;
		protected CheckBox checkBoxProtectedPassword;
		/// <summary>
		/// This field is static, so every instance of the form shares the last button created by
		/// InitializeComponent.
		/// </summary>
		protected static Button ButtonRefresh;

		/// <summary>
		/// Holds the original salesforce.xml path
		/// </summary>
		protected string _sysXmlPath = "";

		/// <summary>
		/// Holds the Customizer Windows Caption
		/// </summary>
		private string _caption = "";

		/// <summary>
		/// Connector type (Used by versions 2.x/5.0 sys xml)
		/// </summary>
		protected ConnectorType _connectorType = Consts.ConnectorType.CRM;


		/// <summary>
		/// Holds the delegate method for handling system wide errors
		/// </summary>
		public HandleSystemErrorDelegate SystemErrorMethod = null;

		/// <summary>
		/// Flag to opt controlling of showing the init wait message during construction time and during refresh time 
		/// </summary>
		private bool _showInitWaitMessage = true;

		/// <summary>
		/// Flag to check if the customizer was succesfully generated a new xml or not during the customizer session
		/// </summary>
		public bool WasCustomizeSuccess = false;

		#region main_workflow

		/// <summary>
		/// This constructor called by the customizer designer
		/// </summary>
		public FormCustomizerBase()
		{
			//Inittialize the components
			InitializeComponent();
		}

		/// <summary>
		/// This method is the real constructor of the customizer
		/// This constructor is called when OpenCustomizer method is called
		/// </summary>
		/// <param name="sysXmlPath">Salesforce.xml file path</param>
		/// <param name="caption">This caption will be used as the window title</param>
		/// <param name="sysErrorMethod">This method delegate used to return the system errors back</param>
		/// <param name="connectorType">Connector type (Used by versions 2.x/5.0 sys xml)</param>
		/// <param name="showInitWaitMessage">Fag to control showing the init wait message</param>
		public FormCustomizerBase(string sysXmlPath, string caption, HandleSystemErrorDelegate sysErrorMethod, ConnectorType connectorType, bool showInitWaitMessage = true)
		{
			//set the sys xml path
			_sysXmlPath = sysXmlPath;

			//Set the connector type
			_connectorType = connectorType;

			//set the caption
			_caption = caption;

			//Set the system error method delegate
			SystemErrorMethod = sysErrorMethod;

			_showInitWaitMessage = showInitWaitMessage;

			//Initialize the components
			InitializeComponent();

			//Set the form title
			this.Text = _caption;

			//Clear the cache
			ClearCache(_sysXmlPath);

			//Initialize the dialog
			InitCustomizerBase();

		}

		/// <summary>
		/// This method is responsible for initialzing the customizer based            
		/// This method is the customizer base core code
		/// related to the setup, connection to the SalesForce.com, setting table data, handling the validation and                
		/// generating the new xml.			
		/// </summary>
		/// 
		private void InitCustomizerBase()
		{
			ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteDebug("[Customizer] - Initializing Customizer");

			if (_showInitWaitMessage)
			{
				// The wait message runs its own modal loop on a separate thread so it keeps
				// painting while setup blocks this thread.
				Thread th = new Thread(ShowInitWaitMessage);
				th.Start();
				// Gives the wait thread time to start before setup begins; the close below waits
				// until the dialog has been shown.
				Thread.Sleep(1000);
			}

			try
			{
				//Setup
				InitCustomizer();

				//Create a new wizard manager
				_wizardManager = new WizardManagerBase(this, PanelMain, _screens, ButtonNext, ButtonBack, ButtonRefresh, checkBoxProtectedPassword);


				//Load the sys xml data into the table
				if(DataManager != null)
					DataManager.Xml2Customizer(_sysXmlPath);
			}
			finally
			{
				//Close the wait window
				if (_showInitWaitMessage)
				{
					_waitShown.WaitOne();
					// The wait form was created on the wait thread, so closing from here must be
					// marshalled there through Invoke.
					if (_waitForm != null && _waitForm.IsHandleCreated)
					{
						if (!_waitForm.InvokeRequired)
							_waitForm.Close();
						else
						{
							_waitForm.Invoke(new WaitWindowCloseDelegate(_waitForm.Close));
						}
					}
					// Closed here, so a caller's clean-up after a failed construction finds
					// nothing left to close.
					_waitWindowMsg = null;
				}
			}
			Cursor.Current = Cursors.Default;
		}

		private void ShowInitWaitMessage()
		{
			NativeWindow wndOwner = null;
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				_waitForm = new InitWaitMsgForm(DefaultWaitMessage);
				_waitWindowMsg = _waitForm;
				_waitForm.Shown += delegate { _waitShown.Set(); };
				wndOwner = new NativeWindow();
				// Owns the wait dialog by the host application's main window handle so it stays on
				// top of it; the handle is only borrowed and is released in the finally block.
				wndOwner.AssignHandle(new IntPtr(Context.Application.MainWindowHandle));
				_waitWindowMsg.ShowDialog(wndOwner);
			}
			finally
			{
				_waitShown.Set();
				if(wndOwner != null)
					wndOwner.ReleaseHandle();
			}
		}

		/// <summary>
		/// Next button clik handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonNext_Click(object sender, EventArgs e)
		{
			//show wait cursor
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - User press on " + ButtonNext.Text + " button");

				//Navigate screens till finishing all screens...
				if (ButtonNext.Text != "Finish")
				{
					//take the decision about the current screen value
					//go one screen and refresh the screen
					//Current Screen value will increment by 1

					//Update the summary screen
					if (_wizardManager.CurrentScreen == _screens.Count - 2)
					{
						DataManager.UpdateSummaryScreen();
					}

					_wizardManager.Next();
				}
				else //handling finish
				{
					//Generated XML document
					XmlDocument doc = XmlGenerator.Generate(_sysXmlPath);

					// When the generator returns null, nothing is written and the wizard stays
					// open.
					if (doc != null)
					{
						DateTime datetime = DateTime.Now;

						//Rename the current salesforce.xml
						ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Rename current Salesforce.xml file to " + _sysXmlPath + "_" + datetime.Month.ToString() + datetime.Day.ToString() + datetime.Year.ToString() + "_" + datetime.Hour.ToString() + datetime.Minute.ToString() + datetime.Second.ToString());
						// The old file is renamed before saving so the previous configuration
						// survives as a backup. The suffix is month, day, year, then hour, minute,
						// second with no padding, e.g. 3 April 2024 at 09:05:07 gives
						// "_342024_957". Two saves in the same second produce the same name and
						// the move fails.
						File.Move(_sysXmlPath, _sysXmlPath + "_" + datetime.Month.ToString() + datetime.Day.ToString() + datetime.Year.ToString() + "_" + datetime.Hour.ToString() + datetime.Minute.ToString() + datetime.Second.ToString());

						//Save the new generated document into salesforce.xml file
						doc.Save(_sysXmlPath);

						//Reaload the system.xml object to represent the last customization
						InitSystemXmlObject();

						MessageBox.Show(this, "File " + _sysXmlPath + " was generated successfully.", _caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
						ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - File " + _sysXmlPath + " was generated successfully.");

						ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteInfo("Close the Customizer");
						WasCustomizeSuccess = true;
						// Passes false to the override, the same value used for the other close
						// paths shown.
						CloseCustomizerBase(false);
					}
				}
			}
			catch (Exception ex)
			{
				ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
				// The error is logged and then rethrown, so the caller still sees the failure.
				throw;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		public void CloseCustomizerBase(bool init)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Close");

				// Close raises FormClosing; the handler there sees "CloseCustomizer" on the call
				// stack and skips the exit prompt.
				Close();
				CloseCustomizer(init);

			}
			catch (Exception ex)
			{
				ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
				throw;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		/// <summary>
		/// Back button click handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ButtonBack_Click(object sender, EventArgs e)
		{
			_wizardManager.Back();
		}
		#endregion main_workflow

		#region helper_methods
		public void DrawLabelLine(Graphics g, Label label)
		{
			//Screen width minus right margin
			int xEnd = this.Size.Width - 15;
			// The pen is not disposed, so every paint call leaves a GDI pen for the finalizer.
			Pen drawPen = new Pen(Color.FromArgb(192, 192, 192));

			drawPen.Width = 1;
			// The line runs from the label's right edge to 15 px short of the form's right edge,
			// about 2 px below the label's vertical centre.
			g.DrawLine(drawPen, new Point(label.Location.X + label.Size.Width, label.Location.Y + label.Size.Height / 2 + 2), new Point(xEnd, label.Location.Y + label.Size.Height / 2 + 2));
		}

		public void ShowValidateMessage()
		{
			string message = Helper.Instance.GetResourceKey("CUSTOMIZER_MISSING_FIELDS");
			MessageBox.Show(this, message, "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public static bool ValidteControlTextNotEmpty(Control ctrl)
		{
			if (!string.IsNullOrEmpty(ctrl.Text))
			{
				ctrl.BackColor = Color.White;
				return true;
			}
			else
			{
				// An empty field gets the shared invalid-cell colour, and a filled one is reset to
				// white.
				ctrl.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
				return false;
			}
		}

		public static bool CheckCellHasValue(DataGridViewCell cell)
		{
			if (cell.Value != null && !string.IsNullOrEmpty(cell.Value.ToString()))
				return true;
			else
				return false;
		}

		/// <summary>
		/// Form closing event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void FormCustomizer_FormClosing(object sender, FormClosingEventArgs e)
		{
			//this prevents re-entry into this method if the wizard is in the finalization phase 
			//and finalization must close the wizard 
			//The re-entry is what caused the hang
			if (System.Environment.StackTrace.IndexOf("CloseCustomizer") >= 0)
				return;
			if (e.CloseReason == CloseReason.UserClosing)
			{
				// A close started from the Finish path must not ask the user to confirm again.
				if (System.Environment.StackTrace.IndexOf("ButtonNext_Click") >= 0)
					return;

				DialogResult msgRes = MessageBox.Show(this, Helper.Instance.GetResourceKey("R_U_SURE_EXIT"), _caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (msgRes == DialogResult.No)
				{
					e.Cancel = true;
				}
				else
					CloseCustomizerBase(false);
			}
		}

		private void buttonRefresh_Click(object sender, EventArgs e)
		{
			// Dispatch relies on the button caption, so the caption text and these literals must
			// match exactly.
			if ((sender as Button).Text == "Refresh...")
				Refresh();
			else
				if ((sender as Button).Text == "Set password...")
			{
				SetPassword();
			}
				else
			{
			}

		}

		private void SetPassword()
		{
			FormXmlWithPassword f = new FormXmlWithPassword(DataManager.Password);

			DialogResult res= f.ShowDialog(this);
			if(res == DialogResult.Cancel)
				return;

			// An empty password clears both the stored password and the protected flag.
			if (!string.IsNullOrEmpty(f.Password))
			{
				DataManager.Password = f.Password;
				if (!string.IsNullOrEmpty(DataManager.Password))
					checkBoxProtectedPassword.Checked = true;
				else
					checkBoxProtectedPassword.Checked = false;
			}
			else
			{
				checkBoxProtectedPassword.Checked = false;
				DataManager.Password = "";
			}

			f.Dispose();
		}

		/// <summary>
		/// Reload the sys xml in this dialog
		/// </summary>
		private void Refresh()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				ClearCache(_sysXmlPath);
				DataManager.Refresh();

			}
			catch (Exception err)
			{
				ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteError(err);
				string message = "";
				ReturnCode rc = ReturnCode.ErrorUnknown;
				// Any message or return code the host supplies replaces the exception text.
				HandleSystemError(SystemErrorMethod, err, out message, ref rc);

				if (string.IsNullOrEmpty(message))
					message = err.Message;
				MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

				ElterixDiag.ElterixLogger.Instance.DefaultLogger.WriteError("Close the Customizer");
				CloseCustomizerBase(false);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// SystemErrorMethod must be non-null here. DynamicInvoke writes ref arguments back into
		/// the array, so slots 1 and 2 are read after the call.
		/// </summary>
		public void HandleSystemError(Delegate delegateSysErrorMethod, Exception ex, out string msg, ref ReturnCode rc)
		{
			msg = "";
			string objName = "";
			object[] parms = { ex, msg, rc, objName };
			delegateSysErrorMethod.DynamicInvoke(parms);
			msg = parms[1] as string;
			rc = (ReturnCode)parms[2];
		}

		/// <summary>
		/// This method is supposed to be overriden
		/// </summary>
		/// <param name="sysXmlPath"></param>
		public virtual void ClearCache(string sysXmlPath)
		{
		}
		#endregion helper_methods

		#region Help_Support

		private void FormCustomizer_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			RunHelp();
		}

		private void FormCustomizer_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			RunHelp();
		}

		/// <summary>
		/// Run the associated help page
		/// </summary>
		private void RunHelp()
		{
			// A fixed page name is passed here, so overriding HelpHtmlPage does not change which
			// page opens.
			HelpManager.RunHelp("SalesForceSettings");
		}

		/// <summary>
		/// This property supposed to be overriden by the inheritor
		/// Ex: "GoogleAppsSettings"
		/// </summary>
		public virtual string HelpHtmlPage
		{
			get { return ""; }
		}
		#endregion Help_Support

		#region property_access
		public string SystemXmlPath { get { return _sysXmlPath; } }

		#endregion property_access

		#region Customization support
		/*****************************************************************************
		 * The next methods supposed to be overriden by the inheritor 
		 ****************************************************************************/
		/// <summary>
		/// This method setup the customizer related data
		/// </summary>
		public virtual void InitCustomizer()
		{ }

		/// <summary>
		/// This method perform any required clean-up work before closing the customizer
		/// </summary>
		public virtual void CloseCustomizer(bool init)
		{ }

		/// <summary>
		/// This method for initiate the sysXML related object
		/// It will called initially and after the customization is done,
		/// the purpose is to represent the customization results in this out object.
		/// </summary>
		public virtual void InitSystemXmlObject()
		{

		}

		/// <summary>
		/// Subclasses must override this; the wizard flow dereferences it without null checks,
		/// except during init.
		/// </summary>
		public virtual DataManagerBase DataManager
		{
			get { return null; }
		}

		public virtual XmlGeneratorBase XmlGenerator
		{
			get { return null; }
		}

		public virtual string DefaultWaitMessage
		{
			get { return ""; }
		}
		#endregion Customization support

		#region Windows_Form_Designer_generated_code
		protected System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			this.PanelMain = new System.Windows.Forms.Panel();
			this.ButtonNext = new System.Windows.Forms.Button();
			this.ButtonBack = new System.Windows.Forms.Button();
			ButtonRefresh = new System.Windows.Forms.Button();
			this.checkBoxProtectedPassword = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// PanelMain
			// 
			this.PanelMain.Location = new System.Drawing.Point(-2, 0);
			this.PanelMain.Name = "PanelMain";
			this.PanelMain.Size = new System.Drawing.Size(648, 452);
			this.PanelMain.TabIndex = 0;
			// 
			// ButtonNext
			// 
			this.ButtonNext.Location = new System.Drawing.Point(558, 458);
			this.ButtonNext.Name = "ButtonNext";
			this.ButtonNext.Size = new System.Drawing.Size(75, 23);
			this.ButtonNext.TabIndex = 1;
			this.ButtonNext.Text = "Next >";
			this.ButtonNext.UseVisualStyleBackColor = true;
			this.ButtonNext.Click += new System.EventHandler(this.ButtonNext_Click);
			// 
			// ButtonBack
			// 
			this.ButtonBack.Location = new System.Drawing.Point(477, 458);
			this.ButtonBack.Name = "ButtonBack";
			this.ButtonBack.Size = new System.Drawing.Size(75, 23);
			this.ButtonBack.TabIndex = 2;
			this.ButtonBack.Text = "< Back";
			this.ButtonBack.UseVisualStyleBackColor = true;
			this.ButtonBack.Click += new System.EventHandler(this.ButtonBack_Click);
			// 
			// ButtonRefresh
			// 
			ButtonRefresh.Location = new System.Drawing.Point(12, 458);
			ButtonRefresh.Name = "ButtonRefresh";
			ButtonRefresh.Size = new System.Drawing.Size(93, 23);
			ButtonRefresh.TabIndex = 3;
			ButtonRefresh.Text = "Refresh...";
			ButtonRefresh.UseVisualStyleBackColor = true;
			ButtonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
			// 
			// checkBoxProtectedPassword
			// 
			this.checkBoxProtectedPassword.AutoSize = true;
			this.checkBoxProtectedPassword.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.checkBoxProtectedPassword.Enabled = false;
			this.checkBoxProtectedPassword.Location = new System.Drawing.Point(111, 462);
			this.checkBoxProtectedPassword.Name = "checkBoxProtectedPassword";
			this.checkBoxProtectedPassword.Size = new System.Drawing.Size(123, 17);
			this.checkBoxProtectedPassword.TabIndex = 4;
			this.checkBoxProtectedPassword.Text = "Protected password:";
			this.checkBoxProtectedPassword.UseVisualStyleBackColor = true;
			this.checkBoxProtectedPassword.Visible = false;
			// 
			// FormCustomizerBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(645, 486);
			this.Controls.Add(this.checkBoxProtectedPassword);
			this.Controls.Add(ButtonRefresh);
			this.Controls.Add(this.ButtonBack);
			this.Controls.Add(this.ButtonNext);
			this.Controls.Add(this.PanelMain);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpButton = true;
			this.MaximizeBox = false;
			this.Name = "FormCustomizerBase";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FormCustomizer_HelpButtonClicked);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormCustomizer_FormClosing);
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormCustomizer_HelpRequested);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion Windows_Form_Designer_generated_code
	}



}
