using System;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.Compatibility;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows.Forms;
using System.ComponentModel;
using ZenraFen;

namespace CustomReport
{
    public partial class frmMain : System.Windows.Forms.Form
    {

        public virtual TextBox txtOverrideValue
        {
            get { return _txtOverrideValue; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtOverrideValue_TextChanged;
                TextBox temp_txtOverrideValue = _txtOverrideValue;
                if (temp_txtOverrideValue != null)
                    temp_txtOverrideValue.TextChanged -= eventHandler;
                _txtOverrideValue = value;
                temp_txtOverrideValue = _txtOverrideValue;
                if (temp_txtOverrideValue != null)
                    temp_txtOverrideValue.TextChanged += eventHandler;
            }
        }

        public virtual CheckBox chkOverridePrice
        {
            get { return _chkOverridePrice; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkOverridePrice_CheckStateChanged;
                CheckBox temp_chkOverridePrice = _chkOverridePrice;
                if (temp_chkOverridePrice != null)
                    temp_chkOverridePrice.CheckStateChanged -= eventHandler;
                _chkOverridePrice = value;
                temp_chkOverridePrice = _chkOverridePrice;
                if (temp_chkOverridePrice != null)
                    temp_chkOverridePrice.CheckStateChanged += eventHandler;
            }
        }

        public virtual CheckBox chkBundle
        {
            get { return _chkBundle; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkBundle_CheckStateChanged;
                CheckBox temp_chkBundle = _chkBundle;
                if (temp_chkBundle != null)
                    temp_chkBundle.CheckStateChanged -= eventHandler;
                _chkBundle = value;
                temp_chkBundle = _chkBundle;
                if (temp_chkBundle != null)
                    temp_chkBundle.CheckStateChanged += eventHandler;
            }
        }

        public virtual CheckBox chkConsolidate
        {
            get { return _chkConsolidate; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkConsolidate_CheckStateChanged;
                CheckBox temp_chkConsolidate = _chkConsolidate;
                if (temp_chkConsolidate != null)
                    temp_chkConsolidate.CheckStateChanged -= eventHandler;
                _chkConsolidate = value;
                temp_chkConsolidate = _chkConsolidate;
                if (temp_chkConsolidate != null)
                    temp_chkConsolidate.CheckStateChanged += eventHandler;
            }
        }

        public virtual Label lblFilterWorkOrder
        {
            get { return _lblFilterWorkOrder; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblFilterWorkOrder = value;
            }
        }

        public virtual ComboBox cmbFilterWO
        {
            get { return _cmbFilterWO; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmbFilterWO_Change;
                ComboBox temp_cmbFilterWO = _cmbFilterWO;
                if (temp_cmbFilterWO != null)
                    temp_cmbFilterWO.SelectedIndexChanged -= eventHandler;
                _cmbFilterWO = value;
                temp_cmbFilterWO = _cmbFilterWO;
                if (temp_cmbFilterWO != null)
                    temp_cmbFilterWO.SelectedIndexChanged += eventHandler;
            }
        }

        public virtual Label lblFilterBom
        {
            get { return _lblFilterBom; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblFilterBom = value;
            }
        }

        public virtual ComboBox cmbFilterBOM
        {
            get { return _cmbFilterBOM; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmbFilterBOM_Change;
                ComboBox temp_cmbFilterBOM = _cmbFilterBOM;
                if (temp_cmbFilterBOM != null)
                    temp_cmbFilterBOM.SelectedIndexChanged -= eventHandler;
                _cmbFilterBOM = value;
                temp_cmbFilterBOM = _cmbFilterBOM;
                if (temp_cmbFilterBOM != null)
                    temp_cmbFilterBOM.SelectedIndexChanged += eventHandler;
            }
        }

        public virtual GroupBox FramReportGeneralSetting
        {
            get { return _FramReportGeneralSetting; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _FramReportGeneralSetting = value;
            }
        }

        public virtual Button cmdEditTemplate
        {
            get { return _cmdEditTemplate; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdEditTemplate_Click;
                Button temp_cmdEditTemplate = _cmdEditTemplate;
                if (temp_cmdEditTemplate != null)
                    temp_cmdEditTemplate.Click -= eventHandler;
                _cmdEditTemplate = value;
                temp_cmdEditTemplate = _cmdEditTemplate;
                if (temp_cmdEditTemplate != null)
                    temp_cmdEditTemplate.Click += eventHandler;
            }
        }

        public virtual Label lblTemplateReady
        {
            get { return _lblTemplateReady; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblTemplateReady = value;
            }
        }

        public virtual Panel _PicWiz_3
        {
            get { return __PicWiz_3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __PicWiz_3 = value;
            }
        }

        public virtual CheckBox chkSonsBreak
        {
            get { return _chkSonsBreak; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkSonsBreak_CheckStateChanged;
                CheckBox temp_chkSonsBreak = _chkSonsBreak;
                if (temp_chkSonsBreak != null)
                    temp_chkSonsBreak.CheckStateChanged -= eventHandler;
                _chkSonsBreak = value;
                temp_chkSonsBreak = _chkSonsBreak;
                if (temp_chkSonsBreak != null)
                    temp_chkSonsBreak.CheckStateChanged += eventHandler;
            }
        }

        public virtual TextBox txtIndent
        {
            get { return _txtIndent; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtIndent_TextChanged;
                CancelEventHandler cancelEventHandler = txtIndent_Validating;
                TextBox temp_txtIndent = _txtIndent;
                if (temp_txtIndent != null)
                {
                    temp_txtIndent.TextChanged -= eventHandler;
                    temp_txtIndent.Validating -= cancelEventHandler;
                }
                _txtIndent = value;
                temp_txtIndent = _txtIndent;
                if (temp_txtIndent != null)
                {
                    temp_txtIndent.TextChanged += eventHandler;
                    temp_txtIndent.Validating += cancelEventHandler;
                }
            }
        }

        public virtual CheckBox chkHeader
        {
            get { return _chkHeader; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkHeader_CheckStateChanged;
                CheckBox temp_chkHeader = _chkHeader;
                if (temp_chkHeader != null)
                    temp_chkHeader.CheckStateChanged -= eventHandler;
                _chkHeader = value;
                temp_chkHeader = _chkHeader;
                if (temp_chkHeader != null)
                    temp_chkHeader.CheckStateChanged += eventHandler;
            }
        }

        public virtual CheckBox chkSheetBreak
        {
            get { return _chkSheetBreak; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkSheetBreak_CheckStateChanged;
                CheckBox temp_chkSheetBreak = _chkSheetBreak;
                if (temp_chkSheetBreak != null)
                    temp_chkSheetBreak.CheckStateChanged -= eventHandler;
                _chkSheetBreak = value;
                temp_chkSheetBreak = _chkSheetBreak;
                if (temp_chkSheetBreak != null)
                    temp_chkSheetBreak.CheckStateChanged += eventHandler;
            }
        }

        public virtual CheckBox chkPageBreak
        {
            get { return _chkPageBreak; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkPageBreak_CheckStateChanged;
                CheckBox temp_chkPageBreak = _chkPageBreak;
                if (temp_chkPageBreak != null)
                    temp_chkPageBreak.CheckStateChanged -= eventHandler;
                _chkPageBreak = value;
                temp_chkPageBreak = _chkPageBreak;
                if (temp_chkPageBreak != null)
                    temp_chkPageBreak.CheckStateChanged += eventHandler;
            }
        }

        public virtual CheckBox chkSubTotal
        {
            get { return _chkSubTotal; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = chkSubTotal_CheckStateChanged;
                CheckBox temp_chkSubTotal = _chkSubTotal;
                if (temp_chkSubTotal != null)
                    temp_chkSubTotal.CheckStateChanged -= eventHandler;
                _chkSubTotal = value;
                temp_chkSubTotal = _chkSubTotal;
                if (temp_chkSubTotal != null)
                    temp_chkSubTotal.CheckStateChanged += eventHandler;
            }
        }

        public virtual UDIndent UDIndent
        {
            get { return _UDIndent; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _UDIndent = value;
            }
        }

        public virtual Label lblIndentation
        {
            get { return _lblIndentation; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblIndentation = value;
            }
        }

        public virtual Label lblType
        {
            get { return _lblType; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblType = value;
            }
        }

        public virtual ComboBox cmbType
        {
            get { return _cmbType; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmbType_Change;
                ComboBox temp_cmbType = _cmbType;
                if (temp_cmbType != null)
                    temp_cmbType.SelectedIndexChanged -= eventHandler;
                _cmbType = value;
                temp_cmbType = _cmbType;
                if (temp_cmbType != null)
                    temp_cmbType.SelectedIndexChanged += eventHandler;
            }
        }

        public virtual GroupBox framOptions
        {
            get { return _framOptions; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _framOptions = value;
            }
        }

        public virtual Button cmdAddToSelGroup
        {
            get { return _cmdAddToSelGroup; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdAddToSelGroup_Click;
                Button temp_cmdAddToSelGroup = _cmdAddToSelGroup;
                if (temp_cmdAddToSelGroup != null)
                    temp_cmdAddToSelGroup.Click -= eventHandler;
                _cmdAddToSelGroup = value;
                temp_cmdAddToSelGroup = _cmdAddToSelGroup;
                if (temp_cmdAddToSelGroup != null)
                    temp_cmdAddToSelGroup.Click += eventHandler;
            }
        }

        public virtual Button cmdAddToOptGroup
        {
            get { return _cmdAddToOptGroup; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdAddToOptGroup_Click;
                Button temp_cmdAddToOptGroup = _cmdAddToOptGroup;
                if (temp_cmdAddToOptGroup != null)
                    temp_cmdAddToOptGroup.Click -= eventHandler;
                _cmdAddToOptGroup = value;
                temp_cmdAddToOptGroup = _cmdAddToOptGroup;
                if (temp_cmdAddToOptGroup != null)
                    temp_cmdAddToOptGroup.Click += eventHandler;
            }
        }

        public virtual Button cmdRemoveAllGroups
        {
            get { return _cmdRemoveAllGroups; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdRemoveAllGroups_Click;
                Button temp_cmdRemoveAllGroups = _cmdRemoveAllGroups;
                if (temp_cmdRemoveAllGroups != null)
                    temp_cmdRemoveAllGroups.Click -= eventHandler;
                _cmdRemoveAllGroups = value;
                temp_cmdRemoveAllGroups = _cmdRemoveAllGroups;
                if (temp_cmdRemoveAllGroups != null)
                    temp_cmdRemoveAllGroups.Click += eventHandler;
            }
        }

        public virtual ListBox lstOptionalGrouping
        {
            get { return _lstOptionalGrouping; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = lstOptionalGrouping_DoubleClick;
                EventHandler eventHandler1 = lstOptionalGrouping_Enter;
                ListBox temp_lstOptionalGrouping = _lstOptionalGrouping;
                if (temp_lstOptionalGrouping != null)
                {
                    temp_lstOptionalGrouping.DoubleClick -= eventHandler;
                    temp_lstOptionalGrouping.Enter -= eventHandler1;
                }
                _lstOptionalGrouping = value;
                temp_lstOptionalGrouping = _lstOptionalGrouping;
                if (temp_lstOptionalGrouping != null)
                {
                    temp_lstOptionalGrouping.DoubleClick += eventHandler;
                    temp_lstOptionalGrouping.Enter += eventHandler1;
                }
            }
        }

        public virtual ListBox lstSelectedGrouping
        {
            get { return _lstSelectedGrouping; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = lstSelectedGrouping_SelectedIndexChanged;
                EventHandler eventHandler1 = lstSelectedGrouping_DoubleClick;
                EventHandler eventHandler2 = lstSelectedGrouping_Enter;
                ListBox temp_lstSelectedGrouping = _lstSelectedGrouping;
                if (temp_lstSelectedGrouping != null)
                {
                    temp_lstSelectedGrouping.SelectedIndexChanged -= eventHandler;
                    temp_lstSelectedGrouping.DoubleClick -= eventHandler1;
                    temp_lstSelectedGrouping.Enter -= eventHandler2;
                }
                _lstSelectedGrouping = value;
                temp_lstSelectedGrouping = _lstSelectedGrouping;
                if (temp_lstSelectedGrouping != null)
                {
                    temp_lstSelectedGrouping.SelectedIndexChanged += eventHandler;
                    temp_lstSelectedGrouping.DoubleClick += eventHandler1;
                    temp_lstSelectedGrouping.Enter += eventHandler2;
                }
            }
        }

        public virtual UDGrouping UDGrouping
        {
            get { return _UDGrouping; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _UDGrouping = value;
            }
        }

        public virtual Label lblGrouping
        {
            get { return _lblGrouping; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblGrouping = value;
            }
        }

        public virtual Label lblOptionalGrouping
        {
            get { return _lblOptionalGrouping; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblOptionalGrouping = value;
            }
        }

        public virtual Label lblSelectedGrouping
        {
            get { return _lblSelectedGrouping; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblSelectedGrouping = value;
            }
        }

        public virtual Panel _PicWiz_2
        {
            get { return __PicWiz_2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __PicWiz_2 = value;
            }
        }

        public virtual ComboBox cmbFieldGroups
        {
            get { return _cmbFieldGroups; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmbFieldGroups_SelectedIndexChanged;
                ComboBox temp_cmbFieldGroups = _cmbFieldGroups;
                if (temp_cmbFieldGroups != null)
                    temp_cmbFieldGroups.SelectedIndexChanged -= eventHandler;
                _cmbFieldGroups = value;
                temp_cmbFieldGroups = _cmbFieldGroups;
                if (temp_cmbFieldGroups != null)
                    temp_cmbFieldGroups.SelectedIndexChanged += eventHandler;
            }
        }

        public virtual Button cmdAddToSelected
        {
            get { return _cmdAddToSelected; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdAddToSelected_Click;
                Button temp_cmdAddToSelected = _cmdAddToSelected;
                if (temp_cmdAddToSelected != null)
                    temp_cmdAddToSelected.Click -= eventHandler;
                _cmdAddToSelected = value;
                temp_cmdAddToSelected = _cmdAddToSelected;
                if (temp_cmdAddToSelected != null)
                    temp_cmdAddToSelected.Click += eventHandler;
            }
        }

        public virtual Button cmdAddToOptional
        {
            get { return _cmdAddToOptional; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdAddToOptional_Click;
                Button temp_cmdAddToOptional = _cmdAddToOptional;
                if (temp_cmdAddToOptional != null)
                    temp_cmdAddToOptional.Click -= eventHandler;
                _cmdAddToOptional = value;
                temp_cmdAddToOptional = _cmdAddToOptional;
                if (temp_cmdAddToOptional != null)
                    temp_cmdAddToOptional.Click += eventHandler;
            }
        }

        public virtual Button cmdRemoveAllSelected
        {
            get { return _cmdRemoveAllSelected; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdRemoveAllSelected_Click;
                Button temp_cmdRemoveAllSelected = _cmdRemoveAllSelected;
                if (temp_cmdRemoveAllSelected != null)
                    temp_cmdRemoveAllSelected.Click -= eventHandler;
                _cmdRemoveAllSelected = value;
                temp_cmdRemoveAllSelected = _cmdRemoveAllSelected;
                if (temp_cmdRemoveAllSelected != null)
                    temp_cmdRemoveAllSelected.Click += eventHandler;
            }
        }

        public virtual ListBox lstOptionalFields
        {
            get { return _lstOptionalFields; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = lstOptionalFields_DoubleClick;
                EventHandler eventHandler1 = lstOptionalFields_Enter;
                MouseEventHandler mouseEventHandler = lstOptionalFields_MouseMove;
                ListBox temp_lstOptionalFields = _lstOptionalFields;
                if (temp_lstOptionalFields != null)
                {
                    temp_lstOptionalFields.DoubleClick -= eventHandler;
                    temp_lstOptionalFields.Enter -= eventHandler1;
                    temp_lstOptionalFields.MouseMove -= mouseEventHandler;
                }
                _lstOptionalFields = value;
                temp_lstOptionalFields = _lstOptionalFields;
                if (temp_lstOptionalFields != null)
                {
                    temp_lstOptionalFields.DoubleClick += eventHandler;
                    temp_lstOptionalFields.Enter += eventHandler1;
                    temp_lstOptionalFields.MouseMove += mouseEventHandler;
                }
            }
        }

        public virtual ListBox lstSelectedFields
        {
            get { return _lstSelectedFields; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = lstSelectedFields_DoubleClick;
                EventHandler eventHandler1 = lstSelectedFields_Enter;
                ListBox temp_lstSelectedFields = _lstSelectedFields;
                if (temp_lstSelectedFields != null)
                {
                    temp_lstSelectedFields.DoubleClick -= eventHandler;
                    temp_lstSelectedFields.Enter -= eventHandler1;
                }
                _lstSelectedFields = value;
                temp_lstSelectedFields = _lstSelectedFields;
                if (temp_lstSelectedFields != null)
                {
                    temp_lstSelectedFields.DoubleClick += eventHandler;
                    temp_lstSelectedFields.Enter += eventHandler1;
                }
            }
        }

        public virtual UDUpFields UpFields
        {
            get { return _UpFields; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _UpFields = value;
            }
        }

        public virtual Label lblFieldGroups
        {
            get { return _lblFieldGroups; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblFieldGroups = value;
            }
        }

        public virtual Label Label4
        {
            get { return _Label4; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        public virtual Label Label3
        {
            get { return _Label3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        public virtual Label Label2
        {
            get { return _Label2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        public virtual Label lblSelectReport
        {
            get { return _lblSelectReport; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblSelectReport = value;
            }
        }

        public virtual Panel _PicWiz_1
        {
            get { return __PicWiz_1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                __PicWiz_1 = value;
            }
        }

        public virtual TextBox txtExistingTemplate
        {
            get { return _txtExistingTemplate; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtExistingTemplate_TextChanged;
                TextBox temp_txtExistingTemplate = _txtExistingTemplate;
                if (temp_txtExistingTemplate != null)
                    temp_txtExistingTemplate.TextChanged -= eventHandler;
                _txtExistingTemplate = value;
                temp_txtExistingTemplate = _txtExistingTemplate;
                if (temp_txtExistingTemplate != null)
                    temp_txtExistingTemplate.TextChanged += eventHandler;
            }
        }

        public virtual Button cmdBrowseExistingTemplate
        {
            get { return _cmdBrowseExistingTemplate; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdBrowseExistingTemplate_Click;
                Button temp_cmdBrowseExistingTemplate = _cmdBrowseExistingTemplate;
                if (temp_cmdBrowseExistingTemplate != null)
                    temp_cmdBrowseExistingTemplate.Click -= eventHandler;
                _cmdBrowseExistingTemplate = value;
                temp_cmdBrowseExistingTemplate = _cmdBrowseExistingTemplate;
                if (temp_cmdBrowseExistingTemplate != null)
                    temp_cmdBrowseExistingTemplate.Click += eventHandler;
            }
        }

        public virtual Label lblExistingTemplate
        {
            get { return _lblExistingTemplate; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblExistingTemplate = value;
            }
        }

        public virtual GroupBox Frame2
        {
            get { return _Frame2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Frame2 = value;
            }
        }

        public virtual Button cmdBrowseNewTemplateName
        {
            get { return _cmdBrowseNewTemplateName; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdBrowseNewTemplateName_Click;
                Button temp_cmdBrowseNewTemplateName = _cmdBrowseNewTemplateName;
                if (temp_cmdBrowseNewTemplateName != null)
                    temp_cmdBrowseNewTemplateName.Click -= eventHandler;
                _cmdBrowseNewTemplateName = value;
                temp_cmdBrowseNewTemplateName = _cmdBrowseNewTemplateName;
                if (temp_cmdBrowseNewTemplateName != null)
                    temp_cmdBrowseNewTemplateName.Click += eventHandler;
            }
        }

        public virtual Button cmdBrowseCopyTemplate
        {
            get { return _cmdBrowseCopyTemplate; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = cmdBrowseCopyTemplate_Click;
                Button temp_cmdBrowseCopyTemplate = _cmdBrowseCopyTemplate;
                if (temp_cmdBrowseCopyTemplate != null)
                    temp_cmdBrowseCopyTemplate.Click -= eventHandler;
                _cmdBrowseCopyTemplate = value;
                temp_cmdBrowseCopyTemplate = _cmdBrowseCopyTemplate;
                if (temp_cmdBrowseCopyTemplate != null)
                    temp_cmdBrowseCopyTemplate.Click += eventHandler;
            }
        }

        public virtual TextBox txtCopyTemplate
        {
            get { return _txtCopyTemplate; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = txtCopyTemplate_TextChanged;
                TextBox temp_txtCopyTemplate = _txtCopyTemplate;
                if (temp_txtCopyTemplate != null)
                    temp_txtCopyTemplate.TextChanged -= eventHandler;
                _txtCopyTemplate = value;
                temp_txtCopyTemplate = _txtCopyTemplate;
                if (temp_txtCopyTemplate != null)
                    temp_txtCopyTemplate.TextChanged += eventHandler;
            }
        }
    }
}
