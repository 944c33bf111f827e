using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MSXML2;
using ZenraFen;

namespace CustomReport
{
    /// <summary>
    /// The wizard's state and rules: the fields and grouping levels a report can have (from the master template),
    /// the settings of the template being made or edited (xmlDocSelected: SolbetiaBomParameters with bomFields and
    /// bomGrouping, as the report engine reads them), and the wizard's settings in the XML configuration. Each
    /// template keeps its parameters in its design sheet, in column B of the row tagged "reportDef".
    /// </summary>
    [StandardModule]
    internal sealed partial class mdlGeneral
    {
        /// <summary>An item of a list box: its place (-1 for none) and its text.</summary>
        public struct SelectedItem
        {
            public int Index;
            public string Data;
        }

        public const string C_REPORT_DEF_TAG = "reportDef";

        public static bool m_Succeed;
        public static bool m_bCraeteMenu;
        public static string m_MenuName = "";
        public static string m_OutputTemplatePath = "";
        public static string m_EditedTemplatePath = "";
        public static bool m_TemplateCreated;
        public static bool m_TemplateBKCreated;
        /// <summary>Whether steps 1 to 3 must be loaded again when next shown.</summary>
        public static bool[] m_RefreshStep = new bool[3];
        /// <summary>Set while the form's controls are filled from the settings, so their handlers write nothing back.</summary>
        public static bool Mask;
        public static DOMDocument60 xmlDocSelected;
        public static NdLog ErrLog;

        /// <summary>The fields by group (from the master template) and its whole parameters.</summary>
        private static Groups m_Fields;
        private static DOMDocument60 m_xmlMaster;
        /// <summary>The settings as the template file holds them, before this session's changes.</summary>
        private static DOMDocument60 m_xmlLoaded;

        private static frmMain Form => Application.frmMain;

        /// <summary>Starts the chosen kind of work (new or edited report): the lists emptied, the fields read.</summary>
        public static void Init()
        {
            m_Succeed = false;
            xmlDocSelected = null;
            Form.lstOptionalFields.Items.Clear();
            Form.lstSelectedFields.Items.Clear();
            Form.lstOptionalGrouping.Items.Clear();
            Form.lstSelectedGrouping.Items.Clear();
            Form.cmbFieldGroups.Items.Clear();
            if (!LoadFieldsDefinition())
            {
                Interaction.MsgBox(mdlConstants.MSG_FIELDS_DEFINITION_ERR + "\r\n" + mdlConstants.MSG_CONTACT_TECH, MsgBoxStyle.Critical, mdlConstants.C_APP_NAME);
                return;
            }
            for (int i = 1; i <= m_Fields.Count; i++)
                Form.cmbFieldGroups.Items.Add(m_Fields[i].GroupName);
            Form.cmbType.Items.Clear();
            IXMLDOMNode types = m_xmlMaster.selectSingleNode(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + mdlConstants.C_BOM_GROUPING_ATTRIBUTES);
            string choices = types == null ? "" : Attr(types, mdlConstants.C_BOM_GROUPING_ATTRIBUTE_1);
            foreach (string choice in choices.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                Form.cmbType.Items.Add(choice.Trim());
        }

        /// <summary>The master template's fields, grouped by their "group" attribute (General when none).</summary>
        private static bool LoadFieldsDefinition()
        {
            if (m_Fields != null)
                return true;
            string master = My.MyProject.Application.Info.DirectoryPath + mdlConstants.C_MASTER_TEMPLATE_PATH;
            DOMDocument60 doc = ReadTemplateXml(master);
            if (doc == null || doc.selectSingleNode(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + mdlConstants.C_BOM_FIELDS) == null)
            {
                Log("Fields definition", "No parameters in " + Path.GetFileName(master), "ERROR");
                return false;
            }
            Groups groups = new Groups();
            foreach (IXMLDOMNode node in doc.selectNodes(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + mdlConstants.C_BOM_FIELDS + "/" + mdlConstants.C_BOM_FIELDS_TAG))
            {
                NcField field = new NcField { InternalName = Attr(node, "name"), DXName = Attr(node, "dxName"), DisplayName = Attr(node, "displayName") };
                if (field.DXName == "") field.DXName = field.InternalName;
                string group = Attr(node, "group");
                if (group == "") group = mdlConstants.C_DEFAULT_NAME_GENERAL;
                groups.Add(ref field, ref group);
            }
            groups.UpdateFields();
            m_Fields = groups;
            m_xmlMaster = doc;
            return true;
        }

        /// <summary>Fills the optional fields list with the fields of a group.</summary>
        public static void LoadFieldsList(ref string GroupName)
        {
            Form.lstOptionalFields.Items.Clear();
            if (m_Fields == null || !m_Fields.GroupExist(ref GroupName))
                return;
            foreach (NcField field in m_Fields[GroupName].Fields.Values)
                Form.lstOptionalFields.Items.Add(field.DisplayName);
        }

        /// <summary>
        /// The template the wizard makes or edits. With bCreate it is made ready: a new template is copied from the
        /// base template (once), an existing one gets a backup beside it (~name, once) to be put back if writing fails.
        /// </summary>
        public static string GetTemplatePath(bool bCreate)
        {
            string path = Form.optNewReport.Checked ? Form.txtNewTemplateName.Text : Form.txtExistingTemplate.Text;
            if (!bCreate)
                return path;
            try
            {
                if (Form.optNewReport.Checked && !m_TemplateCreated)
                {
                    File.Copy(Form.txtCopyTemplate.Text, path, true);
                    File.SetAttributes(path, FileAttributes.Normal);
                    m_EditedTemplatePath = path;
                    m_TemplateCreated = true;
                    Log("Create template", Path.GetFileName(path), "OK");
                }
                else if (!Form.optNewReport.Checked && !m_TemplateBKCreated)
                {
                    File.Copy(path, WorkingCopy(path), true);
                    m_TemplateBKCreated = true;
                }
            }
            catch (Exception ex)
            {
                // The template is then not there to load, which the wizard reports.
                ProjectData.SetProjectError(ex);
                Log("Create template", ex.Message, "ERROR");
                ProjectData.ClearProjectError();
            }
            return path;
        }

        /// <summary>The template the new or edited report was based on.</summary>
        public static string GetBaseTemplatePath()
        {
            if (Form.optNewReport.Checked)
                return Form.txtCopyTemplate.Text;
            string recorded = xmlDocSelected == null ? "" : Attr(xmlDocSelected.documentElement, "baseTemplate");
            return recorded != "" ? recorded : Form.txtExistingTemplate.Text;
        }

        /// <summary>Reads the template's parameters; false when the file cannot be read or holds none.</summary>
        public static bool LoadTemplate(ref string TemplatePath)
        {
            xmlDocSelected = ReadTemplateXml(TemplatePath);
            m_xmlLoaded = ReadTemplateXml(TemplatePath);
            Log("Load template", Path.GetFileName(TemplatePath), xmlDocSelected == null ? "ERROR" : "OK");
            return xmlDocSelected != null;
        }

        /// <summary>
        /// Whether the wizard supports the template: its parameters have fields and grouping levels, are of a
        /// version up to the wizard's, and name only fields and levels the master template knows.
        /// </summary>
        public static bool ValidateTemplate()
        {
            string root = mdlConstants.C_TEMPLATE_ROOT_XML;
            if (xmlDocSelected == null || xmlDocSelected.selectSingleNode(root + "/" + mdlConstants.C_BOM_FIELDS) == null
                || xmlDocSelected.selectSingleNode(root + "/" + mdlConstants.C_BOM_GROUPING) == null)
                return false;
            string version = Attr(xmlDocSelected.documentElement, "version");
            if (version != "" && Conversion.Val(version) > Conversion.Val(mdlConstants.C_LIMITED_VERSION))
                return false;
            foreach (IXMLDOMNode node in xmlDocSelected.selectNodes(root + "/" + mdlConstants.C_BOM_FIELDS + "/" + mdlConstants.C_BOM_FIELDS_TAG))
                if (MasterNode(mdlConstants.C_BOM_FIELDS, Attr(node, "name")) == null)
                    return false;
            foreach (IXMLDOMNode node in xmlDocSelected.selectNodes(root + "/" + mdlConstants.C_BOM_GROUPING + "/" + mdlConstants.C_BOM_GROUPING_TAG))
                if (MasterNode(mdlConstants.C_BOM_GROUPING, Attr(node, "name")) == null)
                    return false;
            return true;
        }

        /// <summary>Shows the template's fields as selected and its first field group's fields as optional.</summary>
        public static bool SetSelectedFieldsSetting()
        {
            Form.lstSelectedFields.Items.Clear();
            foreach (IXMLDOMNode node in xmlDocSelected.selectNodes(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + mdlConstants.C_BOM_FIELDS + "/" + mdlConstants.C_BOM_FIELDS_TAG))
            {
                string name = Attr(node, "name");
                Form.lstSelectedFields.Items.Add(GetFieldDisplayName(ref name));
            }
            if (Form.cmbFieldGroups.Items.Count > 0)
            {
                int general = Form.cmbFieldGroups.Items.IndexOf(mdlConstants.C_DEFAULT_NAME_GENERAL);
                Form.cmbFieldGroups.SelectedIndex = general < 0 ? 0 : general;
            }
            return true;
        }

        /// <summary>Shows the template's grouping levels as selected, the master's others as optional.</summary>
        public static void SetSelectedGroupsSetting()
        {
            Form.lstSelectedGrouping.Items.Clear();
            Form.lstOptionalGrouping.Items.Clear();
            string section = mdlConstants.C_BOM_GROUPING;
            foreach (IXMLDOMNode node in xmlDocSelected.selectNodes(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + section + "/" + mdlConstants.C_BOM_GROUPING_TAG))
            {
                string name = Attr(node, "name");
                Form.lstSelectedGrouping.Items.Add(GetDisplayName(ref section, ref name));
            }
            foreach (IXMLDOMNode node in m_xmlMaster.selectNodes(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + section + "/" + mdlConstants.C_BOM_GROUPING_TAG))
            {
                string name = Attr(node, "name");
                string display = GetDisplayName(ref section, ref name);
                if (!Form.lstSelectedGrouping.Items.Contains(display))
                    Form.lstOptionalGrouping.Items.Add(display);
            }
            if (Form.lstSelectedGrouping.Items.Count > 0)
                Form.lstSelectedGrouping.SetSelected(0, true);
        }

        /// <summary>Shows a selected grouping level's options (header, breaks, sub-total, type, indent).</summary>
        public static void SetGroupAttributes(ref string Section, ref string DisplayName)
        {
            IXMLDOMNode group = SelectedNode(Section, GetXMLName(ref Section, ref DisplayName));
            if (group == null)
                return;
            Mask = true;
            try
            {
                Form.chkHeader.CheckState = Attr(group, "noHeader") == "1" ? CheckState.Unchecked : CheckState.Checked;
                Form.chkSheetBreak.CheckState = Check(Attr(group, "sheetBreak"));
                Form.chkPageBreak.CheckState = Check(Attr(group, "pageBreak"));
                Form.chkSonsBreak.CheckState = Check(Attr(group, "sonsBreak"));
                Form.chkSubTotal.CheckState = Check(Attr(group, "subTotal"));
                object type = Attr(group, "type");
                bool isFormat = false;
                FormatValue(ref type, ref isFormat);
                Form.cmbType.Text = Conversions.ToString(type);
                string indent = Attr(group, "indent");
                Form.txtIndent.Text = indent == "" ? "0" : indent;
            }
            finally
            {
                Mask = false;
            }
        }

        /// <summary>Shows the report's general settings (bundled items, consolidation, filters, price override).</summary>
        public static void SetReportAttributes()
        {
            IXMLDOMNode root = xmlDocSelected.documentElement;
            Mask = true;
            try
            {
                Form.chkBundle.CheckState = Check(Attr(root, "includeBundleItems"));
                Form.chkConsolidate.CheckState = Attr(root, "noConsolidate") == "1" ? CheckState.Unchecked : CheckState.Checked;
                Form.cmbFilterBOM.SelectedIndex = FilterIndex(Form.cmbFilterBOM, Attr(root, "filterBom"));
                Form.cmbFilterWO.SelectedIndex = FilterIndex(Form.cmbFilterWO, Attr(root, "filterWorkOrder"));
                string noPrice = Attr(root, "bomNoPrice");
                Form.txtOverrideValue.Text = noPrice;
                Form.chkOverridePrice.CheckState = noPrice == "" ? CheckState.Unchecked : CheckState.Checked;
            }
            finally
            {
                Mask = false;
            }
        }

        private static int FilterIndex(ComboBox box, string value)
        {
            for (int i = 0; i < box.Items.Count; i++)
                if (string.Equals(Conversions.ToString(box.Items[i]), value, StringComparison.OrdinalIgnoreCase))
                    return i;
            return box.Items.Count > 0 ? 0 : -1;
        }

        /// <summary>A type as the type list writes it (IsFormat: it is one of the list's); the value to keep.</summary>
        public static string FormatValue(ref object Value, ref bool IsFormat)
        {
            string text = Strings.Trim(Conversions.ToString(Value));
            IsFormat = false;
            foreach (object item in Form.cmbType.Items)
                if (string.Equals(Conversions.ToString(item), text, StringComparison.OrdinalIgnoreCase))
                {
                    text = Conversions.ToString(item);
                    IsFormat = true;
                    break;
                }
            Value = text;
            return text;
        }

        /// <summary>The first selected item of a list box.</summary>
        public static SelectedItem GetSelectedItem(ref ListBox List)
        {
            SelectedItem item;
            item.Index = List.SelectedIndex;
            item.Data = item.Index < 0 ? "" : Conversions.ToString(List.Items[item.Index]);
            return item;
        }

        /// <summary>Adds a selected field (its master definition) at the end of the report's fields.</summary>
        public static void AddField(ref string DisplayName)
        {
            string root = mdlConstants.C_TEMPLATE_ROOT_XML, section = mdlConstants.C_BOM_FIELDS;
            string tag = mdlConstants.C_BOM_FIELDS_TAG, attribute = "name";
            AddItem(ref DisplayName, ref root, ref section, ref xmlDocSelected, ref tag, ref attribute);
        }

        /// <summary>
        /// Adds an element for the item at the end of root/section: the master's definition of it, else a new
        /// element naming it in the attribute.
        /// </summary>
        public static void AddItem(ref string DisplayName, ref string Root, ref string Section, ref DOMDocument60 Doc, ref string Tag, ref string Attribute)
        {
            IXMLDOMNode parent = Doc.selectSingleNode(Root + "/" + Section);
            string name = GetXMLName(ref Section, ref DisplayName);
            IXMLDOMNode master = MasterNode(Section, name);
            IXMLDOMNode node = Doc.createNode(tagDOMNodeType.NODE_ELEMENT, Tag, "");
            if (master == null)
                SetAttr(Doc, node, Attribute, name);
            else
                foreach (IXMLDOMNode attr in master.attributes)
                    if (Array.IndexOf(new[] { "group", "mandatory", "displayName" }, attr.nodeName) < 0)
                        SetAttr(Doc, node, attr.nodeName, Conversions.ToString(attr.nodeValue));
            parent.appendChild(node);
        }

        private static void SetAttr(DOMDocument60 doc, IXMLDOMNode node, string name, string value)
        {
            IXMLDOMNode attr = doc.createNode(tagDOMNodeType.NODE_ATTRIBUTE, name, "");
            attr.nodeValue = value;
            node.attributes.setNamedItem(attr);
        }

        /// <summary>Removes the index-th element of root/section.</summary>
        public static void RemoveItem(ref short Index, ref string Root, ref string Section, ref DOMDocument60 Doc)
        {
            IXMLDOMNode parent = Doc.selectSingleNode(Root + "/" + Section);
            if (parent != null && Index >= 0 && Index < parent.childNodes.length)
                parent.removeChild(parent.childNodes[Index]);
        }

        /// <summary>Moves the field (nodeType 0) or grouping level (1) at place First before the one at place Second.</summary>
        public static void ChangeNodesOrder(ref short First, ref short Second, ref short NodeType)
        {
            IXMLDOMNode parent = xmlDocSelected.selectSingleNode(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + (NodeType == 0 ? mdlConstants.C_BOM_FIELDS : mdlConstants.C_BOM_GROUPING));
            int count = parent == null ? 0 : parent.childNodes.length;
            if (First < 0 || Second < 0 || First >= count || Second >= count || First == Second)
                return;
            parent.insertBefore(parent.childNodes[First], parent.childNodes[Second]);
        }

        /// <summary>The place of the element whose first attribute (its name) is Name; -1 when none is.</summary>
        public static short GetID(ref string Name, ref IXMLDOMNode Parent)
        {
            for (short i = 0; i < Parent.childNodes.length; i++)
            {
                IXMLDOMNode child = Parent.childNodes[i];
                if (child.attributes != null && child.attributes.length > 0 && Conversions.ToString(child.attributes[0].nodeValue) == Name)
                    return i;
            }
            return -1;
        }

        /// <summary>Whether the master template makes the field one every report must have.</summary>
        public static bool IsMandatory(ref string DisplayName)
        {
            string section = mdlConstants.C_BOM_FIELDS;
            IXMLDOMNode master = MasterNode(section, GetXMLName(ref section, ref DisplayName));
            return master != null && Attr(master, "mandatory") == "1";
        }

        /// <summary>Whether the fields include the price totals, whose companion fields are then checked.</summary>
        public static bool ValidateTotalsExist()
        {
            return MasterNode(mdlConstants.C_BOM_FIELDS, "price1") != null;
        }

        public static string GetFieldDisplayName(ref string XMLName)
        {
            string section = mdlConstants.C_BOM_FIELDS;
            return GetDisplayName(ref section, ref XMLName);
        }

        /// <summary>The name shown for a field or grouping level; its XML name when the master has no other.</summary>
        public static string GetDisplayName(ref string Section, ref string XMLName)
        {
            if (Section == mdlConstants.C_BOM_FIELDS && m_Fields != null)
            {
                foreach (NcField field in m_Fields.ListMap.Values)
                    if (field.InternalName == XMLName)
                        return field.DisplayName;
                return XMLName;
            }
            IXMLDOMNode master = MasterNode(Section, XMLName);
            string display = master == null ? "" : Attr(master, "dxName");
            return display == "" ? XMLName : display;
        }

        /// <summary>The XML name of a field or grouping level shown under that name; the name itself when unknown.</summary>
        public static string GetXMLName(ref string Section, ref string DisplayName)
        {
            if (Section == mdlConstants.C_BOM_FIELDS && m_Fields != null)
            {
                foreach (NcField field in m_Fields.ListMap.Values)
                    if (field.DisplayName == DisplayName)
                        return field.InternalName;
                return DisplayName;
            }
            if (m_xmlMaster != null)
                foreach (IXMLDOMNode node in m_xmlMaster.selectNodes(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + Section + "/*"))
                    if (Attr(node, "dxName") == DisplayName || (Attr(node, "dxName") == "" && Attr(node, "name") == DisplayName))
                        return Attr(node, "name");
            return DisplayName;
        }

        /// <summary>The folder of a file path.</summary>
        public static string GetPath(ref string FilePath)
        {
            return Path.GetDirectoryName(FilePath);
        }

        /// <summary>Deletes the file if it is there. A name starting with ~ names the backup kept beside the file (~name).</summary>
        public static void DeleteFile(ref string FilePath)
        {
            string path = FilePath.StartsWith("~") ? WorkingCopy(FilePath.Substring(1)) : FilePath;
            try
            {
                if (path != "" && File.Exists(path))
                {
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        private static string WorkingCopy(string path)
        {
            return path == "" ? "" : Path.Combine(Path.GetDirectoryName(path), "~" + Path.GetFileName(path));
        }

        /// <summary>A setting of the wizard's group in the XML configuration; empty when it has none.</summary>
        public static string GetSettingFromXmlConfiguration(ref CONFIGURATION_PARAMS Param)
        {
            string value;
            return XmlConfigurationManager.TryGetData(CONFIGURATION_GROUP_PARAMS.CustomizeReport, Param, out value) && value != null ? value : "";
        }

        /// <summary>Keeps a setting in the XML configuration; the reports list gains the value ("|" between items).</summary>
        public static void SaveSettingToXmlConfiguration(ref CONFIGURATION_PARAMS Param, ref string Value)
        {
            string value = Value;
            if (Param == CONFIGURATION_PARAMS.CR_REPORTS_SETTINGS_LIST)
            {
                string list = GetSettingFromXmlConfiguration(ref Param);
                if (Array.IndexOf(list.Split('|'), Value) >= 0)
                    return;
                value = list == "" ? Value : list + "|" + Value;
            }
            if (!XmlConfigurationManager.TrySetData(CONFIGURATION_GROUP_PARAMS.CustomizeReport, Param, value))
                Log("Save setting", Param + " was not saved", "WARNING");
        }

        /// <summary>Releases an Excel object the wizard holds.</summary>
        public static void NAR(object o)
        {
            try
            {
                if (o != null && Marshal.IsComObject(o))
                    Marshal.ReleaseComObject(o);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>Adds a row to the wizard's log; the log never stops the wizard.</summary>
        internal static void Log(string action, string description, object severity)
        {
            if (ErrLog == null)
                return;
            try
            {
                ErrLog.AddRow(ref action, ref description, ref severity);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                ProjectData.ClearProjectError();
            }
        }

        internal static string Attr(IXMLDOMNode node, string name)
        {
            IXMLDOMNode attr = node == null || node.attributes == null ? null : node.attributes.getNamedItem(name);
            return attr == null ? "" : Conversions.ToString(attr.nodeValue);
        }

        private static CheckState Check(string flag)
        {
            return flag == "1" ? CheckState.Checked : CheckState.Unchecked;
        }

        private static IXMLDOMNode MasterNode(string section, string name)
        {
            if (m_xmlMaster == null)
                return null;
            foreach (IXMLDOMNode node in m_xmlMaster.selectNodes(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + section + "/*"))
                if (Attr(node, "name") == name)
                    return node;
            return null;
        }

        private static IXMLDOMNode SelectedNode(string section, string name)
        {
            foreach (IXMLDOMNode node in xmlDocSelected.selectNodes(mdlConstants.C_TEMPLATE_ROOT_XML + "/" + section + "/*"))
                if (Attr(node, "name") == name)
                    return node;
            return null;
        }
    }
}
