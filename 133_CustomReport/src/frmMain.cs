using CustomReport;
using ElterixEvent;
using ElterixOnlineHelpNET;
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
			// The constructor subscribes to the form's own KeyDown, Load and FormClosed events
			// before InitializeComponent runs. That way the handlers are attached before any
			// designer code can raise these events.
			KeyDown += frmMain_KeyDown;
			Load += frmMain_Load;
			FormClosed += frmMain_FormClosed;
			// "-1" marks that no control is being hovered yet. It is a string, so any check
			// against it must compare the text "-1", not a number.
			ctrlHoverIndex = "-1";
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		//Form overrides dispose to clean up the component list.
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Child components are released only on an explicit Dispose. During finalization
			// (Disposing false), only the base class cleans up.
			if (Disposing)
			{
				if ((components != null))
				{
					components.Dispose();
				}
			}
			// The base call must run on both paths so the form's own handle and resources are
			// always released.
			base.Dispose(Disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTip1;
		public System.Windows.Forms.OpenFileDialog dlgBrowseTemplateOpen;
		public System.Windows.Forms.SaveFileDialog dlgBrowseTemplateSave;
		private System.Windows.Forms.Button withEventsField__cmdNav_0;
		/// <summary>
		/// Each button stored here becomes a slot of the cmdNav array. The BTN_ constants index
		/// these slots.
		/// </summary>
		public virtual System.Windows.Forms.Button _cmdNav_0
		{
			get { return withEventsField__cmdNav_0; }
		   // The Synchronized setter locks the whole form instance while the field is swapped, so
		   // concurrent assignments of controls are serialized.
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField__cmdNav_0 = value; }
		}
		private System.Windows.Forms.Button withEventsField__cmdNav_1;
		public virtual System.Windows.Forms.Button _cmdNav_1
		{
			get { return withEventsField__cmdNav_1; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField__cmdNav_1 = value; }
		}
		private System.Windows.Forms.Button withEventsField__cmdNav_2;
		public virtual System.Windows.Forms.Button _cmdNav_2
		{
			get { return withEventsField__cmdNav_2; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField__cmdNav_2 = value; }
		}
		private System.Windows.Forms.Button withEventsField__cmdNav_3;
		public virtual System.Windows.Forms.Button _cmdNav_3
		{
			get { return withEventsField__cmdNav_3; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField__cmdNav_3 = value; }
		}
		private System.Windows.Forms.Button withEventsField__cmdNav_4;
		public virtual System.Windows.Forms.Button _cmdNav_4
		{
			get { return withEventsField__cmdNav_4; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField__cmdNav_4 = value; }
		}
		/// <summary>
		/// These labels are slots of the lnNav label array.
		/// </summary>
		private System.Windows.Forms.Label withEventsField__lnNav_0;
		public virtual System.Windows.Forms.Label _lnNav_0
		{
			get { return withEventsField__lnNav_0; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField__lnNav_0 = value; }
		}
		private System.Windows.Forms.Label withEventsField__lnNav_1;
		public virtual System.Windows.Forms.Label _lnNav_1
		{
			get { return withEventsField__lnNav_1; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField__lnNav_1 = value; }
		}
		private System.Windows.Forms.Panel withEventsField_picNav;
		public virtual System.Windows.Forms.Panel picNav
		{
			get { return withEventsField_picNav; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField_picNav = value; }
		}
		private System.Windows.Forms.PictureBox withEventsField_Picture1;
		public virtual System.Windows.Forms.PictureBox Picture1
		{
			get { return withEventsField_Picture1; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField_Picture1 = value; }
		}
		private System.Windows.Forms.CheckBox withEventsField_chkCreateMenu;
		public virtual System.Windows.Forms.CheckBox chkCreateMenu
		{
			get { return withEventsField_chkCreateMenu; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// The same delegate instance is used for both removal and addition. Removal only
				// succeeds when it matches the delegate that was attached, so replacing the
				// checkbox never leaves two subscriptions.
				System.EventHandler handler = chkCreateMenu_CheckStateChanged;
				// The handler is detached from the old checkbox first, so a replaced control no
				// longer calls into this form. A null assignment simply clears the field.
				if (withEventsField_chkCreateMenu != null)
				{
					withEventsField_chkCreateMenu.CheckStateChanged -= handler;
				}
				withEventsField_chkCreateMenu = value;
				// The handler is attached only when a non-null checkbox is assigned.
				if (withEventsField_chkCreateMenu != null)
				{
					withEventsField_chkCreateMenu.CheckStateChanged += handler;
				}
			}
		}
		private System.Windows.Forms.TextBox withEventsField_txtMenuOptionName;
		public virtual System.Windows.Forms.TextBox txtMenuOptionName
		{
			get { return withEventsField_txtMenuOptionName; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField_txtMenuOptionName = value; }
		}
		private System.Windows.Forms.GroupBox withEventsField_framMenu;
		public virtual System.Windows.Forms.GroupBox framMenu
		{
			get { return withEventsField_framMenu; }
		   [MethodImpl(MethodImplOptions.Synchronized)]
			set { withEventsField_framMenu = value; }
		}
		private System.Windows.Forms.TextBox withEventsField_txtOverrideValue;
		private System.Windows.Forms.CheckBox withEventsField_chkOverridePrice;
		private System.Windows.Forms.CheckBox withEventsField_chkBundle;
		private System.Windows.Forms.CheckBox withEventsField_chkConsolidate;
		private System.Windows.Forms.Label withEventsField_lblFilterWorkOrder;
		private System.Windows.Forms.ComboBox withEventsField_cmbFilterWO;
		private System.Windows.Forms.Label withEventsField_lblFilterBom;
		private System.Windows.Forms.ComboBox withEventsField_cmbFilterBOM;
		private System.Windows.Forms.GroupBox withEventsField_FramReportGeneralSetting;
		private System.Windows.Forms.Button withEventsField_cmdEditTemplate;
		private System.Windows.Forms.Label withEventsField_lblTemplateReady;
		private System.Windows.Forms.Panel withEventsField__PicWiz_3;
		private System.Windows.Forms.CheckBox withEventsField_chkSonsBreak;
		private System.Windows.Forms.TextBox withEventsField_txtIndent;
		private System.Windows.Forms.CheckBox withEventsField_chkHeader;
		private System.Windows.Forms.CheckBox withEventsField_chkSheetBreak;
		private System.Windows.Forms.CheckBox withEventsField_chkPageBreak;
		private System.Windows.Forms.CheckBox withEventsField_chkSubTotal;
		private UDIndent withEventsField_UDIndent;
		private System.Windows.Forms.Label withEventsField_lblIndentation;
		private System.Windows.Forms.Label withEventsField_lblType;
		private System.Windows.Forms.ComboBox withEventsField_cmbType;
		private System.Windows.Forms.GroupBox withEventsField_framOptions;
		private System.Windows.Forms.Button withEventsField_cmdAddToSelGroup;
		private System.Windows.Forms.Button withEventsField_cmdAddToOptGroup;
		private System.Windows.Forms.Button withEventsField_cmdRemoveAllGroups;
		private System.Windows.Forms.ListBox withEventsField_lstOptionalGrouping;
		private System.Windows.Forms.ListBox withEventsField_lstSelectedGrouping;
		private UDGrouping withEventsField_UDGrouping;
		private System.Windows.Forms.Label withEventsField_lblGrouping;
		private System.Windows.Forms.Label withEventsField_lblOptionalGrouping;
		private System.Windows.Forms.Label withEventsField_lblSelectedGrouping;
		private System.Windows.Forms.Panel withEventsField__PicWiz_2;
		private System.Windows.Forms.ComboBox withEventsField_cmbFieldGroups;
		private System.Windows.Forms.Button withEventsField_cmdAddToSelected;
		private System.Windows.Forms.Button withEventsField_cmdAddToOptional;
		private System.Windows.Forms.Button withEventsField_cmdRemoveAllSelected;
		private System.Windows.Forms.ListBox withEventsField_lstOptionalFields;
		private System.Windows.Forms.ListBox withEventsField_lstSelectedFields;
		private UDUpFields withEventsField_UpFields;
		private System.Windows.Forms.Label withEventsField_lblFieldGroups;
		private System.Windows.Forms.Label withEventsField_Label4;
		private System.Windows.Forms.Label withEventsField_Label3;
		private System.Windows.Forms.Label withEventsField_Label2;
		private System.Windows.Forms.Label withEventsField_lblSelectReport;
		private System.Windows.Forms.Panel withEventsField__PicWiz_1;
		private System.Windows.Forms.TextBox withEventsField_txtExistingTemplate;
		private System.Windows.Forms.Button withEventsField_cmdBrowseExistingTemplate;
		private System.Windows.Forms.Label withEventsField_lblExistingTemplate;
		private System.Windows.Forms.GroupBox withEventsField_Frame2;
		private System.Windows.Forms.Button withEventsField_cmdBrowseNewTemplateName;
		private System.Windows.Forms.Button withEventsField_cmdBrowseCopyTemplate;
		private System.Windows.Forms.TextBox withEventsField_txtCopyTemplate;
		private System.Windows.Forms.TextBox withEventsField_txtNewTemplateName;
		private System.Windows.Forms.Label withEventsField_lblCopyTemplate;
		private System.Windows.Forms.Label withEventsField_lblNewTemplateName;
		private System.Windows.Forms.GroupBox withEventsField_Frame1;
		private System.Windows.Forms.RadioButton withEventsField_optEditReport;
		private System.Windows.Forms.RadioButton withEventsField_optNewReport;
		private System.Windows.Forms.Label withEventsField_lblNewOrEdit;
		private System.Windows.Forms.Panel withEventsField__PicWiz_0;
		/// <summary>
		/// The VB6 compatibility arrays group the wizard panels, nav buttons and nav labels so they
		/// can be addressed by index. PicWiz holds the panels _PicWiz_0 to _PicWiz_3, one per step.
		/// </summary>
		private Microsoft.VisualBasic.Compatibility.VB6.PanelArray withEventsField_PicWiz;
		private Microsoft.VisualBasic.Compatibility.VB6.ButtonArray withEventsField_cmdNav;
		private Microsoft.VisualBasic.Compatibility.VB6.LabelArray withEventsField_lnNav;
		#endregion 
		/// <summary>
		/// Stays false until initialization finishes, so handlers can tell setup activity apart
		/// from user actions.
		/// </summary>
		private bool m_AfterInit;
		private short HelpContxt;
		/// <summary>
		/// Holds the file path chosen for a new template, which is kept separately from the text
		/// boxes.
		/// </summary>
		private string m_NewFilePath;
		/// <summary>
		/// There are four steps, numbered STEP_0 to STEP_3. The last valid step index is therefore
		/// NUM_STEPS - 1 = 3.
		/// </summary>
		private const short NUM_STEPS = 4;
		/// <summary>
		/// Base identifier used for error messages.
		/// </summary>
		private const short RES_ERROR_MSG = 30000;
		/// <summary>
		/// Base value for help context IDs.
		/// </summary>
		private const short HELP_BASE = 1000;
		/// <summary>
		/// These indices follow the slots of the cmdNav array: Help = 0, Cancel = 1, Back = 2, Next
		/// = 3, Finish = 4. If a button is reordered, these values must change with it.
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
		/// Direction of a step change. DIR_NONE means the step is shown without moving forward or
		/// back.
		/// </summary>
		private const short DIR_NONE = 0;
		private const short DIR_BACK = 1;
		private const short DIR_NEXT = 2;
		private string ctrlHoverIndex;
		/// <summary>
		/// The index of the current wizard step. It must stay between STEP_0 and STEP_3 so it can
		/// index PicWiz.
		/// </summary>
		private short mnCurStep;
		/// <summary>
		/// Records whether Finish completed successfully.
		/// </summary>
		private bool mbFinishOK;
	}
}
