/*
 * Declares the fields and constructor of a Windows Forms wizard window. The window has four
 * numbered step panels, five numbered navigation buttons, two navigation labels and the settings
 * controls the steps hold. The constructor attaches the form's key, load and close handlers and
 * seeds the hover index before InitializeComponent builds the controls. Most top controls are
 * reached through wrapper properties whose setters lock the form instance; the create-menu check
 * box setter also moves its check-state handler to whichever control it is given. Constants at the
 * end give names to step, button and direction numbers.
 */
using CustomReport;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace CustomReport
{
	[Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class frmMain : System.Windows.Forms.Form
	{
		#region "Windows Form Designer generated code "

		[DebuggerNonUserCode()]
		public frmMain() : base()
		{
			// The handlers are attached before any control exists, which is harmless because key,
			// load and close events can only be raised after construction finishes.
			KeyDown += frmMain_KeyDown;
			Load += frmMain_Load;
			FormClosed += frmMain_FormClosed;
			// Seeded with "-1", held as a string rather than a number, before InitializeComponent
			// creates any control.
			ctrlHoverIndex = "-1";
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Components are released only when Disposing is true, which means an explicit Dispose
			// call; from a finalizer, managed objects may already be collected, so they are left
			// alone.
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			// Runs on both paths, so the base form always frees its own window resources.
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// These are plain public fields, not wrapper properties, so assigning them takes no lock.
		/// </summary>
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.OpenFileDialog dlgBrowseTemplateOpen;
		public System.Windows.Forms.SaveFileDialog dlgBrowseTemplateSave;
		private System.Windows.Forms.Button __cmdNav_0;
		/// <summary>
		/// Each wrapper getter returns the backing field. The setter is marked Synchronized, so
		/// every assignment locks this form instance and two threads cannot interleave sets of
		/// these properties.
		/// </summary>
		public virtual System.Windows.Forms.Button _cmdNav_0
		{
			get { return __cmdNav_0; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { __cmdNav_0 = value; }
		}
		private System.Windows.Forms.Button __cmdNav_1;
		public virtual System.Windows.Forms.Button _cmdNav_1
		{
			get { return __cmdNav_1; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { __cmdNav_1 = value; }
		}
		private System.Windows.Forms.Button __cmdNav_2;
		public virtual System.Windows.Forms.Button _cmdNav_2
		{
			get { return __cmdNav_2; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { __cmdNav_2 = value; }
		}
		private System.Windows.Forms.Button __cmdNav_3;
		public virtual System.Windows.Forms.Button _cmdNav_3
		{
			get { return __cmdNav_3; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { __cmdNav_3 = value; }
		}
		private System.Windows.Forms.Button __cmdNav_4;
		public virtual System.Windows.Forms.Button _cmdNav_4
		{
			get { return __cmdNav_4; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { __cmdNav_4 = value; }
		}
		private System.Windows.Forms.Label __lnNav_0;
		public virtual System.Windows.Forms.Label _lnNav_0
		{
			get { return __lnNav_0; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { __lnNav_0 = value; }
		}
		private System.Windows.Forms.Label __lnNav_1;
		public virtual System.Windows.Forms.Label _lnNav_1
		{
			get { return __lnNav_1; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { __lnNav_1 = value; }
		}
		private System.Windows.Forms.Panel _picNav;
		public virtual System.Windows.Forms.Panel picNav
		{
			get { return _picNav; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { _picNav = value; }
		}
		private System.Windows.Forms.PictureBox _Picture1;
		public virtual System.Windows.Forms.PictureBox Picture1
		{
			get { return _Picture1; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { _Picture1 = value; }
		}
		private System.Windows.Forms.CheckBox _chkCreateMenu;
		public virtual System.Windows.Forms.CheckBox chkCreateMenu
		{
			get { return _chkCreateMenu; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The old control loses the handler before the new one is stored, so a replaced
				// check box stops calling chkCreateMenu_CheckStateChanged. The two null checks let
				// the property be set for the first time or cleared to null without failing.
				System.EventHandler handler = chkCreateMenu_CheckStateChanged;
				if (_chkCreateMenu != null)
				{
					_chkCreateMenu.CheckStateChanged -= handler;
				}
				_chkCreateMenu = value;
				if (_chkCreateMenu != null)
				{
					_chkCreateMenu.CheckStateChanged += handler;
				}
			}
		}
		private System.Windows.Forms.TextBox _txtMenuOptionName;
		public virtual System.Windows.Forms.TextBox txtMenuOptionName
		{
			get { return _txtMenuOptionName; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { _txtMenuOptionName = value; }
		}
		private System.Windows.Forms.GroupBox _framMenu;
		public virtual System.Windows.Forms.GroupBox framMenu
		{
			get { return _framMenu; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { _framMenu = value; }
		}
		/// <summary>
		/// From here the controls sit in private fields with no wrapper property, so assignments to
		/// them take no lock and attach no handler.
		/// </summary>
		private System.Windows.Forms.TextBox _txtOverrideValue;
		private System.Windows.Forms.CheckBox _chkOverridePrice;
		private System.Windows.Forms.CheckBox _chkBundle;
		private System.Windows.Forms.CheckBox _chkConsolidate;
		private System.Windows.Forms.Label _lblFilterWorkOrder;
		private System.Windows.Forms.ComboBox _cmbFilterWO;
		private System.Windows.Forms.Label _lblFilterBom;
		private System.Windows.Forms.ComboBox _cmbFilterBOM;
		private System.Windows.Forms.GroupBox _FramReportGeneralSetting;
		private System.Windows.Forms.Button _cmdEditTemplate;
		private System.Windows.Forms.Label _lblTemplateReady;
		private System.Windows.Forms.Panel __PicWiz_3;
		private System.Windows.Forms.CheckBox _chkSonsBreak;
		private System.Windows.Forms.TextBox _txtIndent;
		private System.Windows.Forms.CheckBox _chkHeader;
		private System.Windows.Forms.CheckBox _chkSheetBreak;
		private System.Windows.Forms.CheckBox _chkPageBreak;
		private System.Windows.Forms.CheckBox _chkSubTotal;
		private UDIndent _UDIndent;
		private System.Windows.Forms.Label _lblIndentation;
		private System.Windows.Forms.Label _lblType;
		private System.Windows.Forms.ComboBox _cmbType;
		private System.Windows.Forms.GroupBox _framOptions;
		private System.Windows.Forms.Button _cmdAddToSelGroup;
		private System.Windows.Forms.Button _cmdAddToOptGroup;
		private System.Windows.Forms.Button _cmdRemoveAllGroups;
		private System.Windows.Forms.ListBox _lstOptionalGrouping;
		private System.Windows.Forms.ListBox _lstSelectedGrouping;
		private UDGrouping _UDGrouping;
		private System.Windows.Forms.Label _lblGrouping;
		private System.Windows.Forms.Label _lblOptionalGrouping;
		private System.Windows.Forms.Label _lblSelectedGrouping;
		private System.Windows.Forms.Panel __PicWiz_2;
		private System.Windows.Forms.ComboBox _cmbFieldGroups;
		private System.Windows.Forms.Button _cmdAddToSelected;
		private System.Windows.Forms.Button _cmdAddToOptional;
		private System.Windows.Forms.Button _cmdRemoveAllSelected;
		private System.Windows.Forms.ListBox _lstOptionalFields;
		private System.Windows.Forms.ListBox _lstSelectedFields;
		private UDUpFields _UpFields;
		private System.Windows.Forms.Label _lblFieldGroups;
		private System.Windows.Forms.Label _Label4;
		private System.Windows.Forms.Label _Label3;
		private System.Windows.Forms.Label _Label2;
		private System.Windows.Forms.Label _lblSelectReport;
		private System.Windows.Forms.Panel __PicWiz_1;
		private System.Windows.Forms.TextBox _txtExistingTemplate;
		private System.Windows.Forms.Button _cmdBrowseExistingTemplate;
		private System.Windows.Forms.Label _lblExistingTemplate;
		private System.Windows.Forms.GroupBox _Frame2;
		private System.Windows.Forms.Button _cmdBrowseNewTemplateName;
		private System.Windows.Forms.Button _cmdBrowseCopyTemplate;
		private System.Windows.Forms.TextBox _txtCopyTemplate;
		private System.Windows.Forms.TextBox _txtNewTemplateName;
		private System.Windows.Forms.Label _lblCopyTemplate;
		private System.Windows.Forms.Label _lblNewTemplateName;
		private System.Windows.Forms.GroupBox _Frame1;
		private System.Windows.Forms.RadioButton _optEditReport;
		private System.Windows.Forms.RadioButton _optNewReport;
		private System.Windows.Forms.Label _lblNewOrEdit;
		private System.Windows.Forms.Panel __PicWiz_0;
		/// <summary>
		/// VB6 compatibility control arrays from the Microsoft.VisualBasic library group the
		/// numbered panels, buttons and labels so code can reach each one by an index.
		/// </summary>
		private Microsoft.VisualBasic.Compatibility.VB6.PanelArray _PicWiz;
		private Microsoft.VisualBasic.Compatibility.VB6.ButtonArray _cmdNav;
		private Microsoft.VisualBasic.Compatibility.VB6.LabelArray _lnNav;
		#endregion 
		private bool m_AfterInit;
		private short HelpContxt;
		private string m_NewFilePath;
		/// <summary>
		/// Four steps, the same count as the __PicWiz_0 to __PicWiz_3 panels and the STEP_0 to
		/// STEP_3 constants.
		/// </summary>
		private const short NUM_STEPS = 4;
		private const short RES_ERROR_MSG = 30000;
		private const short HELP_BASE = 1000;
		/// <summary>
		/// Button numbers run 0 to 4, the same range as the five _cmdNav_ buttons.
		/// </summary>
		private const short BTN_HELP = 0;
		private const short BTN_CANCEL = 1;
		private const short BTN_BACK = 2;
		private const short BTN_NEXT = 3;
		private const short BTN_FINISH = 4;
		private const short STEP_0 = 0;
		private const short STEP_1 = 1;
		private const short STEP_2 = 2;
		private const short STEP_3 = 3;
		/// <summary>
		/// Direction codes: 0 for none, 1 for back, 2 for next.
		/// </summary>
		private const short DIR_NONE = 0;
		private const short DIR_BACK = 1;
		private const short DIR_NEXT = 2;
		private string ctrlHoverIndex;
		/// <summary>
		/// Holds the wizard step as a short; the step constants name the values 0 to 3 for it.
		/// </summary>
		private short mnCurStep;
		private bool mbFinishOK;
	}
}
