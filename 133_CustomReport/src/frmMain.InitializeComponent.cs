/*
 * Builds a fixed-size wizard dialog with four overlapping page panels, a bottom button bar, and
 * the form's Cancel button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Compatibility.VB6;
using Microsoft.VisualBasic.CompilerServices;
using DaldeTix;
using CustomReport;

namespace CustomReport
{
    public partial class frmMain : Form
    {
        #region Form initialization code

        /// <summary>
        /// All four pages share location (200, 8) and size 400×297; the PicWiz and cmdNav arrays
        /// reach each page or button by its SetIndex number.
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.ToolTip1 = new ToolTip(this.components);
            this.picNav = new Panel();
            this._cmdNav_0 = new Button();
            this._cmdNav_1 = new Button();
            this._cmdNav_2 = new Button();
            this._cmdNav_3 = new Button();
            this._cmdNav_4 = new Button();
            this._lnNav_0 = new Label();
            this._lnNav_1 = new Label();
            this.dlgBrowseTemplateOpen = new OpenFileDialog();
            this.dlgBrowseTemplateSave = new SaveFileDialog();
            this.Picture1 = new PictureBox();
            this._PicWiz_3 = new Panel();
            this.framMenu = new GroupBox();
            this.chkCreateMenu = new CheckBox();
            this.txtMenuOptionName = new TextBox();
            this.cmdEditTemplate = new Button();
            this.lblTemplateReady = new Label();
            this.FramReportGeneralSetting = new GroupBox();
            this.txtOverrideValue = new TextBox();
            this.chkBundle = new CheckBox();
            this.chkConsolidate = new CheckBox();
            this.lblFilterWorkOrder = new Label();
            this.cmbFilterWO = new ComboBox();
            this.lblFilterBom = new Label();
            this.cmbFilterBOM = new ComboBox();
            this.chkOverridePrice = new CheckBox();
            this._PicWiz_2 = new Panel();
            this.framOptions = new GroupBox();
            this.chkSonsBreak = new CheckBox();
            this.txtIndent = new TextBox();
            this.chkHeader = new CheckBox();
            this.chkSheetBreak = new CheckBox();
            this.chkPageBreak = new CheckBox();
            this.chkSubTotal = new CheckBox();
            this.UDIndent = new UDIndent();
            this.lblIndentation = new Label();
            this.lblType = new Label();
            this.cmbType = new ComboBox();
            this.cmdAddToSelGroup = new Button();
            this.cmdAddToOptGroup = new Button();
            this.cmdRemoveAllGroups = new Button();
            this.lstOptionalGrouping = new ListBox();
            this.UDGrouping = new UDGrouping();
            this.lblOptionalGrouping = new Label();
            this.lblSelectedGrouping = new Label();
            this.lstSelectedGrouping = new ListBox();
            this.lblGrouping = new Label();
            this._PicWiz_1 = new Panel();
            this.cmbFieldGroups = new ComboBox();
            this.cmdAddToSelected = new Button();
            this.cmdAddToOptional = new Button();
            this.cmdRemoveAllSelected = new Button();
            this.lstOptionalFields = new ListBox();
            this.lstSelectedFields = new ListBox();
            this.UpFields = new UDUpFields();
            this.lblFieldGroups = new Label();
            this.Label4 = new Label();
            this.Label3 = new Label();
            this.Label2 = new Label();
            this.lblSelectReport = new Label();
            this._PicWiz_0 = new Panel();
            this.Frame2 = new GroupBox();
            this.txtExistingTemplate = new TextBox();
            this.cmdBrowseExistingTemplate = new Button();
            this.lblExistingTemplate = new Label();
            this.optEditReport = new RadioButton();
            this.optNewReport = new RadioButton();
            this.Frame1 = new GroupBox();
            this.cmdBrowseNewTemplateName = new Button();
            this.cmdBrowseCopyTemplate = new Button();
            this.txtNewTemplateName = new TextBox();
            this.lblCopyTemplate = new Label();
            this.lblNewTemplateName = new Label();
            this.txtCopyTemplate = new TextBox();
            this.lblNewOrEdit = new Label();
            this.PicWiz = new Microsoft.VisualBasic.Compatibility.VB6.PanelArray(this.components);
            this.cmdNav = new Microsoft.VisualBasic.Compatibility.VB6.ButtonArray(this.components);
            this.lnNav = new Microsoft.VisualBasic.Compatibility.VB6.LabelArray(this.components);
            this.picNav.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.Picture1).BeginInit();
            this._PicWiz_3.SuspendLayout();
            this.framMenu.SuspendLayout();
            this.FramReportGeneralSetting.SuspendLayout();
            this._PicWiz_2.SuspendLayout();
            this.framOptions.SuspendLayout();
            this._PicWiz_1.SuspendLayout();
            this._PicWiz_0.SuspendLayout();
            this.Frame2.SuspendLayout();
            this.Frame1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.PicWiz).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdNav).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lnNav).BeginInit();
            this.SuspendLayout();
            //
            //picNav
            //
            this.picNav.BackColor = System.Drawing.SystemColors.Control;
            this.picNav.Controls.Add(this._cmdNav_0);
            this.picNav.Controls.Add(this._cmdNav_1);
            this.picNav.Controls.Add(this._cmdNav_2);
            this.picNav.Controls.Add(this._cmdNav_3);
            this.picNav.Controls.Add(this._cmdNav_4);
            this.picNav.Controls.Add(this._lnNav_0);
            this.picNav.Controls.Add(this._lnNav_1);
            this.picNav.Cursor = Cursors.Default;
            this.picNav.Dock = DockStyle.Bottom;
            this.picNav.ForeColor = System.Drawing.SystemColors.WindowText;
            this.picNav.Location = new System.Drawing.Point(0, 310);
            this.picNav.Name = "picNav";
            this.picNav.RightToLeft = RightToLeft.No;
            this.picNav.Size = new System.Drawing.Size(607, 44);
            this.picNav.TabIndex = 5;
            this.picNav.TabStop = true;
            //
            //_cmdNav_0
            //
            this._cmdNav_0.BackColor = System.Drawing.SystemColors.Control;
            this._cmdNav_0.Cursor = Cursors.Default;
            this._cmdNav_0.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._cmdNav_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdNav.SetIndex(this._cmdNav_0, Conversions.ToShort("0"));
            this._cmdNav_0.Location = new System.Drawing.Point(8, 12);
            this._cmdNav_0.Name = "_cmdNav_0";
            this._cmdNav_0.RightToLeft = RightToLeft.No;
            this._cmdNav_0.Size = new System.Drawing.Size(73, 24);
            this._cmdNav_0.TabIndex = 10;
            this._cmdNav_0.Tag = "100";
            this._cmdNav_0.Text = "Help";
            this._cmdNav_0.UseVisualStyleBackColor = false;
            //
            //_cmdNav_1
            //
            this._cmdNav_1.BackColor = System.Drawing.SystemColors.Control;
            this._cmdNav_1.Cursor = Cursors.Default;
            this._cmdNav_1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cmdNav_1.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._cmdNav_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdNav.SetIndex(this._cmdNav_1, Conversions.ToShort("1"));
            this._cmdNav_1.Location = new System.Drawing.Point(527, 12);
            this._cmdNav_1.Name = "_cmdNav_1";
            this._cmdNav_1.RightToLeft = RightToLeft.No;
            this._cmdNav_1.Size = new System.Drawing.Size(73, 24);
            this._cmdNav_1.TabIndex = 9;
            this._cmdNav_1.Tag = "101";
            this._cmdNav_1.Text = "Cancel";
            this._cmdNav_1.UseVisualStyleBackColor = false;
            //
            //_cmdNav_2
            //
            this._cmdNav_2.BackColor = System.Drawing.SystemColors.Control;
            this._cmdNav_2.Cursor = Cursors.Default;
            this._cmdNav_2.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._cmdNav_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdNav.SetIndex(this._cmdNav_2, Conversions.ToShort("2"));
            this._cmdNav_2.Location = new System.Drawing.Point(291, 12);
            this._cmdNav_2.Name = "_cmdNav_2";
            this._cmdNav_2.RightToLeft = RightToLeft.No;
            this._cmdNav_2.Size = new System.Drawing.Size(73, 24);
            this._cmdNav_2.TabIndex = 8;
            this._cmdNav_2.Tag = "102";
            this._cmdNav_2.Text = "< &Back";
            this._cmdNav_2.UseVisualStyleBackColor = false;
            //
            //_cmdNav_3
            //
            this._cmdNav_3.BackColor = System.Drawing.SystemColors.Control;
            this._cmdNav_3.Cursor = Cursors.Default;
            this._cmdNav_3.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._cmdNav_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdNav.SetIndex(this._cmdNav_3, Conversions.ToShort("3"));
            this._cmdNav_3.Location = new System.Drawing.Point(370, 12);
            this._cmdNav_3.Name = "_cmdNav_3";
            this._cmdNav_3.RightToLeft = RightToLeft.No;
            this._cmdNav_3.Size = new System.Drawing.Size(73, 24);
            this._cmdNav_3.TabIndex = 7;
            this._cmdNav_3.Tag = "103";
            this._cmdNav_3.Text = "&Next >";
            this._cmdNav_3.UseVisualStyleBackColor = false;
            //
            //_cmdNav_4
            //
            this._cmdNav_4.BackColor = System.Drawing.SystemColors.Control;
            this._cmdNav_4.Cursor = Cursors.Default;
            this._cmdNav_4.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._cmdNav_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdNav.SetIndex(this._cmdNav_4, Conversions.ToShort("4"));
            this._cmdNav_4.Location = new System.Drawing.Point(448, 12);
            this._cmdNav_4.Name = "_cmdNav_4";
            this._cmdNav_4.RightToLeft = RightToLeft.No;
            this._cmdNav_4.Size = new System.Drawing.Size(73, 24);
            this._cmdNav_4.TabIndex = 6;
            this._cmdNav_4.Tag = "104";
            this._cmdNav_4.Text = "&Finish";
            this._cmdNav_4.UseVisualStyleBackColor = false;
            //
            //_lnNav_0
            //
            this._lnNav_0.BackColor = Color.White;
            this.lnNav.SetIndex(this._lnNav_0, Conversions.ToShort("0"));
            this._lnNav_0.Location = new System.Drawing.Point(8, 2);
            this._lnNav_0.Name = "_lnNav_0";
            this._lnNav_0.Size = new System.Drawing.Size(593, 1);
            this._lnNav_0.TabIndex = 11;
            //
            //_lnNav_1
            //
            this._lnNav_1.BackColor = Color.FromArgb(128, 128, 128);
            this.lnNav.SetIndex(this._lnNav_1, Conversions.ToShort("1"));
            this._lnNav_1.Location = new System.Drawing.Point(8, 0);
            this._lnNav_1.Name = "_lnNav_1";
            this._lnNav_1.Size = new System.Drawing.Size(593, 1);
            this._lnNav_1.TabIndex = 12;
            //
            //Picture1
            //
            this.Picture1.BackColor = System.Drawing.SystemColors.Control;
            this.Picture1.BorderStyle = BorderStyle.Fixed3D;
            this.Picture1.Cursor = Cursors.Default;
            this.Picture1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Picture1.Image = (Image)resources.GetObject("Picture1.Image");
            this.Picture1.Location = new System.Drawing.Point(8, 8);
            this.Picture1.Name = "Picture1";
            this.Picture1.RightToLeft = RightToLeft.No;
            this.Picture1.Size = new System.Drawing.Size(182, 297);
            this.Picture1.TabIndex = 2;
            this.Picture1.TabStop = false;
            //
            //_PicWiz_3
            //
            this._PicWiz_3.BackColor = System.Drawing.SystemColors.Control;
            this._PicWiz_3.BorderStyle = BorderStyle.Fixed3D;
            this._PicWiz_3.Controls.Add(this.framMenu);
            this._PicWiz_3.Controls.Add(this.cmdEditTemplate);
            this._PicWiz_3.Controls.Add(this.lblTemplateReady);
            this._PicWiz_3.Controls.Add(this.FramReportGeneralSetting);
            this._PicWiz_3.Cursor = Cursors.Default;
            this._PicWiz_3.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._PicWiz_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PicWiz.SetIndex(this._PicWiz_3, Conversions.ToShort("3"));
            this._PicWiz_3.Location = new System.Drawing.Point(200, 8);
            this._PicWiz_3.Name = "_PicWiz_3";
            this._PicWiz_3.RightToLeft = RightToLeft.No;
            this._PicWiz_3.Size = new System.Drawing.Size(400, 297);
            this._PicWiz_3.TabIndex = 4;
            this._PicWiz_3.TabStop = true;
            //
            //framMenu
            //
            this.framMenu.BackColor = System.Drawing.SystemColors.Control;
            this.framMenu.Controls.Add(this.chkCreateMenu);
            this.framMenu.Controls.Add(this.txtMenuOptionName);
            this.framMenu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.framMenu.Location = new System.Drawing.Point(19, 200);
            this.framMenu.Name = "framMenu";
            this.framMenu.RightToLeft = RightToLeft.No;
            this.framMenu.Size = new System.Drawing.Size(265, 85);
            this.framMenu.TabIndex = 65;
            this.framMenu.TabStop = false;
            this.framMenu.Text = "Menu";
            //
            //chkCreateMenu
            //
            this.chkCreateMenu.BackColor = System.Drawing.SystemColors.Control;
            this.chkCreateMenu.Cursor = Cursors.Default;
            this.chkCreateMenu.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkCreateMenu.Location = new System.Drawing.Point(10, 23);
            this.chkCreateMenu.Name = "chkCreateMenu";
            this.chkCreateMenu.RightToLeft = RightToLeft.No;
            this.chkCreateMenu.Size = new System.Drawing.Size(217, 21);
            this.chkCreateMenu.TabIndex = 67;
            this.chkCreateMenu.Text = "Create menu item.";
            this.chkCreateMenu.UseVisualStyleBackColor = false;
            //
            //txtMenuOptionName
            //
            this.txtMenuOptionName.AcceptsReturn = true;
            this.txtMenuOptionName.BackColor = System.Drawing.SystemColors.Window;
            this.txtMenuOptionName.Cursor = Cursors.IBeam;
            this.txtMenuOptionName.Enabled = false;
            this.txtMenuOptionName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtMenuOptionName.Location = new System.Drawing.Point(32, 46);
            this.txtMenuOptionName.MaxLength = 0;
            this.txtMenuOptionName.Name = "txtMenuOptionName";
            this.txtMenuOptionName.RightToLeft = RightToLeft.No;
            this.txtMenuOptionName.Size = new System.Drawing.Size(212, 20);
            this.txtMenuOptionName.TabIndex = 66;
            //
            //cmdEditTemplate
            //
            this.cmdEditTemplate.BackColor = System.Drawing.SystemColors.Control;
            this.cmdEditTemplate.Cursor = Cursors.Default;
            this.cmdEditTemplate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdEditTemplate.Location = new System.Drawing.Point(19, 167);
            this.cmdEditTemplate.Name = "cmdEditTemplate";
            this.cmdEditTemplate.RightToLeft = RightToLeft.No;
            this.cmdEditTemplate.Size = new System.Drawing.Size(94, 28);
            this.cmdEditTemplate.TabIndex = 32;
            this.cmdEditTemplate.Text = "Edit template...";
            this.cmdEditTemplate.UseVisualStyleBackColor = false;
            //
            //lblTemplateReady
            //
            this.lblTemplateReady.BackColor = System.Drawing.SystemColors.Control;
            this.lblTemplateReady.Cursor = Cursors.Default;
            this.lblTemplateReady.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblTemplateReady.Location = new System.Drawing.Point(19, 131);
            this.lblTemplateReady.Name = "lblTemplateReady";
            this.lblTemplateReady.RightToLeft = RightToLeft.No;
            this.lblTemplateReady.Size = new System.Drawing.Size(365, 33);
            this.lblTemplateReady.TabIndex = 31;
            this.lblTemplateReady.Text = "The report template is now ready. You may now edit the template in order to modif" + "y styles, add logo etc.";
            //
            //FramReportGeneralSetting
            //
            this.FramReportGeneralSetting.BackColor = System.Drawing.SystemColors.Control;
            this.FramReportGeneralSetting.Controls.Add(this.txtOverrideValue);
            this.FramReportGeneralSetting.Controls.Add(this.chkBundle);
            this.FramReportGeneralSetting.Controls.Add(this.chkConsolidate);
            this.FramReportGeneralSetting.Controls.Add(this.lblFilterWorkOrder);
            this.FramReportGeneralSetting.Controls.Add(this.cmbFilterWO);
            this.FramReportGeneralSetting.Controls.Add(this.lblFilterBom);
            this.FramReportGeneralSetting.Controls.Add(this.cmbFilterBOM);
            this.FramReportGeneralSetting.Controls.Add(this.chkOverridePrice);
            this.FramReportGeneralSetting.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FramReportGeneralSetting.Location = new System.Drawing.Point(19, 16);
            this.FramReportGeneralSetting.Name = "FramReportGeneralSetting";
            this.FramReportGeneralSetting.RightToLeft = RightToLeft.No;
            this.FramReportGeneralSetting.Size = new System.Drawing.Size(345, 109);
            this.FramReportGeneralSetting.TabIndex = 38;
            this.FramReportGeneralSetting.TabStop = false;
            this.FramReportGeneralSetting.Text = "General setting";
            //
            //txtOverrideValue
            //
            this.txtOverrideValue.AcceptsReturn = true;
            this.txtOverrideValue.BackColor = System.Drawing.SystemColors.Window;
            this.txtOverrideValue.Cursor = Cursors.IBeam;
            this.txtOverrideValue.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtOverrideValue.Location = new System.Drawing.Point(234, 80);
            this.txtOverrideValue.MaxLength = 0;
            this.txtOverrideValue.Name = "txtOverrideValue";
            this.txtOverrideValue.RightToLeft = RightToLeft.No;
            this.txtOverrideValue.Size = new System.Drawing.Size(90, 20);
            this.txtOverrideValue.TabIndex = 69;
            //
            //chkBundle
            //
            this.chkBundle.BackColor = System.Drawing.SystemColors.Control;
            this.chkBundle.Cursor = Cursors.Default;
            this.chkBundle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkBundle.Location = new System.Drawing.Point(10, 24);
            this.chkBundle.Name = "chkBundle";
            this.chkBundle.RightToLeft = RightToLeft.No;
            this.chkBundle.Size = new System.Drawing.Size(129, 17);
            this.chkBundle.TabIndex = 40;
            this.chkBundle.Text = "Show bundled items";
            this.chkBundle.UseVisualStyleBackColor = false;
            //
            //chkConsolidate
            //
            this.chkConsolidate.BackColor = System.Drawing.SystemColors.Control;
            this.chkConsolidate.Cursor = Cursors.Default;
            this.chkConsolidate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkConsolidate.Location = new System.Drawing.Point(10, 54);
            this.chkConsolidate.Name = "chkConsolidate";
            this.chkConsolidate.RightToLeft = RightToLeft.No;
            this.chkConsolidate.Size = new System.Drawing.Size(113, 17);
            this.chkConsolidate.TabIndex = 39;
            this.chkConsolidate.Text = "Consolidate";
            this.chkConsolidate.UseVisualStyleBackColor = false;
            //
            //lblFilterWorkOrder
            //
            this.lblFilterWorkOrder.BackColor = System.Drawing.SystemColors.Control;
            this.lblFilterWorkOrder.Cursor = Cursors.Default;
            this.lblFilterWorkOrder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFilterWorkOrder.Location = new System.Drawing.Point(148, 24);
            this.lblFilterWorkOrder.Name = "lblFilterWorkOrder";
            this.lblFilterWorkOrder.RightToLeft = RightToLeft.No;
            this.lblFilterWorkOrder.Size = new System.Drawing.Size(105, 25);
            this.lblFilterWorkOrder.TabIndex = 45;
            this.lblFilterWorkOrder.Text = "Filter Work Order:";
            //
            //cmbFilterWO
            //
            this.cmbFilterWO.Location = new System.Drawing.Point(256, 18);
            this.cmbFilterWO.Name = "cmbFilterWO";
            this.cmbFilterWO.Size = new System.Drawing.Size(69, 22);
            this.cmbFilterWO.TabIndex = 44;
            //
            //lblFilterBom
            //
            this.lblFilterBom.BackColor = System.Drawing.SystemColors.Control;
            this.lblFilterBom.Cursor = Cursors.Default;
            this.lblFilterBom.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFilterBom.Location = new System.Drawing.Point(148, 52);
            this.lblFilterBom.Name = "lblFilterBom";
            this.lblFilterBom.RightToLeft = RightToLeft.No;
            this.lblFilterBom.Size = new System.Drawing.Size(94, 17);
            this.lblFilterBom.TabIndex = 43;
            this.lblFilterBom.Text = "Filter BOM:";
            //
            //cmbFilterBOM
            //
            this.cmbFilterBOM.Location = new System.Drawing.Point(256, 49);
            this.cmbFilterBOM.Name = "cmbFilterBOM";
            this.cmbFilterBOM.Size = new System.Drawing.Size(69, 22);
            this.cmbFilterBOM.TabIndex = 42;
            //
            //chkOverridePrice
            //
            this.chkOverridePrice.BackColor = System.Drawing.SystemColors.Control;
            this.chkOverridePrice.Cursor = Cursors.Default;
            this.chkOverridePrice.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkOverridePrice.Location = new System.Drawing.Point(10, 78);
            this.chkOverridePrice.Name = "chkOverridePrice";
            this.chkOverridePrice.RightToLeft = RightToLeft.No;
            this.chkOverridePrice.Size = new System.Drawing.Size(234, 24);
            this.chkOverridePrice.TabIndex = 68;
            this.chkOverridePrice.Text = "Override price for BOM=NO to read:";
            this.chkOverridePrice.UseVisualStyleBackColor = false;
            //
            //_PicWiz_2
            //
            this._PicWiz_2.BackColor = System.Drawing.SystemColors.Control;
            this._PicWiz_2.BorderStyle = BorderStyle.Fixed3D;
            this._PicWiz_2.Controls.Add(this.framOptions);
            this._PicWiz_2.Controls.Add(this.cmdAddToSelGroup);
            this._PicWiz_2.Controls.Add(this.cmdAddToOptGroup);
            this._PicWiz_2.Controls.Add(this.cmdRemoveAllGroups);
            this._PicWiz_2.Controls.Add(this.lstOptionalGrouping);
            this._PicWiz_2.Controls.Add(this.UDGrouping);
            this._PicWiz_2.Controls.Add(this.lblOptionalGrouping);
            this._PicWiz_2.Controls.Add(this.lblSelectedGrouping);
            this._PicWiz_2.Controls.Add(this.lstSelectedGrouping);
            this._PicWiz_2.Controls.Add(this.lblGrouping);
            this._PicWiz_2.Cursor = Cursors.Default;
            this._PicWiz_2.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._PicWiz_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PicWiz.SetIndex(this._PicWiz_2, Conversions.ToShort("2"));
            this._PicWiz_2.Location = new System.Drawing.Point(200, 8);
            this._PicWiz_2.Name = "_PicWiz_2";
            this._PicWiz_2.RightToLeft = RightToLeft.No;
            this._PicWiz_2.Size = new System.Drawing.Size(400, 297);
            this._PicWiz_2.TabIndex = 1;
            //
            //framOptions
            //
            this.framOptions.BackColor = System.Drawing.SystemColors.Control;
            this.framOptions.Controls.Add(this.chkSonsBreak);
            this.framOptions.Controls.Add(this.txtIndent);
            this.framOptions.Controls.Add(this.chkHeader);
            this.framOptions.Controls.Add(this.chkSheetBreak);
            this.framOptions.Controls.Add(this.chkPageBreak);
            this.framOptions.Controls.Add(this.chkSubTotal);
            this.framOptions.Controls.Add(this.UDIndent);
            this.framOptions.Controls.Add(this.lblIndentation);
            this.framOptions.Controls.Add(this.lblType);
            this.framOptions.Controls.Add(this.cmbType);
            this.framOptions.ForeColor = System.Drawing.SystemColors.ControlText;
            this.framOptions.Location = new System.Drawing.Point(16, 199);
            this.framOptions.Name = "framOptions";
            this.framOptions.RightToLeft = RightToLeft.No;
            this.framOptions.Size = new System.Drawing.Size(347, 90);
            this.framOptions.TabIndex = 30;
            this.framOptions.TabStop = false;
            this.framOptions.Text = "Selected group levels options";
            //
            //chkSonsBreak
            //
            this.chkSonsBreak.BackColor = System.Drawing.SystemColors.Control;
            this.chkSonsBreak.Cursor = Cursors.Default;
            this.chkSonsBreak.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSonsBreak.Location = new System.Drawing.Point(16, 62);
            this.chkSonsBreak.Name = "chkSonsBreak";
            this.chkSonsBreak.RightToLeft = RightToLeft.No;
            this.chkSonsBreak.Size = new System.Drawing.Size(97, 17);
            this.chkSonsBreak.TabIndex = 70;
            this.chkSonsBreak.Text = "Sons break";
            this.chkSonsBreak.UseVisualStyleBackColor = false;
            //
            //txtIndent
            //
            this.txtIndent.AcceptsReturn = true;
            this.txtIndent.BackColor = System.Drawing.SystemColors.Window;
            this.txtIndent.Cursor = Cursors.IBeam;
            this.txtIndent.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtIndent.Location = new System.Drawing.Point(280, 45);
            this.txtIndent.MaxLength = 255;
            this.txtIndent.Name = "txtIndent";
            this.txtIndent.RightToLeft = RightToLeft.No;
            this.txtIndent.Size = new System.Drawing.Size(41, 20);
            this.txtIndent.TabIndex = 60;
            //
            //chkHeader
            //
            this.chkHeader.BackColor = System.Drawing.SystemColors.Control;
            this.chkHeader.Cursor = Cursors.Default;
            this.chkHeader.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkHeader.Location = new System.Drawing.Point(112, 40);
            this.chkHeader.Name = "chkHeader";
            this.chkHeader.RightToLeft = RightToLeft.No;
            this.chkHeader.Size = new System.Drawing.Size(73, 17);
            this.chkHeader.TabIndex = 36;
            this.chkHeader.Text = "Header";
            this.chkHeader.UseVisualStyleBackColor = false;
            //
            //chkSheetBreak
            //
            this.chkSheetBreak.BackColor = System.Drawing.SystemColors.Control;
            this.chkSheetBreak.Cursor = Cursors.Default;
            this.chkSheetBreak.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSheetBreak.Location = new System.Drawing.Point(16, 40);
            this.chkSheetBreak.Name = "chkSheetBreak";
            this.chkSheetBreak.RightToLeft = RightToLeft.No;
            this.chkSheetBreak.Size = new System.Drawing.Size(105, 16);
            this.chkSheetBreak.TabIndex = 35;
            this.chkSheetBreak.Text = "Sheet break";
            this.chkSheetBreak.UseVisualStyleBackColor = false;
            //
            //chkPageBreak
            //
            this.chkPageBreak.BackColor = System.Drawing.SystemColors.Control;
            this.chkPageBreak.Cursor = Cursors.Default;
            this.chkPageBreak.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkPageBreak.Location = new System.Drawing.Point(16, 16);
            this.chkPageBreak.Name = "chkPageBreak";
            this.chkPageBreak.RightToLeft = RightToLeft.No;
            this.chkPageBreak.Size = new System.Drawing.Size(90, 17);
            this.chkPageBreak.TabIndex = 34;
            this.chkPageBreak.Text = "Page break";
            this.chkPageBreak.UseVisualStyleBackColor = false;
            //
            //chkSubTotal
            //
            this.chkSubTotal.BackColor = System.Drawing.SystemColors.Control;
            this.chkSubTotal.Cursor = Cursors.Default;
            this.chkSubTotal.ForeColor = System.Drawing.SystemColors.ControlText;
            this.chkSubTotal.Location = new System.Drawing.Point(112, 16);
            this.chkSubTotal.Name = "chkSubTotal";
            this.chkSubTotal.RightToLeft = RightToLeft.No;
            this.chkSubTotal.Size = new System.Drawing.Size(89, 17);
            this.chkSubTotal.TabIndex = 33;
            this.chkSubTotal.Text = "Sub-total line";
            this.chkSubTotal.UseVisualStyleBackColor = false;
            //
            //UDIndent
            //
            this.UDIndent.BackColor = Color.Red;
            this.UDIndent.BorderStyle = BorderStyle.FixedSingle;
            this.UDIndent.Location = new System.Drawing.Point(321, 45);
            this.UDIndent.Name = "UDIndent";
            this.UDIndent.Size = new System.Drawing.Size(17, 20);
            this.UDIndent.TabIndex = 61;
            this.UDIndent.Text = "UDIndent";
            //
            //lblIndentation
            //
            this.lblIndentation.BackColor = System.Drawing.SystemColors.Control;
            this.lblIndentation.Cursor = Cursors.Default;
            this.lblIndentation.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblIndentation.Location = new System.Drawing.Point(201, 48);
            this.lblIndentation.Name = "lblIndentation";
            this.lblIndentation.RightToLeft = RightToLeft.No;
            this.lblIndentation.Size = new System.Drawing.Size(78, 17);
            this.lblIndentation.TabIndex = 62;
            this.lblIndentation.Text = "Indentation:";
            //
            //lblType
            //
            this.lblType.BackColor = System.Drawing.SystemColors.Control;
            this.lblType.Cursor = Cursors.Default;
            this.lblType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblType.Location = new System.Drawing.Point(212, 20);
            this.lblType.Name = "lblType";
            this.lblType.RightToLeft = RightToLeft.No;
            this.lblType.Size = new System.Drawing.Size(38, 17);
            this.lblType.TabIndex = 41;
            this.lblType.Text = "Type:";
            //
            //cmbType
            //
            this.cmbType.Location = new System.Drawing.Point(256, 17);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(83, 22);
            this.cmbType.TabIndex = 37;
            //
            //cmdAddToSelGroup
            //
            this.cmdAddToSelGroup.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAddToSelGroup.Cursor = Cursors.Default;
            this.cmdAddToSelGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAddToSelGroup.Location = new System.Drawing.Point(176, 96);
            this.cmdAddToSelGroup.Name = "cmdAddToSelGroup";
            this.cmdAddToSelGroup.RightToLeft = RightToLeft.No;
            this.cmdAddToSelGroup.Size = new System.Drawing.Size(25, 18);
            this.cmdAddToSelGroup.TabIndex = 25;
            this.cmdAddToSelGroup.Text = ">";
            this.cmdAddToSelGroup.UseVisualStyleBackColor = false;
            //
            //cmdAddToOptGroup
            //
            this.cmdAddToOptGroup.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAddToOptGroup.Cursor = Cursors.Default;
            this.cmdAddToOptGroup.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAddToOptGroup.Location = new System.Drawing.Point(176, 118);
            this.cmdAddToOptGroup.Name = "cmdAddToOptGroup";
            this.cmdAddToOptGroup.RightToLeft = RightToLeft.No;
            this.cmdAddToOptGroup.Size = new System.Drawing.Size(25, 18);
            this.cmdAddToOptGroup.TabIndex = 24;
            this.cmdAddToOptGroup.Text = "<";
            this.cmdAddToOptGroup.UseVisualStyleBackColor = false;
            //
            //cmdRemoveAllGroups
            //
            this.cmdRemoveAllGroups.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRemoveAllGroups.Cursor = Cursors.Default;
            this.cmdRemoveAllGroups.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdRemoveAllGroups.Location = new System.Drawing.Point(176, 140);
            this.cmdRemoveAllGroups.Name = "cmdRemoveAllGroups";
            this.cmdRemoveAllGroups.RightToLeft = RightToLeft.No;
            this.cmdRemoveAllGroups.Size = new System.Drawing.Size(25, 18);
            this.cmdRemoveAllGroups.TabIndex = 23;
            this.cmdRemoveAllGroups.Text = "<<";
            this.cmdRemoveAllGroups.UseVisualStyleBackColor = false;
            //
            //lstOptionalGrouping
            //
            this.lstOptionalGrouping.BackColor = System.Drawing.SystemColors.Window;
            this.lstOptionalGrouping.Cursor = Cursors.Default;
            this.lstOptionalGrouping.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstOptionalGrouping.IntegralHeight = false;
            this.lstOptionalGrouping.ItemHeight = 14;
            this.lstOptionalGrouping.Location = new System.Drawing.Point(16, 60);
            this.lstOptionalGrouping.Name = "lstOptionalGrouping";
            this.lstOptionalGrouping.RightToLeft = RightToLeft.No;
            this.lstOptionalGrouping.Size = new System.Drawing.Size(153, 135);
            this.lstOptionalGrouping.TabIndex = 22;
            //
            //UDGrouping
            //
            this.UDGrouping.BackColor = Color.Red;
            this.UDGrouping.BorderStyle = BorderStyle.FixedSingle;
            this.UDGrouping.Location = new System.Drawing.Point(368, 104);
            this.UDGrouping.Name = "UDGrouping";
            this.UDGrouping.Size = new System.Drawing.Size(16, 20);
            this.UDGrouping.TabIndex = 26;
            this.UDGrouping.Text = "udGrouping";
            //
            //lblOptionalGrouping
            //
            this.lblOptionalGrouping.BackColor = System.Drawing.SystemColors.Control;
            this.lblOptionalGrouping.Cursor = Cursors.Default;
            this.lblOptionalGrouping.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOptionalGrouping.Location = new System.Drawing.Point(16, 40);
            this.lblOptionalGrouping.Name = "lblOptionalGrouping";
            this.lblOptionalGrouping.RightToLeft = RightToLeft.No;
            this.lblOptionalGrouping.Size = new System.Drawing.Size(145, 17);
            this.lblOptionalGrouping.TabIndex = 28;
            this.lblOptionalGrouping.Text = "Optional grouping levels:";
            //
            //lblSelectedGrouping
            //
            this.lblSelectedGrouping.BackColor = System.Drawing.SystemColors.Control;
            this.lblSelectedGrouping.Cursor = Cursors.Default;
            this.lblSelectedGrouping.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSelectedGrouping.Location = new System.Drawing.Point(208, 40);
            this.lblSelectedGrouping.Name = "lblSelectedGrouping";
            this.lblSelectedGrouping.RightToLeft = RightToLeft.No;
            this.lblSelectedGrouping.Size = new System.Drawing.Size(145, 17);
            this.lblSelectedGrouping.TabIndex = 27;
            this.lblSelectedGrouping.Text = "Selected grouping levels:";
            //
            //lstSelectedGrouping
            //
            this.lstSelectedGrouping.BackColor = System.Drawing.SystemColors.Window;
            this.lstSelectedGrouping.Cursor = Cursors.Default;
            this.lstSelectedGrouping.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstSelectedGrouping.IntegralHeight = false;
            this.lstSelectedGrouping.ItemHeight = 14;
            this.lstSelectedGrouping.Location = new System.Drawing.Point(208, 60);
            this.lstSelectedGrouping.Name = "lstSelectedGrouping";
            this.lstSelectedGrouping.RightToLeft = RightToLeft.No;
            this.lstSelectedGrouping.Size = new System.Drawing.Size(153, 135);
            this.lstSelectedGrouping.TabIndex = 21;
            //
            //lblGrouping
            //
            this.lblGrouping.BackColor = System.Drawing.SystemColors.Control;
            this.lblGrouping.Cursor = Cursors.Default;
            this.lblGrouping.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblGrouping.Location = new System.Drawing.Point(16, 16);
            this.lblGrouping.Name = "lblGrouping";
            this.lblGrouping.RightToLeft = RightToLeft.No;
            this.lblGrouping.Size = new System.Drawing.Size(309, 17);
            this.lblGrouping.TabIndex = 29;
            this.lblGrouping.Text = "Define grouping and sort order";
            //
            //_PicWiz_1
            //
            this._PicWiz_1.BackColor = System.Drawing.SystemColors.Control;
            this._PicWiz_1.BorderStyle = BorderStyle.Fixed3D;
            this._PicWiz_1.Controls.Add(this.cmbFieldGroups);
            this._PicWiz_1.Controls.Add(this.cmdAddToSelected);
            this._PicWiz_1.Controls.Add(this.cmdAddToOptional);
            this._PicWiz_1.Controls.Add(this.cmdRemoveAllSelected);
            this._PicWiz_1.Controls.Add(this.lstOptionalFields);
            this._PicWiz_1.Controls.Add(this.lstSelectedFields);
            this._PicWiz_1.Controls.Add(this.UpFields);
            this._PicWiz_1.Controls.Add(this.lblFieldGroups);
            this._PicWiz_1.Controls.Add(this.Label4);
            this._PicWiz_1.Controls.Add(this.Label3);
            this._PicWiz_1.Controls.Add(this.Label2);
            this._PicWiz_1.Controls.Add(this.lblSelectReport);
            this._PicWiz_1.Cursor = Cursors.Default;
            this._PicWiz_1.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._PicWiz_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PicWiz.SetIndex(this._PicWiz_1, Conversions.ToShort("1"));
            this._PicWiz_1.Location = new System.Drawing.Point(200, 8);
            this._PicWiz_1.Name = "_PicWiz_1";
            this._PicWiz_1.RightToLeft = RightToLeft.No;
            this._PicWiz_1.Size = new System.Drawing.Size(400, 297);
            this._PicWiz_1.TabIndex = 0;
            //
            //cmbFieldGroups
            //
            this.cmbFieldGroups.BackColor = System.Drawing.SystemColors.Window;
            this.cmbFieldGroups.Cursor = Cursors.Default;
            this.cmbFieldGroups.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFieldGroups.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbFieldGroups.Location = new System.Drawing.Point(16, 56);
            this.cmbFieldGroups.Name = "cmbFieldGroups";
            this.cmbFieldGroups.RightToLeft = RightToLeft.No;
            this.cmbFieldGroups.Size = new System.Drawing.Size(153, 22);
            this.cmbFieldGroups.Sorted = true;
            this.cmbFieldGroups.TabIndex = 63;
            //
            //cmdAddToSelected
            //
            this.cmdAddToSelected.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAddToSelected.Cursor = Cursors.Default;
            this.cmdAddToSelected.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAddToSelected.Location = new System.Drawing.Point(176, 136);
            this.cmdAddToSelected.Name = "cmdAddToSelected";
            this.cmdAddToSelected.RightToLeft = RightToLeft.No;
            this.cmdAddToSelected.Size = new System.Drawing.Size(25, 18);
            this.cmdAddToSelected.TabIndex = 17;
            this.cmdAddToSelected.Text = ">";
            this.cmdAddToSelected.UseVisualStyleBackColor = false;
            //
            //cmdAddToOptional
            //
            this.cmdAddToOptional.BackColor = System.Drawing.SystemColors.Control;
            this.cmdAddToOptional.Cursor = Cursors.Default;
            this.cmdAddToOptional.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdAddToOptional.Location = new System.Drawing.Point(176, 159);
            this.cmdAddToOptional.Name = "cmdAddToOptional";
            this.cmdAddToOptional.RightToLeft = RightToLeft.No;
            this.cmdAddToOptional.Size = new System.Drawing.Size(25, 18);
            this.cmdAddToOptional.TabIndex = 16;
            this.cmdAddToOptional.Text = "<";
            this.cmdAddToOptional.UseVisualStyleBackColor = false;
            //
            //cmdRemoveAllSelected
            //
            this.cmdRemoveAllSelected.BackColor = System.Drawing.SystemColors.Control;
            this.cmdRemoveAllSelected.Cursor = Cursors.Default;
            this.cmdRemoveAllSelected.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdRemoveAllSelected.Location = new System.Drawing.Point(176, 182);
            this.cmdRemoveAllSelected.Name = "cmdRemoveAllSelected";
            this.cmdRemoveAllSelected.RightToLeft = RightToLeft.No;
            this.cmdRemoveAllSelected.Size = new System.Drawing.Size(25, 18);
            this.cmdRemoveAllSelected.TabIndex = 15;
            this.cmdRemoveAllSelected.Text = "<<";
            this.cmdRemoveAllSelected.UseVisualStyleBackColor = false;
            //
            //lstOptionalFields
            //
            this.lstOptionalFields.BackColor = System.Drawing.SystemColors.Window;
            this.lstOptionalFields.CausesValidation = false;
            this.lstOptionalFields.Cursor = Cursors.Default;
            this.lstOptionalFields.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstOptionalFields.IntegralHeight = false;
            this.lstOptionalFields.ItemHeight = 14;
            this.lstOptionalFields.Items.AddRange(new object[] { "lstOptionalFields" });
            this.lstOptionalFields.Location = new System.Drawing.Point(16, 100);
            this.lstOptionalFields.Name = "lstOptionalFields";
            this.lstOptionalFields.RightToLeft = RightToLeft.No;
            this.lstOptionalFields.Size = new System.Drawing.Size(153, 135);
            this.lstOptionalFields.Sorted = true;
            this.lstOptionalFields.TabIndex = 14;
            //
            //lstSelectedFields
            //
            this.lstSelectedFields.BackColor = System.Drawing.SystemColors.Window;
            this.lstSelectedFields.Cursor = Cursors.Default;
            this.lstSelectedFields.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lstSelectedFields.IntegralHeight = false;
            this.lstSelectedFields.ItemHeight = 14;
            this.lstSelectedFields.Location = new System.Drawing.Point(208, 100);
            this.lstSelectedFields.Name = "lstSelectedFields";
            this.lstSelectedFields.RightToLeft = RightToLeft.No;
            this.lstSelectedFields.Size = new System.Drawing.Size(153, 135);
            this.lstSelectedFields.TabIndex = 13;
            //
            //UpFields
            //
            this.UpFields.BackColor = Color.Red;
            this.UpFields.BorderStyle = BorderStyle.FixedSingle;
            this.UpFields.Location = new System.Drawing.Point(368, 136);
            this.UpFields.Name = "UpFields";
            this.UpFields.Size = new System.Drawing.Size(16, 20);
            this.UpFields.TabIndex = 59;
            this.UpFields.Text = "UpFields";
            //
            //lblFieldGroups
            //
            this.lblFieldGroups.BackColor = System.Drawing.SystemColors.Control;
            this.lblFieldGroups.Cursor = Cursors.Default;
            this.lblFieldGroups.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblFieldGroups.Location = new System.Drawing.Point(16, 40);
            this.lblFieldGroups.Name = "lblFieldGroups";
            this.lblFieldGroups.RightToLeft = RightToLeft.No;
            this.lblFieldGroups.Size = new System.Drawing.Size(97, 17);
            this.lblFieldGroups.TabIndex = 64;
            this.lblFieldGroups.Text = "Field group:";
            //
            //Label4
            //
            this.Label4.BackColor = System.Drawing.SystemColors.Control;
            this.Label4.Cursor = Cursors.Default;
            this.Label4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label4.Location = new System.Drawing.Point(16, 16);
            this.Label4.Name = "Label4";
            this.Label4.RightToLeft = RightToLeft.No;
            this.Label4.Size = new System.Drawing.Size(321, 17);
            this.Label4.TabIndex = 20;
            this.Label4.Text = "Select the fields you would like to display in the report.";
            //
            //Label3
            //
            this.Label3.BackColor = System.Drawing.SystemColors.Control;
            this.Label3.Cursor = Cursors.Default;
            this.Label3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label3.Location = new System.Drawing.Point(16, 84);
            this.Label3.Name = "Label3";
            this.Label3.RightToLeft = RightToLeft.No;
            this.Label3.Size = new System.Drawing.Size(113, 17);
            this.Label3.TabIndex = 19;
            this.Label3.Text = "Optional fields:";
            //
            //Label2
            //
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.Cursor = Cursors.Default;
            this.Label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label2.Location = new System.Drawing.Point(208, 84);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = RightToLeft.No;
            this.Label2.Size = new System.Drawing.Size(97, 17);
            this.Label2.TabIndex = 18;
            this.Label2.Text = "Selected fields:";
            //
            //lblSelectReport
            //
            this.lblSelectReport.BackColor = System.Drawing.SystemColors.Control;
            this.lblSelectReport.Cursor = Cursors.Default;
            this.lblSelectReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblSelectReport.Location = new System.Drawing.Point(0, 0);
            this.lblSelectReport.Name = "lblSelectReport";
            this.lblSelectReport.RightToLeft = RightToLeft.No;
            this.lblSelectReport.Size = new System.Drawing.Size(297, 33);
            this.lblSelectReport.TabIndex = 3;
            //
            //_PicWiz_0
            //
            this._PicWiz_0.BackColor = System.Drawing.SystemColors.Control;
            this._PicWiz_0.BorderStyle = BorderStyle.Fixed3D;
            this._PicWiz_0.Controls.Add(this.Frame2);
            this._PicWiz_0.Controls.Add(this.optEditReport);
            this._PicWiz_0.Controls.Add(this.optNewReport);
            this._PicWiz_0.Controls.Add(this.Frame1);
            this._PicWiz_0.Controls.Add(this.lblNewOrEdit);
            this._PicWiz_0.Cursor = Cursors.Default;
            this._PicWiz_0.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this._PicWiz_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this.PicWiz.SetIndex(this._PicWiz_0, Conversions.ToShort("0"));
            this._PicWiz_0.Location = new System.Drawing.Point(200, 8);
            this._PicWiz_0.Name = "_PicWiz_0";
            this._PicWiz_0.RightToLeft = RightToLeft.No;
            this._PicWiz_0.Size = new System.Drawing.Size(400, 297);
            this._PicWiz_0.TabIndex = 11;
            //
            //Frame2
            //
            this.Frame2.BackColor = System.Drawing.SystemColors.Control;
            this.Frame2.Controls.Add(this.txtExistingTemplate);
            this.Frame2.Controls.Add(this.cmdBrowseExistingTemplate);
            this.Frame2.Controls.Add(this.lblExistingTemplate);
            this.Frame2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame2.Location = new System.Drawing.Point(32, 208);
            this.Frame2.Name = "Frame2";
            this.Frame2.RightToLeft = RightToLeft.No;
            this.Frame2.Size = new System.Drawing.Size(345, 73);
            this.Frame2.TabIndex = 55;
            this.Frame2.TabStop = false;
            //
            //txtExistingTemplate
            //
            this.txtExistingTemplate.AcceptsReturn = true;
            this.txtExistingTemplate.BackColor = System.Drawing.SystemColors.Window;
            this.txtExistingTemplate.Cursor = Cursors.IBeam;
            this.txtExistingTemplate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtExistingTemplate.Location = new System.Drawing.Point(16, 32);
            this.txtExistingTemplate.MaxLength = 0;
            this.txtExistingTemplate.Name = "txtExistingTemplate";
            this.txtExistingTemplate.RightToLeft = RightToLeft.No;
            this.txtExistingTemplate.Size = new System.Drawing.Size(241, 20);
            this.txtExistingTemplate.TabIndex = 57;
            //
            //cmdBrowseExistingTemplate
            //
            this.cmdBrowseExistingTemplate.BackColor = System.Drawing.SystemColors.Control;
            this.cmdBrowseExistingTemplate.Cursor = Cursors.Default;
            this.cmdBrowseExistingTemplate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdBrowseExistingTemplate.Location = new System.Drawing.Point(264, 30);
            this.cmdBrowseExistingTemplate.Name = "cmdBrowseExistingTemplate";
            this.cmdBrowseExistingTemplate.RightToLeft = RightToLeft.No;
            this.cmdBrowseExistingTemplate.Size = new System.Drawing.Size(74, 24);
            this.cmdBrowseExistingTemplate.TabIndex = 56;
            this.cmdBrowseExistingTemplate.Text = "Browse...";
            this.cmdBrowseExistingTemplate.UseVisualStyleBackColor = false;
            //
            //lblExistingTemplate
            //
            this.lblExistingTemplate.BackColor = System.Drawing.SystemColors.Control;
            this.lblExistingTemplate.Cursor = Cursors.Default;
            this.lblExistingTemplate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblExistingTemplate.Location = new System.Drawing.Point(16, 16);
            this.lblExistingTemplate.Name = "lblExistingTemplate";
            this.lblExistingTemplate.RightToLeft = RightToLeft.No;
            this.lblExistingTemplate.Size = new System.Drawing.Size(193, 17);
            this.lblExistingTemplate.TabIndex = 58;
            this.lblExistingTemplate.Text = "Select an existing template from:";
            //
            //optEditReport
            //
            this.optEditReport.BackColor = System.Drawing.SystemColors.Control;
            this.optEditReport.Cursor = Cursors.Default;
            this.optEditReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optEditReport.Location = new System.Drawing.Point(16, 192);
            this.optEditReport.Name = "optEditReport";
            this.optEditReport.RightToLeft = RightToLeft.No;
            this.optEditReport.Size = new System.Drawing.Size(273, 17);
            this.optEditReport.TabIndex = 47;
            this.optEditReport.Text = "Edit an existing report";
            this.optEditReport.UseVisualStyleBackColor = false;
            //
            //optNewReport
            //
            this.optNewReport.BackColor = System.Drawing.SystemColors.Control;
            this.optNewReport.Cursor = Cursors.Default;
            this.optNewReport.ForeColor = System.Drawing.SystemColors.ControlText;
            this.optNewReport.Location = new System.Drawing.Point(16, 40);
            this.optNewReport.Name = "optNewReport";
            this.optNewReport.RightToLeft = RightToLeft.No;
            this.optNewReport.Size = new System.Drawing.Size(281, 25);
            this.optNewReport.TabIndex = 46;
            this.optNewReport.Text = "Create new report";
            this.optNewReport.UseVisualStyleBackColor = false;
            //
            //Frame1
            //
            this.Frame1.BackColor = System.Drawing.SystemColors.Control;
            this.Frame1.Controls.Add(this.cmdBrowseNewTemplateName);
            this.Frame1.Controls.Add(this.cmdBrowseCopyTemplate);
            this.Frame1.Controls.Add(this.txtNewTemplateName);
            this.Frame1.Controls.Add(this.lblCopyTemplate);
            this.Frame1.Controls.Add(this.lblNewTemplateName);
            this.Frame1.Controls.Add(this.txtCopyTemplate);
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(32, 59);
            this.Frame1.Name = "Frame1";
            this.Frame1.RightToLeft = RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(345, 117);
            this.Frame1.TabIndex = 48;
            this.Frame1.TabStop = false;
            //
            //cmdBrowseNewTemplateName
            //
            this.cmdBrowseNewTemplateName.BackColor = System.Drawing.SystemColors.Control;
            this.cmdBrowseNewTemplateName.Cursor = Cursors.Default;
            this.cmdBrowseNewTemplateName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdBrowseNewTemplateName.Location = new System.Drawing.Point(263, 32);
            this.cmdBrowseNewTemplateName.Name = "cmdBrowseNewTemplateName";
            this.cmdBrowseNewTemplateName.RightToLeft = RightToLeft.No;
            this.cmdBrowseNewTemplateName.Size = new System.Drawing.Size(75, 23);
            this.cmdBrowseNewTemplateName.TabIndex = 54;
            this.cmdBrowseNewTemplateName.Text = "Browse...";
            this.cmdBrowseNewTemplateName.UseVisualStyleBackColor = false;
            //
            //cmdBrowseCopyTemplate
            //
            this.cmdBrowseCopyTemplate.BackColor = System.Drawing.SystemColors.Control;
            this.cmdBrowseCopyTemplate.Cursor = Cursors.Default;
            this.cmdBrowseCopyTemplate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmdBrowseCopyTemplate.Location = new System.Drawing.Point(264, 80);
            this.cmdBrowseCopyTemplate.Name = "cmdBrowseCopyTemplate";
            this.cmdBrowseCopyTemplate.RightToLeft = RightToLeft.No;
            this.cmdBrowseCopyTemplate.Size = new System.Drawing.Size(74, 23);
            this.cmdBrowseCopyTemplate.TabIndex = 51;
            this.cmdBrowseCopyTemplate.Text = "Browse...";
            this.cmdBrowseCopyTemplate.UseVisualStyleBackColor = false;
            //
            //txtNewTemplateName
            //
            this.txtNewTemplateName.AcceptsReturn = true;
            this.txtNewTemplateName.BackColor = System.Drawing.SystemColors.Window;
            this.txtNewTemplateName.Cursor = Cursors.IBeam;
            this.txtNewTemplateName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtNewTemplateName.Location = new System.Drawing.Point(16, 32);
            this.txtNewTemplateName.MaxLength = 0;
            this.txtNewTemplateName.Name = "txtNewTemplateName";
            this.txtNewTemplateName.RightToLeft = RightToLeft.No;
            this.txtNewTemplateName.Size = new System.Drawing.Size(241, 20);
            this.txtNewTemplateName.TabIndex = 49;
            //
            //lblCopyTemplate
            //
            this.lblCopyTemplate.BackColor = System.Drawing.SystemColors.Control;
            this.lblCopyTemplate.Cursor = Cursors.Default;
            this.lblCopyTemplate.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblCopyTemplate.Location = new System.Drawing.Point(16, 63);
            this.lblCopyTemplate.Name = "lblCopyTemplate";
            this.lblCopyTemplate.RightToLeft = RightToLeft.No;
            this.lblCopyTemplate.Size = new System.Drawing.Size(189, 17);
            this.lblCopyTemplate.TabIndex = 53;
            this.lblCopyTemplate.Text = "Copy base template from:";
            //
            //lblNewTemplateName
            //
            this.lblNewTemplateName.BackColor = System.Drawing.SystemColors.Control;
            this.lblNewTemplateName.Cursor = Cursors.Default;
            this.lblNewTemplateName.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNewTemplateName.Location = new System.Drawing.Point(16, 16);
            this.lblNewTemplateName.Name = "lblNewTemplateName";
            this.lblNewTemplateName.RightToLeft = RightToLeft.No;
            this.lblNewTemplateName.Size = new System.Drawing.Size(169, 17);
            this.lblNewTemplateName.TabIndex = 52;
            this.lblNewTemplateName.Text = "New template name:";
            //
            //txtCopyTemplate
            //
            this.txtCopyTemplate.AcceptsReturn = true;
            this.txtCopyTemplate.BackColor = System.Drawing.SystemColors.Window;
            this.txtCopyTemplate.Cursor = Cursors.IBeam;
            this.txtCopyTemplate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtCopyTemplate.Location = new System.Drawing.Point(16, 80);
            this.txtCopyTemplate.MaxLength = 0;
            this.txtCopyTemplate.Name = "txtCopyTemplate";
            this.txtCopyTemplate.RightToLeft = RightToLeft.No;
            this.txtCopyTemplate.Size = new System.Drawing.Size(241, 20);
            this.txtCopyTemplate.TabIndex = 50;
            //
            //lblNewOrEdit
            //
            this.lblNewOrEdit.BackColor = System.Drawing.SystemColors.Control;
            this.lblNewOrEdit.Cursor = Cursors.Default;
            this.lblNewOrEdit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblNewOrEdit.Location = new System.Drawing.Point(16, 16);
            this.lblNewOrEdit.Name = "lblNewOrEdit";
            this.lblNewOrEdit.RightToLeft = RightToLeft.No;
            this.lblNewOrEdit.Size = new System.Drawing.Size(385, 17);
            this.lblNewOrEdit.TabIndex = 12;
            this.lblNewOrEdit.Text = "Customize new report or edit an existing one";
            //
            //frmMain
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._cmdNav_1;
            this.ClientSize = new System.Drawing.Size(607, 354);
            this.Controls.Add(this.picNav);
            this.Controls.Add(this.Picture1);
            this.Controls.Add(this._PicWiz_1);
            this.Controls.Add(this._PicWiz_0);
            this.Controls.Add(this._PicWiz_3);
            this.Controls.Add(this._PicWiz_2);
            this.Cursor = Cursors.Default;
            this.Font = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.Location = new System.Drawing.Point(3, 22);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMain";
            this.RightToLeft = RightToLeft.No;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Custom Report Wizard";
            this.picNav.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.Picture1).EndInit();
            this._PicWiz_3.ResumeLayout(false);
            this.framMenu.ResumeLayout(false);
            this.framMenu.PerformLayout();
            this.FramReportGeneralSetting.ResumeLayout(false);
            this.FramReportGeneralSetting.PerformLayout();
            this._PicWiz_2.ResumeLayout(false);
            this.framOptions.ResumeLayout(false);
            this.framOptions.PerformLayout();
            this._PicWiz_1.ResumeLayout(false);
            this._PicWiz_0.ResumeLayout(false);
            this.Frame2.ResumeLayout(false);
            this.Frame2.PerformLayout();
            this.Frame1.ResumeLayout(false);
            this.Frame1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.PicWiz).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.cmdNav).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lnNav).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
