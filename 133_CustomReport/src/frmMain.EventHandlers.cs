/*
 * Event handlers for the report wizard form, which edit the XML report definition held in
 * mdlGeneral.xmlDocSelected as the user works the controls. Report-wide options go onto the root
 * parameters node through SetReportAttribute. Per-group options go onto the grouping entry picked
 * in lstSelectedGrouping through SetGroupAttributeValue. Buttons, double-clicks and drops move
 * fields and groupings between optional and selected lists, and each move is also made in the
 * document through mdlGeneral. Most write-back handlers do nothing while mdlGeneral.Mask is true,
 * and InitMembersRelations must run before the designer controls call back into the form.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CustomReport
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        // Must be called before calling methods in any of the desingers subs
        public void InitMembersRelations()
        {
            // Gives the two spin controls and UpFields a back-reference to this form instance.
            this.UDIndent.frmMain = this;
            UpFields.frmMain = this;
            this.UDGrouping.frmMain = this;
        }

        // used to return to the main menu
        private void cmdCancel_Click()
        {
            // Closing the form raises frmMain_FormClosed, which saves the menu choice and deletes
            // the temp template copy.
            Close();
        }

        /// <summary>
        /// Opens the compiled help file in the application folder, passing command 15 and the
        /// HelpContxt context to mdlRegistery.HtmlHelp.
        /// </summary>
        private void cmdHelp_Click()
        {
            int Flag = 0;
            string HelpCommand = CustomReport.My.MyProject.Application.Info.DirectoryPath + @"\customreport.chm";
            mdlRegistery.HtmlHelp(Flag, ref HelpCommand, 15, HelpContxt);
        }

        private void chkBundle_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            // While mdlGeneral.Mask is true the change is not written to the document.
            if (mdlGeneral.Mask == false)
            {
                string Attribute = "includeBundleItems";

                // Converting the CheckState enum gives its number: Checked becomes 1, Unchecked 0,
                // so includeBundleItems is stored as 1 or 0.
                object AttributeValue = System.Math.Abs(System.Convert.ToInt16(chkBundle.CheckState));
                SetReportAttribute(ref Attribute, ref AttributeValue);
            }
        }

        private void chkConsolidate_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            if (mdlGeneral.Mask == false)
            {
                string Attribute = "noConsolidate";

                // The stored value is inverted. Checked: ToBoolean is true, "== false" is false,
                // ToInt16 gives 0, Abs(-0) is 0. Unchecked: "== false" is true, ToInt16 gives 1,
                // Abs(-1) is 1. So noConsolidate is 1 only when the box is clear.
                object AttributeValue = System.Math.Abs(-System.Convert.ToInt16((System.Convert.ToBoolean(chkConsolidate.CheckState) == false)));

                SetReportAttribute(ref Attribute, ref AttributeValue);
            }
        }
        private void chkCreateMenu_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            // When a menu entry is requested, its name defaults to the file name of the template
            // path, without extension; for example "...\My_Report.xltx" gives "My_Report".
            if (chkCreateMenu.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                txtMenuOptionName.Enabled = true;

                txtMenuOptionName.Text = System.IO.Path.GetFileNameWithoutExtension(mdlGeneral.GetTemplatePath(true));
            }
            else
            {
                txtMenuOptionName.Enabled = false;
            }
        }

        private void chkHeader_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            if (mdlGeneral.Mask == false)
            {
                string Attribute;
                object AttributeValue;
                // GetSelectedItem takes the list by ref, so it works on a local copy that is then
                // assigned back to the control member.
                ListBox groupingList = lstSelectedGrouping;
                mdlGeneral.SelectedItem selectedItem = mdlGeneral.GetSelectedItem(ref groupingList);
                lstSelectedGrouping = groupingList;
                // The attribute goes to the grouping whose display name is selected in
                // lstSelectedGrouping.
                string XMLName = selectedItem.Data;
                Attribute = "noHeader";
                // Same inversion as noConsolidate: noHeader is 1 when the header box is unchecked
                // and 0 when checked.
                AttributeValue = System.Math.Abs(-System.Convert.ToInt16((System.Convert.ToBoolean(chkHeader.CheckState) == false)));


                SetGroupAttributeValue(ref XMLName, ref Attribute, ref AttributeValue);
            }
        }

        private void chkOverridePrice_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            // The override value box can be edited only while the override check box is checked.
            if (chkOverridePrice.CheckState == System.Windows.Forms.CheckState.Checked)
                txtOverrideValue.Enabled = true;
            else
            {
                txtOverrideValue.Enabled = false;
            }
        }

        private void chkPageBreak_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            if (mdlGeneral.Mask == false)
            {
                string Attribute;
                object AttributeValue;
                ListBox groupingList = lstSelectedGrouping;
                mdlGeneral.SelectedItem selectedItem = mdlGeneral.GetSelectedItem(ref groupingList);
                lstSelectedGrouping = groupingList;
                string XMLName = selectedItem.Data;

                Attribute = "pageBreak";

                // pageBreak is 1 when checked and 0 when unchecked.
                AttributeValue = System.Math.Abs(System.Convert.ToInt16(chkPageBreak.CheckState));

                SetGroupAttributeValue(ref XMLName, ref Attribute, ref AttributeValue);
            }
        }

        /// <summary>
        /// Sets an attribute on the grouping entry whose first attribute equals the internal name
        /// found for xmlDisplayName. It walks every child of every bomGrouping node and matches the
        /// first attribute's value, case-sensitively, against the name from mdlGeneral.GetXMLName.
        /// On a match it scans the remaining attributes for AttributeName and overwrites its value.
        /// If none is found, it creates a new attribute node and adds it with setNamedItem. For
        /// example, calling it with "subTotal" and 1 on an entry that already has subTotal="0"
        /// changes that value to 1, while "pageBreak" on an entry without it adds pageBreak="1".
        /// </summary>
        public void SetGroupAttributeValue(ref string xmlDisplayName, ref string AttributeName, ref object AttributeValue)
        {

            MSXML2.IXMLDOMNode objNode;
            MSXML2.IXMLDOMNode objChild;
            MSXML2.IXMLDOMNode newAttr;
            MSXML2.IXMLDOMNodeList oRoot;
            short i;
            string Name;
            bool attExist = false;

            // Every bomGrouping node under the root is visited, not only the first.
            oRoot = mdlGeneral.xmlDocSelected.selectNodes("SolbetiaBomParameters/bomGrouping");

            foreach (MSXML2.IXMLDOMNode objNodeLoopVariable in oRoot)
            {
                objNode = objNodeLoopVariable;

                foreach (MSXML2.IXMLDOMNode objChildLoopVariable in objNode.childNodes)
                {
                    objChild = objChildLoopVariable;

                    string tempRefParam = "bomGrouping";
                    Name = mdlGeneral.GetXMLName(ref tempRefParam, ref xmlDisplayName);
                    if (Operators.ConditionalCompareObjectEqual(objChild.attributes[0].nodeValue, Name, false))
                    {
                        var loopTo = (short)(objChild.attributes.length - 1);
                        // The scan starts at 1 because index 0 holds the attribute that identifies
                        // the group, so the key itself can never be overwritten here.
                        for (i = 1; i <= loopTo; i++)
                        {
                            if (Operators.CompareString(objChild.attributes[i].nodeName, AttributeName, false) == 0)
                            {
                                objChild.attributes[i].nodeValue = RuntimeHelpers.GetObjectValue(AttributeValue);
                                attExist = true;
                                break;
                            }
                        }
                        if (attExist == false)
                        {
                            // A new attribute node is created with an empty namespace URI, and its
                            // value is set as a string.
                            newAttr = (MSXML2.IXMLDOMNode)mdlGeneral.xmlDocSelected.createNode(MSXML2.tagDOMNodeType.NODE_ATTRIBUTE, AttributeName, "");

                            newAttr.nodeValue = Conversions.ToString(AttributeValue);
                            objChild.attributes.setNamedItem(newAttr);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets or creates an attribute on the root SolbetiaBomParameters node. Unlike the group
        /// version it scans from index 0, so any root attribute can be replaced. The root node must
        /// exist, because a null oRoot throws at attributes.
        /// </summary>
        public void SetReportAttribute(ref string AttributeName, ref object AttributeValue)
        {
            MSXML2.IXMLDOMNode oRoot;
            MSXML2.IXMLDOMNode newAttr;
            short i;
            bool attExist = false;

            // The path is relative to the document node, so it selects the top-level parameters
            // element.
            oRoot = mdlGeneral.xmlDocSelected.selectSingleNode("SolbetiaBomParameters");

            // If the node has no attributes, loopTo is -1 and the loop is skipped, so the
            // attribute is created below.
            var loopTo = (short)(oRoot.attributes.length - 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (Operators.CompareString(oRoot.attributes[i].nodeName, AttributeName, false) == 0)
                {
                    oRoot.attributes[i].nodeValue = RuntimeHelpers.GetObjectValue(AttributeValue);
                    attExist = true;
                    break;
                }
            }
            if (attExist == false)
            {
                newAttr = (MSXML2.IXMLDOMNode)mdlGeneral.xmlDocSelected.createNode(MSXML2.tagDOMNodeType.NODE_ATTRIBUTE, AttributeName, "");
                // New attributes get the string form of the value, while existing ones receive the
                // object as it is.
                newAttr.nodeValue = Conversions.ToString(AttributeValue);
                oRoot.attributes.setNamedItem(newAttr);
            }
        }

        private void chkSheetBreak_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            // Writes sheetBreak for the selected group. lstSelectedGrouping_SelectedIndexChanged
            // clears this box for every group after the first, which raises this handler again
            // with value 0 unless Mask is set.
            if (mdlGeneral.Mask == false)
            {
                string Attribute;
                object AttributeValue;
                ListBox groupingList = lstSelectedGrouping;
                mdlGeneral.SelectedItem selectedItem = mdlGeneral.GetSelectedItem(ref groupingList);
                lstSelectedGrouping = groupingList;
                string XMLName = selectedItem.Data;

                Attribute = "sheetBreak";

                AttributeValue = System.Math.Abs(System.Convert.ToInt16(chkSheetBreak.CheckState));

                SetGroupAttributeValue(ref XMLName, ref Attribute, ref AttributeValue);
            }
        }

        private void chkSonsBreak_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            if (mdlGeneral.Mask == false)
            {
                string Attribute;
                object AttributeValue;
                ListBox groupingList = lstSelectedGrouping;
                mdlGeneral.SelectedItem selectedItem = mdlGeneral.GetSelectedItem(ref groupingList);
                lstSelectedGrouping = groupingList;
                string XMLName = selectedItem.Data;

                Attribute = "sonsBreak";

                // sonsBreak is 1 when checked and 0 when unchecked.
                AttributeValue = System.Math.Abs(System.Convert.ToInt16(chkSonsBreak.CheckState));

                SetGroupAttributeValue(ref XMLName, ref Attribute, ref AttributeValue);
            }
        }

        private void chkSubTotal_CheckStateChanged(object eventSender, EventArgs eventArgs)
        {
            if (mdlGeneral.Mask == false)
            {
                string Attribute;
                object AttributeValue;
                ListBox groupingList = lstSelectedGrouping;
                mdlGeneral.SelectedItem selectedItem = mdlGeneral.GetSelectedItem(ref groupingList);
                lstSelectedGrouping = groupingList;
                string XMLName = selectedItem.Data;

                Attribute = "subTotal";

                // subTotal is 1 when checked and 0 when unchecked.
                AttributeValue = System.Math.Abs(System.Convert.ToInt16(chkSubTotal.CheckState));

                SetGroupAttributeValue(ref XMLName, ref Attribute, ref AttributeValue);
            }
        }

        private void cmbFieldGroups_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            // Reloads the field lists for the group name shown in the combo box.
            string strGroup = cmbFieldGroups.Text;
            mdlGeneral.LoadFieldsList(ref strGroup);
        }

        private void cmbFilterBOM_Change(object eventSender, EventArgs eventArgs)
        {

            if (mdlGeneral.Mask == false)
            {
                string Attribute = "filterBom";

                // The filter is stored in lower case, so a combo text of "ABC" is written as
                // filterBom="abc".
                object AttributeValue = Strings.LCase(cmbFilterBOM.Text);
                SetReportAttribute(ref Attribute, ref AttributeValue);
            }
        }
        private void cmbFilterWO_Change(object eventSender, EventArgs eventArgs)
        {

            if (mdlGeneral.Mask == false)
            {
                string Attribute = "filterWorkOrder";

                // Stored in lower case, like filterBom.
                object AttributeValue = Strings.LCase(cmbFilterWO.Text);
                SetReportAttribute(ref Attribute, ref AttributeValue);
            }
        }
        private void cmbType_Change(object eventSender, EventArgs eventArgs)
        {
            if (mdlGeneral.Mask == false)
            {
                string Attribute;
                object AttributeValue;
                ListBox groupingList = lstSelectedGrouping;
                mdlGeneral.SelectedItem selectedItem = mdlGeneral.GetSelectedItem(ref groupingList);
                lstSelectedGrouping = groupingList;
                string XMLName = selectedItem.Data;

                Attribute = "type";

                bool IsFormat = false;
                // FormatValue takes the text by ref and may change it; the possibly changed text
                // is written back into the combo before the returned value is stored.
                object TypeText = cmbType.Text;
                string Value = mdlGeneral.FormatValue(ref TypeText, ref IsFormat);
                cmbType.Text = Conversions.ToString(TypeText);

                // The type attribute is stored in lower case.
                AttributeValue = Strings.LCase(Value);

                SetGroupAttributeValue(ref XMLName, ref Attribute, ref AttributeValue);
            }
        }
        /// <summary>
        /// Moves the first selected grouping back to the optional list and removes the matching
        /// entry from the document. Only one item is moved per click because of the break.
        /// </summary>
        private void cmdAddToOptGroup_Click(object eventSender, EventArgs eventArgs)
        {
            short i;
            string strSelName = string.Empty;

            var loopTo = (short)(lstSelectedGrouping.Items.Count - 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (lstSelectedGrouping.GetSelected(i))
                {
                    strSelName = Conversions.ToString(lstSelectedGrouping.Items[i]);

                    lstSelectedGrouping.Items.RemoveAt(i);

                    lstOptionalGrouping.Items.Add(strSelName);
                    // Reselection example: with three groups, removing index 2 leaves two, so i
                    // equals Count and index 1 is selected. Removing the only group at index 0
                    // leaves none, and the optional list's Enter handler is run to switch the
                    // buttons over.
                    if (i < lstSelectedGrouping.Items.Count)
                        lstSelectedGrouping.SetSelected(i,true);
                    else if ((i == lstSelectedGrouping.Items.Count) & (i != 0))
                        lstSelectedGrouping.SetSelected(lstSelectedGrouping.Items.Count - 1,true);
                    else if (lstSelectedGrouping.Items.Count == 0)
                        lstOptionalGrouping_Enter(lstOptionalGrouping, new EventArgs());

                    string tempRefParam = "SolbetiaBomParameters";
                    string tempRefParam2 = "bomGrouping";
                    // The document entry is removed by position i, not by name, so the list order
                    // must match the order of entries under bomGrouping.
                    mdlGeneral.RemoveItem(ref i, ref tempRefParam, ref tempRefParam2,ref mdlGeneral.xmlDocSelected);
                    break;
                }
            }
        }

        /// <summary>
        /// Moves the first selected field to the optional list unless mdlGeneral.IsMandatory
        /// reports it as mandatory, in which case a message is shown and nothing changes.
        /// </summary>
        private void cmdAddToOptional_Click(object eventSender, EventArgs eventArgs)
        {
            short i;
            string strSelName = string.Empty;

            var loopTo = (short)(lstSelectedFields.Items.Count - 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (lstSelectedFields.GetSelected(i))
                {

                    strSelName = Conversions.ToString(lstSelectedFields.Items[i]);
                    if (mdlGeneral.IsMandatory(ref strSelName) == false)
                    {

                        lstSelectedFields.Items.RemoveAt(i);

                        // Same neighbour reselection as for groupings: the next item takes the
                        // freed index, or the new last item if the removed one was last.
                        if (i < lstSelectedFields.Items.Count)
                            lstSelectedFields.SetSelected(i,true);
                        else if ((i == lstSelectedFields.Items.Count) & (i != 0))
                            lstSelectedFields.SetSelected(lstSelectedFields.Items.Count - 1,true);
                        else if (lstSelectedFields.Items.Count == 0)
                            lstOptionalFields_Enter(lstOptionalFields, new EventArgs());

                        string tempRefParam = "SolbetiaBomParameters";
                        string tempRefParam2 = "bomFields";
                        // The field entry under bomFields is removed by its list position i.
                        mdlGeneral.RemoveItem(ref i, ref tempRefParam, ref tempRefParam2,ref mdlGeneral.xmlDocSelected);
                        
                    }
                    else
                    {
                        Interaction.MsgBox("This field is mandatory and cannot be removed from the report.", MsgBoxStyle.Information, null);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Returns false when SelectedField equals the display name of the modelCatalogNum field
        /// under bomFields, optionally telling the user it is mandatory. Any other name returns
        /// true. The comparison is case-sensitive.
        /// </summary>
        public bool ValidateRemoveField(ref string SelectedField, [Optional, DefaultParameterValue(true)] ref bool ShowMessage)
        {
            bool retValue = true;
            string strSelName = SelectedField;

            string tempRefParam = "bomFields";
            string tempRefParam2 = "modelCatalogNum";
            if (Operators.CompareString(strSelName, mdlGeneral.GetDisplayName(ref tempRefParam, ref tempRefParam2),false) == 0)
            {
                if (ShowMessage)
                    Interaction.MsgBox("This field is mandatory and cannot be removed from the report.", MsgBoxStyle.Information, null);
                retValue = false;
            }
            return retValue;
        }
        /// <summary>
        /// Adds the first selected optional field to the selected list and to the document through
        /// mdlGeneral.AddField; only one item is handled per click.
        /// </summary>
        private void cmdAddToSelected_Click(object eventSender, EventArgs eventArgs)
        {
            short i;
            string strSelName;

            var loopTo = (short)(lstOptionalFields.Items.Count - 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (lstOptionalFields.GetSelected(i))
                {

                    strSelName = Conversions.ToString(lstOptionalFields.Items[i]);

                    lstSelectedFields.Items.Add(strSelName);

                    if (i < lstOptionalFields.Items.Count)
                        lstOptionalFields.SetSelected(i,true);
                    else if ((i == lstOptionalFields.Items.Count) & (i != 0))
                        lstOptionalFields.SetSelected(lstOptionalFields.Items.Count - 1,true);
                    mdlGeneral.AddField(ref strSelName);
                    break;
                }
            }
        }

        /// <summary>
        /// Moves the first selected optional grouping into the selected list and adds it to the
        /// document. The element name "group" and attribute name "name" are passed so the new entry
        /// under bomGrouping is keyed by its display name.
        /// </summary>
        private void cmdAddToSelGroup_Click(object eventSender, EventArgs eventArgs)
        {
            short i;
            string strSelName;

            var loopTo = (short)(lstOptionalGrouping.Items.Count - 1);
            for (i = 0; i <= loopTo; i++)
            {
                if (lstOptionalGrouping.GetSelected(i))
                {

                    strSelName = Conversions.ToString(lstOptionalGrouping.Items[i]);
                    lstOptionalGrouping.Items.RemoveAt(i);
                    lstSelectedGrouping.Items.Add(strSelName);
                    if (i < lstOptionalGrouping.Items.Count)
                        lstOptionalGrouping.SetSelected(i,true);
                    else if ((i == lstOptionalGrouping.Items.Count) & (i != 0))
                        lstOptionalGrouping.SetSelected(lstOptionalGrouping.Items.Count - 1,true);
                    else if (lstOptionalGrouping.Items.Count == 0)
                        lstSelectedGrouping_Enter(lstSelectedGrouping, new EventArgs());

                    string tempRefParam = "SolbetiaBomParameters";
                    string tempRefParam2 = "bomGrouping";
                    string tempRefParam3 = "group";
                    string tempRefParam4 = "name";
                    mdlGeneral.AddItem(ref strSelName, ref tempRefParam, ref tempRefParam2,ref mdlGeneral.xmlDocSelected, ref tempRefParam3, ref tempRefParam4);
                    break;
                }
            }
        }

        /// <summary>
        /// Lets the user pick the template to copy from, starting at the current path. An empty
        /// result leaves the text box and stored setting unchanged.
        /// </summary>
        private void cmdBrowseCopyTemplate_Click(object eventSender, EventArgs eventArgs)
        {
            string InitName;
            string filter = null;
            string Title;
            InitName = txtCopyTemplate.Text;
            Title = "Copy Template From";

            string CopyTemplate;
            CopyTemplate = OpenExcelFileBrowser(ref Title,ref InitName,ref filter);
            if (Operators.CompareString(CopyTemplate, "", false) != 0)
            {
                txtCopyTemplate.Text = CopyTemplate;
                // The chosen path is stored through SaveSettingToXmlConfiguration under the
                // configuration key cast from 3.
                ZenraFen.CONFIGURATION_PARAMS ConfigParam = (ZenraFen.CONFIGURATION_PARAMS)3;
                mdlGeneral.SaveSettingToXmlConfiguration(ref ConfigParam, ref CopyTemplate);
            }
        }

        private void cmdBrowseExistingTemplate_Click(object eventSender, EventArgs eventArgs)
        {
            string InitName;
            string filter = null;
            // When the typed path is blank or names no existing file, the browser starts in the
            // application's customize-templates folder with an *.xlt pattern; otherwise it starts
            // from the typed path. The filter variable carries the starting folder.
            if (Operators.CompareString(FileSystem.Dir(txtExistingTemplate.Text, FileAttribute.Normal), "",false) == 0 | (Operators.CompareString(Strings.Trim(txtExistingTemplate.Text), "",false) == 0))
            {
                filter = CustomReport.My.MyProject.Application.Info.DirectoryPath + "\\Db\\Files\\SYSTEM\\CustomizeTemplates\\";
                InitName = "*.xlt";
            }
            else
            {
                InitName = txtExistingTemplate.Text;
            }
            string Title;
            Title = "Select an Existing Template From";

            string UTemplate;
            UTemplate = OpenExcelFileBrowser(ref Title,ref InitName,ref filter);
            if (Operators.CompareString(UTemplate, "", false) != 0)
            {
                txtExistingTemplate.Text = UTemplate;
                // The key cast from 4 is the one that optEditReport_CheckedChanged reads back to
                // refill this box.
                ZenraFen.CONFIGURATION_PARAMS ConfigParam = (ZenraFen.CONFIGURATION_PARAMS)4;
                mdlGeneral.SaveSettingToXmlConfiguration(ref ConfigParam, ref UTemplate);
            }
        }

        private void cmdBrowseNewTemplateName_Click(object eventSender, EventArgs eventArgs)
        {
            string InitName;
            string filter = null;
            // Without an existing file, the dialog starts in the user's personal documents folder
            // with "My_Report" plus the copy template's extension. For example, a copy template
            // ending in ".xltx" gives "My_Report.xltx".
            if (Operators.CompareString(FileSystem.Dir(txtNewTemplateName.Text, FileAttribute.Normal), "" ,false) == 0 | (Operators.CompareString(Strings.Trim(txtNewTemplateName.Text), "", false) == 0))
            {
                filter = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                InitName = "My_Report" + System.IO.Path.GetExtension(txtCopyTemplate.Text);
            }
            else
            {
                InitName = txtNewTemplateName.Text;
            }

            string Title;
            Title = "Select New Template Path and Name";

            string ccTemplate;
            ccTemplate = OpenExcelFileBrowser(ref Title,ref InitName,ref filter);
            if (Operators.CompareString(ccTemplate, "", false) != 0)
            {
                txtNewTemplateName.Text = ccTemplate;
                ZenraFen.CONFIGURATION_PARAMS ConfigParam = (ZenraFen.CONFIGURATION_PARAMS)2;
                mdlGeneral.SaveSettingToXmlConfiguration(ref ConfigParam, ref ccTemplate);
            }
        }

        /// <summary>
        /// Moves every selected grouping to the optional list and removes all grouping entries from
        /// the document.
        /// </summary>
        private void cmdRemoveAllGroups_Click(object eventSender, EventArgs eventArgs)
        {
            short i;
            string strSelName;

            var loopTo = (short)(lstSelectedGrouping.Items.Count - 1);
            // Walks from the last index down, so each RemoveItem call uses an index that earlier
            // removals have not shifted. With three groups the calls go 2, 1, 0, and the names are
            // appended to the optional list in reverse order.
            for (i = loopTo; i >= 0; i += -1)
            {

                strSelName = Conversions.ToString(lstSelectedGrouping.Items[i]);
                lstOptionalGrouping.Items.Add(strSelName);
                string tempRefParam = "SolbetiaBomParameters";
                string tempRefParam2 = "bomGrouping";
                mdlGeneral.RemoveItem(ref i, ref tempRefParam, ref tempRefParam2,ref mdlGeneral.xmlDocSelected);
            }
            lstSelectedGrouping.Items.Clear();
            // Selects the last optional grouping and runs the optional list's Enter handler to
            // reset button states.
            lstOptionalGrouping.SetSelected(lstOptionalGrouping.Items.Count - 1, true);
            lstOptionalGrouping_Enter(lstOptionalGrouping,new EventArgs());


        }

        /// <summary>
        /// Removes every selected field from the document from the last index down, then empties
        /// the list.
        /// </summary>
        private void cmdRemoveAllSelected_Click(object eventSender, EventArgs eventArgs)
        {
            short i;
            string strSelName;

            var loopTo = (short)(lstSelectedFields.Items.Count - 1);
            for (i = loopTo; i >= 0; i += -1)
            {
                string tempRefParam = "SolbetiaBomParameters";
                string tempRefParam2 = "bomFields";
                mdlGeneral.RemoveItem(ref i, ref tempRefParam, ref tempRefParam2,ref mdlGeneral.xmlDocSelected);
            }
            lstSelectedFields.Items.Clear();
            var loopTo1 = (short)(lstOptionalFields.Items.Count - 1);
            // Scans the optional list for the first mandatory field, moves it back to the selected
            // list and re-adds it to the document, then returns. The final selection and Enter
            // call run only when no mandatory field is found.
            for (i = 0; i <= loopTo1; i++)
            {
                strSelName = Conversions.ToString(lstOptionalFields.Items[i]);
                if (mdlGeneral.IsMandatory(ref strSelName))
                {
                    lstOptionalFields.Items.RemoveAt(i);
                    lstSelectedFields.Items.Add(strSelName);
                    string tempRefParam3 = "SolbetiaBomParameters";
                    string tempRefParam4 = "bomFields";
                    string tempRefParam5 = "bomField";
                    string tempRefParam6 = "name";
                    mdlGeneral.AddItem(ref strSelName, ref tempRefParam3, ref tempRefParam4,ref mdlGeneral.xmlDocSelected, ref tempRefParam5, ref tempRefParam6);
                    return;
                }
            }
            lstOptionalFields.SetSelected(lstOptionalFields.Items.Count - 1, true);
            lstOptionalFields_Enter(lstOptionalFields, new EventArgs());
        }

        private void frmMain_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            // Key codes 112 and 27 are F1 and Escape.
            short KeyCode = (short)(int)eventArgs.KeyCode;
            // Modifier flags sit above the low 16 bits of KeyData, so dividing by 0x10000 gives
            // Shift as 1, Control as 2 and Alt as 4.
            short Shift = (short)((int)eventArgs.KeyData / 0x10000);
            // F1
            if (KeyCode == 112)
                btnHelpClick();
            // ESC
            else if (KeyCode == 27)
                cmdCancel_Click();
        }

        private void frmMain_FormClosed(object eventSender, FormClosedEventArgs eventArgs)
        {
            // Hands the menu choice to mdlGeneral after the form is gone: the flag and name when
            // the box is checked, false and an empty name otherwise.
            if (System.Convert.ToBoolean(chkCreateMenu.CheckState))
            {
                mdlGeneral.m_bCraeteMenu = true;
                mdlGeneral.m_MenuName = txtMenuOptionName.Text;
            }
            else
            {
                mdlGeneral.m_bCraeteMenu = false;
                mdlGeneral.m_MenuName = "";
            }

            // The temp file name is the template path with a tilde in front, based on the edited
            // template path for a new report and the existing template box for an edited one.
            if (optNewReport.Checked)
            {
                string CTL = "~" + mdlGeneral.m_EditedTemplatePath;
                mdlGeneral.DeleteFile(ref CTL);
            }
            else
            {
                string CTL = "~" + txtExistingTemplate.Text; // remove temp file from the original template path
                mdlGeneral.DeleteFile(ref CTL);
            }

            string tempRefParam = "";
            // The error log is closed with an empty string argument once the form has closed.
            mdlGeneral.ErrLog.CloseLog( ref tempRefParam);

        }
        private void btnHelpClick()
        {
            // F1 opens the help topic by this title rather than through the compiled help file
            // used by cmdHelp_Click.
            DaldeTix.HelpManager.RunHelp("Custom Report Wizard");
        }

        private void lstOptionalFields_DoubleClick(object eventSender, EventArgs eventArgs)
        {
            cmdAddToSelected_Click(cmdAddToSelected,new EventArgs());
        }

        /// <summary>
        /// Focus on the optional fields list enables only the add button, clears the selection in
        /// the selected list so just one list shows a highlight, and makes sure an optional item is
        /// selected.
        /// </summary>
        private void lstOptionalFields_Enter(object eventSender, EventArgs eventArgs)
        {
            cmdRemoveAllSelected.Enabled = false;
            cmdAddToOptional.Enabled = false;
            UpFields.Enabled = false;
            cmdAddToSelected.Enabled = true;
            ListBox selectedFields = lstSelectedFields;
            ClearSelection(ref selectedFields);
            lstSelectedFields = selectedFields;
            // If nothing is selected, the first item is chosen; otherwise the current index is set
            // again.
            if (lstOptionalFields.Items.Count > 0)
                if (lstOptionalFields.SelectedIndex == -1)
                    lstOptionalFields.SetSelected(0,true);
                else
                {
                    lstOptionalFields.SetSelected(lstOptionalFields.SelectedIndex,true);
                }
            // Redraws the wizard picture for the first step so it matches the new button states.
            PicWiz[STEP_1].Refresh();
        }

        /// <summary>
        /// A drop on the optional list runs the same move as the "to optional" button.
        /// </summary>
        private void lstOptionalFields_OLEDragDrop(ref object Data, ref int Effect, ref short Button, ref short Shift, ref float x, ref float y)
        {
            cmdAddToOptional_Click(cmdAddToOptional,new EventArgs());
        }

        private void lstOptionalGrouping_DoubleClick(object eventSender, EventArgs eventArgs)
        {
            cmdAddToSelGroup_Click(cmdAddToSelGroup,new EventArgs());
        }

        /// <summary>
        /// Focus on the optional groupings list disables every per-group option, because none of
        /// them apply until a selected grouping is chosen.
        /// </summary>
        private void lstOptionalGrouping_Enter(object eventSender, EventArgs eventArgs)
        {
            cmdAddToOptGroup.Enabled = false;
            cmdRemoveAllGroups.Enabled = false;
            this.UDGrouping.Enabled = false;
            cmdAddToSelGroup.Enabled = true;
            ListBox selectedGrouping = lstSelectedGrouping;
            ClearSelection(ref selectedGrouping);
            lstSelectedGrouping = selectedGrouping;
            chkHeader.Enabled = false;
            chkSheetBreak.Enabled = false;
            chkPageBreak.Enabled = false;
            chkSonsBreak.Enabled = false;
            chkSubTotal.Enabled = false;
            cmbType.Enabled = false;
            lblType.Enabled = false;
            txtIndent.Enabled = false;
            lblIndentation.Enabled = false;
            this.UDIndent.Enabled = false;
            framOptions.Refresh();
            if (lstOptionalGrouping.Items.Count > 0)
                if (lstOptionalGrouping.SelectedIndex == -1)
                    lstOptionalGrouping.SetSelected(0,true);
                else
                {
                    lstOptionalGrouping.SetSelected(lstOptionalGrouping.SelectedIndex,true);
                }
            PicWiz[STEP_2].Refresh();

        }
        /// <summary>
        /// Clears the highlighted item of the list and keeps its former index in Tag. If nothing is
        /// selected, Tag is left as it was.
        /// </summary>
        public void ClearSelection(ref ListBox List)
        {
            mdlGeneral.SelectedItem item = mdlGeneral.GetSelectedItem(ref List);
            if (item.Index != -1)
            {
                List.SetSelected(item.Index, false);
                List.Tag = item.Index;
            }
        }

        private void lstOptionalGrouping_OLEDragDrop(ref object Data, ref int Effect, ref short Button, ref short Shift, ref float x, ref float y)
        {
            cmdAddToOptGroup_Click(cmdAddToOptGroup,new EventArgs());
        }

        private void lstSelectedFields_DoubleClick(object eventSender, EventArgs eventArgs)
        {
            cmdAddToOptional_Click(cmdAddToOptional,new EventArgs());
        }

        /// <summary>
        /// Focus on the selected fields list enables the remove, reorder and remove-all controls
        /// and clears the optional list's highlight.
        /// </summary>
        private void lstSelectedFields_Enter(object eventSender, EventArgs eventArgs)
        {
            cmdRemoveAllSelected.Enabled = true;
            cmdAddToOptional.Enabled = true;
            UpFields.Enabled = true;
            cmdAddToSelected.Enabled = false;
            ListBox optionalFields = lstOptionalFields;
            ClearSelection(ref optionalFields);
            lstOptionalFields = optionalFields;
            PicWiz[STEP_1].Refresh();
        }

        private void lstSelectedFields_OLEDragDrop(ref object Data, ref int Effect, ref short Button, ref short Shift, ref float x, ref float y)
        {
            cmdAddToSelected_Click(cmdAddToSelected,new EventArgs());
        }

        /// <summary>
        /// Loads the options of the newly selected grouping into the form. An index of -1, such as
        /// after ClearSelection, is ignored.
        /// </summary>
        private void lstSelectedGrouping_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            string strSelName;
            if (lstSelectedGrouping.SelectedIndex < 0)
                return;


            strSelName = Conversions.ToString(lstSelectedGrouping.Items[lstSelectedGrouping.SelectedIndex]);
            string tempRefParam = "bomGrouping";
            mdlGeneral.SetGroupAttributes(ref tempRefParam, ref strSelName);

            // A sheet break is allowed only on the first grouping. Selecting index 1 or later
            // clears and disables the box, which also writes sheetBreak 0 through its change
            // handler unless Mask is set.
            if (lstSelectedGrouping.SelectedIndex > 0)
            {
                chkSheetBreak.CheckState = System.Windows.Forms.CheckState.Unchecked;
                chkSheetBreak.Enabled = false;
            }
        }

        private void lstSelectedGrouping_DoubleClick(object eventSender, EventArgs eventArgs)
        {
            cmdAddToOptGroup_Click(cmdAddToOptGroup,new EventArgs());
        }

        /// <summary>
        /// Focus on the selected groupings list enables the per-group option controls and clears
        /// the optional list's highlight.
        /// </summary>
        private void lstSelectedGrouping_Enter(object eventSender, EventArgs eventArgs)
        {
            cmdAddToOptGroup.Enabled = true;
            cmdRemoveAllGroups.Enabled = true;
            this.UDGrouping.Enabled = true;
            framOptions.Enabled = true;

            chkHeader.Enabled = true;
            chkSheetBreak.Enabled = true;
            chkPageBreak.Enabled = true;
            chkSonsBreak.Enabled = true;
            chkSubTotal.Enabled = true;
            cmbType.Enabled = true;
            lblType.Enabled = true;
            lblIndentation.Enabled = true;
            txtIndent.Enabled = true;
            this.UDIndent.Enabled = true;

            cmdAddToSelGroup.Enabled = false;
            ListBox optionalGrouping = lstOptionalGrouping;
            ClearSelection(ref optionalGrouping);
            lstOptionalGrouping = optionalGrouping;
            PicWiz[STEP_2].Refresh();
        }

        private void lstSelectedGrouping_OLEDragDrop(ref object Data, ref int Effect, ref short Button, ref short Shift, ref float x, ref float y)
        {
            cmdAddToSelGroup_Click(cmdAddToSelGroup,new EventArgs());
        }

        private void optEditReport_CheckedChanged(object eventSender, EventArgs eventArgs)
        {

            // CheckedChanged fires both when the button turns on and when it turns off; Checked is
            // read from the sender by late binding so the switch happens only when it turns on.
            if (Conversions.ToBoolean(NewLateBinding.LateGet(eventSender, null, "Checked", new object[] { }, null, null, null)))
            {
                if (optEditReport.Checked)
                {


                    txtNewTemplateName.Enabled = false;
                    cmdBrowseNewTemplateName.Enabled = false;
                    lblNewTemplateName.Enabled = false;

                    txtCopyTemplate.Enabled = false;
                    cmdBrowseCopyTemplate.Enabled = false;
                    lblCopyTemplate.Enabled = false;

                    lblExistingTemplate.Enabled = true;
                    txtExistingTemplate.Enabled = true;
                    cmdBrowseExistingTemplate.Enabled = true;

                    // Refills the existing-template box from the setting that
                    // cmdBrowseExistingTemplate_Click saves, then reinitialises the form and
                    // module state.
                    ZenraFen.CONFIGURATION_PARAMS ConfigParam = (ZenraFen.CONFIGURATION_PARAMS)4;
                    txtExistingTemplate.Text = mdlGeneral.GetSettingFromXmlConfiguration(ref ConfigParam);

                    InitRefresh();
                    mdlGeneral.Init();
                }
            }
        }

        private void optNewReport_CheckedChanged(object eventSender, EventArgs eventArgs)
        {
            if (Conversions.ToBoolean(NewLateBinding.LateGet(eventSender, null, "Checked", new object[] { }, null, null, null)))
            {
                if (optNewReport.Checked)
                {
                    txtNewTemplateName.Enabled = true;
                    cmdBrowseNewTemplateName.Enabled = true;
                    lblNewTemplateName.Enabled = true;
                    // A new report always starts with the default name "My_Report".
                    txtNewTemplateName.Text = "My_Report";


                    txtCopyTemplate.Enabled = true;
                    cmdBrowseCopyTemplate.Enabled = true;
                    lblCopyTemplate.Enabled = true;


                    ZenraFen.CONFIGURATION_PARAMS ConfigParam = (ZenraFen.CONFIGURATION_PARAMS)3;
                    string filename = mdlGeneral.GetSettingFromXmlConfiguration(ref ConfigParam);
                    // If no Copy template path has been set in the custConfig or Excel\New_Template.xlt has been set 
                    // update with the default path (the new bill of materials template)
                    if ((Operators.CompareString(filename, "",false) == 0 || filename.Contains("Excel\\New_Template.xlt")))
                        txtCopyTemplate.Text = CustomReport.My.MyProject.Application.Info.DirectoryPath + @"\Db\Files\SYSTEM\CustomizeTemplates\Bill_of_Materials_Customize.xltx";
                    else
                    {
                        txtCopyTemplate.Text = filename;
                    }



                    lblExistingTemplate.Enabled = false;
                    txtExistingTemplate.Enabled = false;
                    cmdBrowseExistingTemplate.Enabled = false;

                    // Refreshes the form and reinitialises the module for new-report mode after
                    // the paths are set.
                    InitRefresh();
                    mdlGeneral.Init();
                }
            }
        }

        /// <summary>
        /// Empties both optional lists and redraws them straight away.
        /// </summary>
        private void ClearLists()
        {
            lstOptionalFields.Items.Clear();
            lstOptionalFields.Refresh();
            lstOptionalGrouping.Items.Clear();
            lstOptionalGrouping.Refresh();
        }
    }
}
