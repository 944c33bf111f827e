/*
 * Validates and applies the steps of a four-step report wizard on frmMain. ValidateStep checks the
 * step being left: template paths on step 0, selected fields on step 1 and grouping on step 2. On
 * the first failed rule it shows a message box and returns false. SetStep prepares the step being
 * entered. It reloads data through mdlGeneral only while that step's m_RefreshStep flag is set,
 * then swaps the step pictures and updates the caption and navigation buttons. Editing a template
 * path text box calls InitRefresh, which sets every refresh flag again so later steps reload, and
 * the field and grouping checks read the shared XML in mdlGeneral.xmlDocSelected.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static Microsoft.VisualBasic.Compatibility.VB6.Support;
using ZenraFen;

namespace CustomReport
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Returns true unless a rule for CurrentStep fails. Each failure shows its own message,
        /// sets ret to false and breaks out of the switch, so only the first broken rule is
        /// reported. Direction matters only on step 1, and neither ref argument is assigned here.
        /// Any exception shows a generic message and yields false.
        /// </summary>
        private bool ValidateStep(ref short CurrentStep, [Optional][DefaultParameterValue((short)0)] ref short Direction)
        {
            // The default false is replaced by true at the start of the try block, so only an
            // explicit failure or the catch can turn it off.
            var ret = default(bool);
            var ErrMsg = string.Empty;
            // Resets the Visual Basic Err state before the try, so an error recorded earlier
            // cannot show up here.
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                ret = true;
                switch (CurrentStep)
                {
                    case STEP_0: // choose template
                        {
                            string filePath;
                            if (optNewReport.Checked)
                            {
                                // Starting a new report clears the edited template path first, so
                                // it stays empty even when a later check on this step fails.
                                mdlGeneral.m_EditedTemplatePath = "";
                                string checkPath;
                                FileAttribute fileAttr;
                                // validate that the new template name was filled
                                if (Strings.Trim(txtNewTemplateName.Text) == "")
                                {
                                    // A blank or whitespace-only new name stops here, before any
                                    // path work is done.
                                    Interaction.MsgBox("The new template path does not exist.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }
                                // validate that the base template exists
                                checkPath = txtCopyTemplate.Text;
                                // FileAttribute.Normal asks ValidatePath for a file, not a
                                // directory.
                                fileAttr = FileAttribute.Normal;
                                // ValidatePath takes the path by ref, and whatever checkPath holds
                                // afterwards is written back to the base template box on the next
                                // line.
                                var baseExists = ValidatePath(ref checkPath, ref fileAttr);
                                txtCopyTemplate.Text = checkPath;
                                if (!baseExists)
                                {
                                    Interaction.MsgBox("Base template path does not exist.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }
                                // if only the file name was entered, add the copy template path to it
                                if (Strings.InStr(txtNewTemplateName.Text, "\\") == 0)
                                {
                                    // With no backslash the name is treated as a bare file name
                                    // placed in the base template's folder. For example,
                                    // "MyReport" with base "C:\T\Base.xltx" takes "C:\T" here, and
                                    // the next step appends "MyReport" plus the base extension to
                                    // give "C:\T\MyReport.xltx".
                                    filePath = System.IO.Path.GetDirectoryName(txtCopyTemplate.Text);
                                }
                                else
                                {
                                    // A name that contains a backslash keeps its own folder, and
                                    // only its file part is reused when the full path is rebuilt.
                                    filePath = System.IO.Path.GetDirectoryName(txtNewTemplateName.Text);
                                }
                                // add the target file name
                                filePath = System.IO.Path.Combine(filePath, (System.IO.Path.GetFileName(txtNewTemplateName.Text) + ((Operators.CompareString(System.IO.Path.GetExtension(txtNewTemplateName.Text), "", false) == 0 | Operators.CompareString(System.IO.Path.GetExtension(txtNewTemplateName.Text), ".", false) == 0) ? System.IO.Path.GetExtension(txtCopyTemplate.Text) : "")));
                                // return the file path to the window
                                txtNewTemplateName.Text = filePath;
                                // valid excel template (*.xlt, *.xltx, *.xltm) - check if file exists, and timestamp
                                if (!((Operators.CompareString(System.IO.Path.GetExtension(filePath), ".xlt", false) == 0 | Operators.CompareString(System.IO.Path.GetExtension(filePath), ".xltx", false) == 0) | Operators.CompareString(System.IO.Path.GetExtension(filePath), ".xltm", false) == 0))
                                {
                                    // CompareString with a false text-compare flag is a binary,
                                    // case-sensitive comparison, so only the lower-case .xlt,
                                    // .xltx and .xltm pass; ".XLTX" is rejected.
                                    Interaction.MsgBox("Invalid template file extension.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }
                                // Both sides are upper-cased, so paths that differ only in letter
                                // case count as the same file and are refused.
                                if (Operators.CompareString(Strings.UCase(filePath), Strings.UCase(txtCopyTemplate.Text), false) == 0)
                                {
                                    Interaction.MsgBox("New template path can not be equal to the base template path.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }
                                checkPath = System.IO.Path.GetFileNameWithoutExtension(filePath);
                                // Only the name without folder or extension is checked for
                                // forbidden characters.
                                if (!ValidateFileName(ref checkPath))
                                {
                                    Interaction.MsgBox("A file name cannot contain any of the following characters:" + Constants.vbCrLf + "\\ / : * ? '' < > |", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }
                                // checkPath is reloaded because ValidateFileName took it by ref
                                // and may have changed it.
                                checkPath = System.IO.Path.GetFileNameWithoutExtension(filePath);
                                if (!ValidateFileNameLength(ref checkPath))
                                {
                                    Interaction.MsgBox("The maximum file name length is 30 characters.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }
                                // The folder part of the target must exist as a directory, since
                                // FileAttribute.Directory is passed next; the file itself may
                                // still be missing.
                                checkPath = mdlGeneral.GetPath(ref filePath);
                                fileAttr = FileAttribute.Directory;
                                if (!ValidatePath(ref checkPath, ref fileAttr))
                                {
                                    Interaction.MsgBox("The new template path does not exist.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }
                                // Reset to Normal so the next ValidatePath call tests for an
                                // existing file at the full target path.
                                fileAttr = FileAttribute.Normal;
                                // if the file already exist -> ask permission to override
                                if (ValidatePath(ref filePath, ref fileAttr))
                                {
                                    // Answering Yes leaves ret true and continues to the read-only
                                    // check; answering No fails the step without any further
                                    // message.
                                    if (Interaction.MsgBox(("The selected folder already contains a file named '" + System.IO.Path.GetFileName(filePath) + Constants.vbCrLf + "Would you like to replace the existing file?"), MsgBoxStyle.YesNo | MsgBoxStyle.Question, "Custom Report Wizard") == MsgBoxResult.No)
                                    {
                                        ret = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // validate path entered - first check if an existing template was selected, than check if a template name was entered
                                if (Strings.Trim(txtExistingTemplate.Text) == "")
                                {
                                    // The existing-template option needs a non-blank entry before
                                    // any path is built.
                                    Interaction.MsgBox("The existing template path or file name does not exist.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }

                                // ErrMsg is reused here to hold the PriceTemplatePath setting read
                                // from the XML configuration, not an error text.
                                var configParam = CONFIGURATION_PARAMS.PriceTemplatePath;
                                ErrMsg = mdlGeneral.GetSettingFromXmlConfiguration(ref configParam);

                                // With no backslash, the entry is placed in the folder of the
                                // configured path. For example, "Q4" with a configured path
                                // "D:\P\x.xltx" becomes "D:\P\Q4.xltx".
                                if (Strings.InStr(txtExistingTemplate.Text, "\\") == 0)
                                {
                                    // if only file name entered - merge with the content path from the configuration file
                                    filePath = System.IO.Path.GetDirectoryName(ErrMsg);
                                    // A name with no extension gets ".xltx" appended, so a bare
                                    // name always points to an .xltx template.
                                    filePath = System.IO.Path.Combine(filePath, (System.IO.Path.GetFileName(txtExistingTemplate.Text) + (((Operators.CompareString(System.IO.Path.GetExtension(txtExistingTemplate.Text), "", false) == 0 | Operators.CompareString(System.IO.Path.GetExtension(txtExistingTemplate.Text), ".", false) == 0))? ".xltx" : "")));
                                }
                                else
                                {
                                    // path and filename entered normally - merge with path
                                    filePath = txtExistingTemplate.Text + ((Operators.CompareString(System.IO.Path.GetExtension(txtExistingTemplate.Text), "", false) == 0 | Operators.CompareString(System.IO.Path.GetExtension(txtExistingTemplate.Text), ".", false) == 0)? ".xltx" : "");
                                }
                                // validate template name
                                ErrMsg = System.IO.Path.GetFileNameWithoutExtension(filePath);
                                // ErrMsg is reused once more, now as the bare template name passed
                                // to ValidateFileName.
                                if (!ValidateFileName(ref ErrMsg))
                                {
                                    Interaction.MsgBox("A file name cannot contain any of the following characters:" + Constants.vbCrLf + "\\ / : * ? '' < > |", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    ret = false;
                                    break;
                                }
                                // The template must exist as a regular file; a missing one fails
                                // with the not-found message.
                                var FileAttr = FileAttribute.Normal;
                                // check if the template exists
                                if (!ValidatePath(ref filePath, ref FileAttr))
                                {
                                    ret = false;
                                    Interaction.MsgBox("The existing template path or file name does not exist.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                    break;
                                }
                                else
                                {
                                    // The resolved full path, with any added folder and ".xltx",
                                    // is shown back in the box.
                                    txtExistingTemplate.Text = filePath;
                                }
                            }

                            // reject the read-only template
                            var filePathAttr = FileAttribute.ReadOnly;
                            // Runs for both options once their own checks pass, on the final
                            // filePath: the new target or the resolved existing template. Any
                            // earlier break leaves the switch and skips this check. A read-only
                            // file fails the step.
                            if (ValidateFileAttribute(ref filePath, ref filePathAttr))
                            {
                                ret = false;
                                Interaction.MsgBox("The selected template is a read-only file used by the software and may be overwritten by a future software upgrade. It is recommended that you use this template as a base for a new template and perform all changes on the new template.", MsgBoxStyle.Critical, "Custom Report Wizard");
                            }
                            break;
                        }
                    // Field rules run in order: the minimum count, the price column position, a
                    // non-empty field list, then the dependencies between fields. The first
                    // failure ends the step.
                    case STEP_1:
                        {
                            // ============================================================================================
                            // check that the report has enough fields and that the price field is the last one
                            if (lstSelectedFields.Items.Count < 2 & Direction == DIR_NEXT)
                            {
                                // The two-field minimum applies only when moving with DIR_NEXT, so
                                // going back with fewer fields is allowed. The & operator here
                                // evaluates both sides.
                                ret = false;
                                Interaction.MsgBox("The report should have at least two fields.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                break;
                            }
                            // On failure ValidateFieldsPos puts the display name of the misplaced
                            // price field into ErrMsg, and that name begins the message.
                            if (!ValidateFieldsPos(ref ErrMsg))
                            {
                                ret = false;
                                Interaction.MsgBox(ErrMsg + " field should always be the last column.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                break;
                            }
                            // This checks the selected XML field list rather than the list box,
                            // and fails only when it has no fields at all.
                            if (!ValidateFieldsCount())
                            {
                                ret = false;
                                Interaction.MsgBox("The report should have at least two fields.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                break;
                            }
                            // ============================================================================================
                            // check that all related fields are contained
                            // discount + unit/unitfinal/extended/ + quantity
                            if (mdlGeneral.ValidateTotalsExist())
                            {
                                // All dependency rules below run only when ValidateTotalsExist
                                // returns true. ErrMsg serves as the ref field key passed to each
                                // ValidateFieldExist call.
                                ErrMsg = "discount";
                                var boolDiscount = ValidateFieldExist(ref ErrMsg);
                                ErrMsg = "price1";
                                // If discount or price1 is selected, all five fields unitPrice1,
                                // finalPrice1, quantity, price1 and discount must be. The
                                // non-short-circuit & chain calls ValidateFieldExist for each one.
                                // For example, discount chosen without quantity makes boolQuantity
                                // false, which carries through to boolDisc and gives the message.
                                if ((boolDiscount | ValidateFieldExist(ref ErrMsg)))
                                {
                                    ErrMsg = "unitPrice1";
                                    var boolUnit = ValidateFieldExist(ref ErrMsg);
                                    ErrMsg = "finalPrice1";
                                    var boolFinal = (boolUnit & ValidateFieldExist(ref ErrMsg));
                                    ErrMsg = "quantity";
                                    var boolQuantity = (boolFinal & ValidateFieldExist(ref ErrMsg));
                                    ErrMsg = "price1";
                                    var boolPrice = (boolQuantity & ValidateFieldExist(ref ErrMsg));
                                    ErrMsg = "discount";
                                    var boolDisc = (boolPrice & ValidateFieldExist(ref ErrMsg));
                                    if (!boolDisc)
                                    {
                                        // The message lists display names looked up by their
                                        // internal keys through GetFieldDisplayName, with ErrMsg
                                        // reused as the key holder each time.
                                        ret = false;
                                        ErrMsg = "unitPrice1";
                                        var strUnitPrice = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        ErrMsg = "quantity";
                                        var strQuantity = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        ErrMsg = "finalPrice1";
                                        var strFinalPrice = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        ErrMsg = "discount";
                                        var strDiscount = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        ErrMsg = "price1";
                                        var strPrice = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        Interaction.MsgBox("When selecting Total Price or Discount, the following fields must be selected:" + "\r\n" + strUnitPrice + ", " + strQuantity + ", " + strFinalPrice + ", " + strDiscount + " and " + strPrice + ".", MsgBoxStyle.Information, "Custom Report Wizard");
                                        break;
                                    }
                                }
                                // validate that there are the FINAL with UNIT and QUANTITY
                                ErrMsg = "finalPrice1";
                                // finalPrice1 requires both unitPrice1 and quantity. This runs
                                // even when the block above passed.
                                if (ValidateFieldExist(ref ErrMsg))
                                {
                                    ErrMsg = "unitPrice1";
                                    var boolUnit = ValidateFieldExist(ref ErrMsg);
                                    ErrMsg = "quantity";
                                    var boolQuantity = (boolUnit & ValidateFieldExist(ref ErrMsg));
                                    if (!boolQuantity)
                                    {
                                        ret = false;
                                        ErrMsg = "unitPrice1";
                                        var strUnitPrice = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        ErrMsg = "quantity";
                                        var strQuantity = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        Interaction.MsgBox("When selecting Final Price, the following fields must be selected: " + strUnitPrice + ", " + " and " + strQuantity + ".", MsgBoxStyle.Information, "Custom Report Wizard");
                                        break;
                                    }
                                }
                                // validate that there are the EXTENDED with UNIT and QUANTITY
                                ErrMsg = "extendedPrice1";
                                // extendedPrice1 has the same requirement as finalPrice1:
                                // unitPrice1 and quantity must both be selected.
                                if (ValidateFieldExist(ref ErrMsg))
                                {
                                    ErrMsg = "unitPrice1";
                                    var boolUnit = ValidateFieldExist(ref ErrMsg);
                                    ErrMsg = "quantity";
                                    var boolQuantity = (boolUnit & ValidateFieldExist(ref ErrMsg));
                                    if (!boolQuantity)
                                    {
                                        ret = false;
                                        ErrMsg = "unitPrice1";
                                        var strUnitPrice = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        ErrMsg = "quantity";
                                        var strQuantity = mdlGeneral.GetFieldDisplayName(ref ErrMsg);
                                        Interaction.MsgBox("When selecting Extended Price, the following fields must be selected: " + strUnitPrice + ", " + " and " + strQuantity + ".", MsgBoxStyle.Information, "Custom Report Wizard");
                                        break;
                                    }
                                }
                                // validate the MULTI CURRENCY fields
                                ErrMsg = "unitCurrency";
                                // The three multi-currency fields unitCurrency, unitExRate and
                                // unitPriceMultiCurrency must appear together. Each of these three
                                // blocks starts from one field and requires the other two.
                                if (ValidateFieldExist(ref ErrMsg))
                                {
                                    ErrMsg = "unitExRate";
                                    var bUnitEx = ValidateFieldExist(ref ErrMsg);
                                    ErrMsg = "unitPriceMultiCurrency";
                                    if (!(bUnitEx & ValidateFieldExist(ref ErrMsg)))
                                    {
                                        ret = false;
                                        Interaction.MsgBox("When selecting Currency, the following fields must be selected: Exchange Rate and Unit Price By Main Currency.", MsgBoxStyle.Information, "Custom Report Wizard");
                                        break;
                                    }
                                }
                                // Starts from the exchange rate and requires the currency and the
                                // main-currency unit price.
                                ErrMsg = "unitExRate";
                                if (ValidateFieldExist(ref ErrMsg))
                                {
                                    ErrMsg = "unitCurrency";
                                    var bUnit = ValidateFieldExist(ref ErrMsg);
                                    ErrMsg = "unitPriceMultiCurrency";
                                    if (!(bUnit & ValidateFieldExist(ref ErrMsg)))
                                    {
                                        ret = false;
                                        Interaction.MsgBox("When selecting Exchange Rate, the following fields must be selected: Currency and Unit Price By Main Currency.", MsgBoxStyle.Information, "Custom Report Wizard");
                                        break;
                                    }
                                }
                                // This is the last rule of the step, so no break is needed here;
                                // control reaches the break that ends the case.
                                ErrMsg = "unitPriceMultiCurrency";
                                if (ValidateFieldExist(ref ErrMsg))
                                {
                                    ErrMsg = "unitCurrency";
                                    var bUnit = ValidateFieldExist(ref ErrMsg);
                                    ErrMsg = "unitExRate";
                                    if (!(bUnit & ValidateFieldExist(ref ErrMsg)))
                                    {
                                        ret = false;
                                        Interaction.MsgBox("When selecting Unit Price, the following fields must be selected: Currency and Exchange Rate.", MsgBoxStyle.Information, "Custom Report Wizard");
                                    }
                                }
                            }
                            break;
                        }
                    // Group order is checked before sheet breaks, and only the first failure is
                    // shown.
                    case STEP_2: // grouping
                        {
                            if (!ValidateGroupRules())
                            {
                                ret = false;
                                Interaction.MsgBox("'Options' grouping can be only after 'Chassis' grouping.", MsgBoxStyle.Information, "Custom Report Wizard");
                            }
                            else if (!ValidateSheetBreak())
                            {
                                ret = false;
                                Interaction.MsgBox("Only one sheetbreak can be defined at the same time.", MsgBoxStyle.Information, "Custom Report Wizard");
                            }

                            break;
                        }
                    // The report settings step has no rules, so it always validates as true.
                    case STEP_3: // report setting
                        {
                            break;
                        }
                }
            }
            catch (Exception excep)
            {
                // The exception is recorded in the Visual Basic Err state and then cleared after
                // the message. The step fails instead of letting the exception leave the method.
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(excep);
                Interaction.MsgBox("An error occurred while selecting template." + "\r\n" + "Please contact Solbetia® tech support.", MsgBoxStyle.Critical, "Custom Report Wizard");
                ret = false;
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }
            return ret;
        }

        /// <summary>
        /// Prepares nStep before it is shown. Each step from 1 to 3 reloads its data only while its
        /// mdlGeneral.m_RefreshStep flag, at index nStep - 1, is set. ret is never assigned, so
        /// every path returns false. An early return after a failed load skips the picture, caption
        /// and button updates, leaving the old step on screen. nDirection is not read.
        /// </summary>
        private bool SetStep(ref short nStep, ref short nDirection)
        {
            bool ret = default;
            switch (nStep)
            {
                case STEP_0:
                    {
                        break;
                    }

                case STEP_1:
                    {
                        // The flag is cleared only after loading, checking and applying all
                        // succeed, so a failed attempt is retried on the next entry.
                        if (mdlGeneral.m_RefreshStep[0])
                        {
                            var sTplPath = mdlGeneral.GetTemplatePath(true);
                            if (!mdlGeneral.LoadTemplate(ref sTplPath))
                            {
                                Interaction.MsgBox("Unable To Load Template.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                return ret;
                            }
                            // Fails when ValidateTemplate is false or when the base template path
                            // contains "Customized_Only". !(A & !B) equals !A | B, so such a base
                            // path is always refused here.
                            if (!(mdlGeneral.ValidateTemplate() & !mdlGeneral.GetBaseTemplatePath().Contains("Customized_Only")))
                            {
                                Interaction.MsgBox("This template include capabilities not yet supported by the custom report wizard.", MsgBoxStyle.Critical, "Custom Report Wizard");
                                return ret;
                            }
                            // A false result returns without a message of its own and keeps the
                            // refresh flag set.
                            if (!mdlGeneral.SetSelectedFieldsSetting())
                                return ret;
                            mdlGeneral.m_RefreshStep[0] = false;
                        }

                        break;
                    }

                case STEP_2:
                    {
                        // Step 2 uses refresh flag index 1.
                        if (mdlGeneral.m_RefreshStep[1])
                        {
                            mdlGeneral.SetSelectedGroupsSetting();

                            // set indent options
                            if (lstSelectedGrouping.SelectedItems.Count > 0)
                            {
                                var sField = "bomGrouping";
                                var nIndex = lstSelectedGrouping.SelectedIndex;
                                var VarData = Conversions.ToString(lstSelectedGrouping.Items[nIndex]);
                                mdlGeneral.SetGroupAttributes(ref sField, ref VarData);
                                lstSelectedGrouping.Items[nIndex] = VarData;
                            }

                            mdlGeneral.m_RefreshStep[1] = false;
                        }

                        // disable finish button
                        mbFinishOK = false;
                        break;
                    }

                case STEP_3:
                    {
                        if (mdlGeneral.m_RefreshStep[2])
                        {
                            mdlGeneral.SetReportAttributes();
                            mdlGeneral.m_RefreshStep[2] = false;
                        }

                        // Entering the last step is what enables Finish, once SetNavBtns reads
                        // this flag.
                        mbFinishOK = true;
                        break;
                    }
            }

            // manipulate pictures
            PicWiz[nStep].Left = (int)Math.Round(TwipsToPixelsX(3000d));
            if (nStep != mnCurStep)
                PicWiz[mnCurStep].Left = (int)Math.Round(TwipsToPixelsX(-10000d));
            // The caption is set before the buttons are updated for the new step.
            SetCaption(ref nStep);
            SetNavBtns(ref nStep);
            return ret;
        }

        /// <summary>
        /// Records nStep as the current step. Back is off on the first step, Next is off on the
        /// last, and Finish follows mbFinishOK.
        /// </summary>
        private void SetNavBtns(ref short nStep)
        {
            // mnCurStep set here is the value SetStep reads next time to hide the picture that was
            // showing. Help is always enabled.
            mnCurStep = nStep;
            cmdNav[BTN_HELP].Enabled = true;
            if (mnCurStep == STEP_0)
            {
                cmdNav[BTN_BACK].Enabled = false;
                cmdNav[BTN_NEXT].Enabled = true;
            }
            else if (mnCurStep == STEP_3)
            {
                cmdNav[BTN_NEXT].Enabled = false;
                cmdNav[BTN_BACK].Enabled = true;
            }
            else
            {
                cmdNav[BTN_BACK].Enabled = true;
                cmdNav[BTN_NEXT].Enabled = true;
            }

            if (mbFinishOK)
                cmdNav[BTN_FINISH].Enabled = true;
            else
            {
                cmdNav[BTN_FINISH].Enabled = false;
            }
        }

        /// <summary>
        /// Any edit to a template path invalidates the data loaded for every later step.
        /// </summary>
        private void txtCopyTemplate_TextChanged(object eventSender, EventArgs eventArgs)
        {
            InitRefresh();
        }

        private void txtExistingTemplate_TextChanged(object eventSender, EventArgs eventArgs)
        {
            InitRefresh();
        }

        /// <summary>
        /// While mdlGeneral.Mask is set, edits are not passed to SetGroupAttributeValue. Otherwise
        /// the selected grouping's Data is used as the field key and the indent text becomes the
        /// "indent" value.
        /// </summary>
        private void txtIndent_TextChanged(object eventSender, EventArgs eventArgs)
        {
            if (!mdlGeneral.Mask)
            {
                string sAttr;
                TextBox txtBox;
                object VarData;
                var lstBox = lstSelectedGrouping;
                // GetSelectedItem takes the list box by ref, so the possibly replaced reference is
                // stored back into lstSelectedGrouping.
                var sField = mdlGeneral.GetSelectedItem(ref lstBox).Data;
                lstSelectedGrouping = lstBox;
                sAttr = "indent";
                VarData = (txtBox = txtIndent).Text;
                SetGroupAttributeValue(ref sField, ref sAttr, ref VarData);
                // SetGroupAttributeValue may change VarData, and its string form is written back
                // to the indent box.
                txtBox.Text = Conversions.ToString(VarData);
            }
        }

        /// <summary>
        /// KeyAscii is fixed at 13, so the first test only skips an empty box. Otherwise the text
        /// must be numeric, non-negative, whole and at most 100000. For example, "2.5" leaves 0.5
        /// after Int and is refused, "-1" is refused, and "12" passes.
        /// </summary>
        private void txtIndent_Validating(object eventSender, CancelEventArgs eventArgs)
        {
            bool Cancel = eventArgs.Cancel;
            var KeyAscii = 13;
            // An empty box, as before any grouping is chosen, stands for indent 0 and is let pass.
            if (KeyAscii != 13 || txtIndent.Text.Length == 0)
            {
            }
            else if (!Versioned.IsNumeric(txtIndent.Text))
            {
                // Setting Cancel on a Validating event keeps focus in the text box until a valid
                // value is entered.
                Cancel = true;
                Interaction.MsgBox("Illegal value", MsgBoxStyle.Exclamation, "Illegal value");
            }
            else if (Conversions.ToDouble(txtIndent.Text) < 0d | (Conversions.ToDouble(txtIndent.Text) - Conversion.Int(Conversions.ToDouble(txtIndent.Text))) != 0d | Conversions.ToDouble(txtIndent.Text) > 100000d)
            {
                Interaction.MsgBox("The number of identations is between 0 to 100", MsgBoxStyle.Exclamation, "Illegal value");
                Cancel = true;
            }
            else
            {
            }

            // The local Cancel is copied back because the event argument is read into a local at
            // the start.
            eventArgs.Cancel = Cancel;
        }

        private void txtNewTemplateName_TextChanged(object eventSender, EventArgs eventArgs)
        {
            InitRefresh();
        }

        /// <summary>
        /// Unless mdlGeneral.Mask is set, each change writes the box text straight to the
        /// "bomNoPrice" report attribute, with no checks.
        /// </summary>
        private void txtOverrideValue_TextChanged(object eventSender, EventArgs eventArgs)
        {
            if (!mdlGeneral.Mask)
            {
                // set attribute
                string sAttr = "bomNoPrice";
                object VarData = txtOverrideValue.Text;
                SetReportAttribute(ref sAttr, ref VarData);
            }
        }
        /// <summary>
        /// Every "Options" entry after the first position must directly follow "Chassis". For
        /// example, [Chassis, Options] passes and [Model, Options] fails. "Options" at index 0 and
        /// an empty list both pass. The comparisons are binary, so letter case must match exactly.
        /// </summary>
        public bool ValidateGroupRules()
        {
            var returnValue = true;
            short i;
            var loopTo = (short)(lstSelectedGrouping.Items.Count - 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (Conversions.ToBoolean(Operators.AndObject(Operators.CompareObjectEqual(lstSelectedGrouping.Items[i], "Options", false), i > 0)))
                {
                    if (Operators.ConditionalCompareObjectNotEqual(lstSelectedGrouping.Items[i - 1], "Chassis", false))
                    {
                        returnValue = false;
                        break;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Counts bomGrouping children whose sheetBreak attribute equals "1", and fails when more
        /// than one is found. Zero or one passes. A missing bomGrouping node raises an exception,
        /// which returns false.
        /// </summary>
        public bool ValidateSheetBreak()
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                var xmlChildren = mdlGeneral.xmlDocSelected.selectSingleNode("SolbetiaBomParameters/bomGrouping").childNodes;
                short counter = 0;
                foreach (MSXML2.IXMLDOMNode xmlChildrenNode in xmlChildren)
                {
                    if (xmlChildrenNode.attributes.getNamedItem("sheetBreak") != null)
                    {
                        if (Operators.ConditionalCompareObjectEqual(xmlChildrenNode.attributes.getNamedItem("sheetBreak").nodeValue, "1", false))
                            counter = (short)(counter + 1);
                    }
                }

                return Conversions.ToBoolean(Interaction.IIf((counter > 1), false, true));
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                bool argret = false;
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return argret;
            }
        }

        /// <summary>
        /// A child with sonsBreak="1" is allowed only when the child just before it is named
        /// CHASSIS in any case. bBreakOne holds whether the previous child had that name. The first
        /// misplaced sonsBreak returns false at once. Because bBreakTwo is set only on that early
        /// return, a full pass ends with true. A child without a name attribute throws and also
        /// gives false.
        /// </summary>
        public bool ValidateSonsBreak()
        {
            var ret = default(bool);
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                var bBreakOne = default(bool);
                var bBreakTwo = default(bool);
                var xmlNodeChildren = mdlGeneral.xmlDocSelected.selectSingleNode("SolbetiaBomParameters/bomGrouping").childNodes;
                foreach (MSXML2.IXMLDOMNode xmlNodeChild in xmlNodeChildren)
                {
                    if (!bBreakOne)
                        if (xmlNodeChild.attributes.getNamedItem("sonsBreak") != null)
                            if (Operators.ConditionalCompareObjectEqual(xmlNodeChild.attributes.getNamedItem("sonsBreak").nodeValue, "1", false))
                            {
                                bBreakTwo = true;
                                return ret;
                            }
                    bBreakOne = Operators.ConditionalCompareObjectEqual(Strings.UCase(Conversions.ToString(xmlNodeChild.attributes.getNamedItem("name").nodeValue)), "CHASSIS", false);
                }

                ret = !(bBreakOne & bBreakTwo);
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                ret = false;
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            }

            return ret;
        }

        /// <summary>
        /// Checks price1, then finalPrice1, then extendedPrice1. Only the first of these that is
        /// selected must be the last bomFields child, matched on that child's first attribute. For
        /// example, with price1 and finalPrice1 selected and finalPrice1 last, the result is false
        /// with price1's display name. If none of the three is selected, the result is true.
        /// LastField is written only on failure.
        /// </summary>
        public bool ValidateFieldsPos(ref string LastField)
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                var xmlNode = mdlGeneral.xmlDocSelected.selectSingleNode("SolbetiaBomParameters/bomFields");
                var fieldName = "price1";
                // 1. check if the price field was selected
                if ((mdlGeneral.GetID(ref fieldName, ref xmlNode)) != -1)
                {
                    if (Operators.ConditionalCompareObjectEqual(xmlNode.childNodes[xmlNode.childNodes.length - 1].attributes[0].nodeValue, "price1", false))
                    {
                        // 2. check if last item in report is the price field
                        return true;
                    }
                    else
                    {
                        LastField = mdlGeneral.GetFieldDisplayName(ref fieldName);
                        return false;
                    }
                }
                fieldName = "finalPrice1";
                if ((mdlGeneral.GetID(ref fieldName, ref xmlNode)) != -1)
                {
                    if (Operators.ConditionalCompareObjectEqual(xmlNode.childNodes[xmlNode.childNodes.length - 1].attributes[0].nodeValue, "finalPrice1", false))
                    {
                        // 2. check if last item in report is the final price field
                        return true;
                    }
                    else
                    {
                        LastField = mdlGeneral.GetFieldDisplayName(ref fieldName);
                        return false;
                    }
                }
                fieldName = "extendedPrice1";
                if ((mdlGeneral.GetID(ref fieldName, ref xmlNode)) != -1)
                {
                    if (Operators.ConditionalCompareObjectEqual(xmlNode.childNodes[xmlNode.childNodes.length - 1].attributes[0].nodeValue, "extendedPrice1", false))
                    {
                        // 2. check if last item in report is the extended price field
                        return true;
                    }
                    else
                    {
                        LastField = mdlGeneral.GetFieldDisplayName(ref fieldName);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                bool argret = false;
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return argret;
            }
        }

        /// <summary>
        /// Returns true when GetID finds FieldName under bomFields, meaning it does not return -1.
        /// Any exception, such as no selected XML, counts as not found.
        /// </summary>
        public bool ValidateFieldExist(ref string FieldName)
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                var xmlNode = mdlGeneral.xmlDocSelected.selectSingleNode("SolbetiaBomParameters/bomFields");
                if ((mdlGeneral.GetID(ref FieldName, ref xmlNode)) == -1)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                bool argret = false;
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return argret;
            }
        }

        /// <summary>
        /// True when bomFields has at least one child. A missing node throws and yields false.
        /// </summary>
        public bool ValidateFieldsCount()
        {
            Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
            try
            {
                var xmlNode = mdlGeneral.xmlDocSelected.selectSingleNode("SolbetiaBomParameters/bomFields");

                if (xmlNode.childNodes.length < 1)
                    return false;
                else
                    return true;
            }
            catch (Exception ex)
            {
                Microsoft.VisualBasic.CompilerServices.ProjectData.SetProjectError(ex);
                bool argret = false;
                Microsoft.VisualBasic.CompilerServices.ProjectData.ClearProjectError();
                return argret;
            }
        }

        /// <summary>
        /// Sets every m_RefreshStep flag from its lower to its upper bound so each step reloads on
        /// its next SetStep. It also clears both template-created flags. The loop counter is a
        /// byte.
        /// </summary>
        public void InitRefresh()
        {
            byte i;
            var loopTo = (byte)Information.UBound(mdlGeneral.m_RefreshStep, 1);
            for (i = (byte)Information.LBound(mdlGeneral.m_RefreshStep, 1); i <= loopTo; i++)
                mdlGeneral.m_RefreshStep[i] = true;
            mdlGeneral.m_TemplateCreated = false;
            mdlGeneral.m_TemplateBKCreated = false;
        }
    }
}
