/*
 * Excel report scope dialog view model that keeps its own bindable properties and the shared
 * ScopeData in step. Construction copies the template path from Data, selects Excel output, sorts
 * the country map into Data.CountryList, and works out multi-currency support from where the
 * template path appears in Data.ReportTemplateMap. When Data.IsXmlDataRequire is set, it also
 * reads the template path, output format and default folder from an XML file under roaming
 * application data, creating that file if it is absent; SaveXmlData writes the same three values
 * back. The browse command picks a template file, recomputes multi-currency and summary support,
 * and then raises RequestEventBrowse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using JalreTix;

namespace Solbetia.ReportScopeDialog
{
    public class ExcelScopeDialogViewModel : ScopeDialogViewModelBase, IExcelScopeDialogViewModel
    {
        protected string m_ComboIncludeSelected;
        protected string m_FilterSelected;
        protected string m_SummarySelected;
        protected string m_CountrySelected;
        protected bool m_MultiCurrencyChecked;
        protected bool m_OutputFormatExcelChecked;
        protected bool m_OutputFormatPdfChecked;
        protected string m_ReportTemplatePath;
        protected bool m_IsSupportMultiCurrency;
        protected bool m_IsSupportSummary;
        /// <summary>
        /// Summary choice captured from Data at initialization, restored whenever the current
        /// template is found to support a summary tab.
        /// </summary>
        protected string m_summaryDefault;
        /// <summary>
        /// Folder the browse dialog opens in; it comes from the XML file or from the folder of the
        /// last picked template, and it is only persisted when SaveXmlData runs.
        /// </summary>
        protected string FolderDefaultPath { get; set; }
        /// <summary>
        /// Raised only after a successful browse, once the multi-currency and summary state already
        /// reflect the new template.
        /// </summary>
        public event EventHandler RequestEventBrowse;

        public ExcelScopeDialogViewModel(ScopeData data) : base(data)
        {
            ExcelScopeInitalize();
        }
        /// <summary>
        /// Returns false only when Data is null. Multi-currency support is computed from Data's
        /// template first, then computed again after LoadXmlData, because the XML file can replace
        /// the template path.
        /// </summary>
        public bool ExcelScopeInitalize()
        {
            if (null == Data)
                return false;

            this.ReportTemplatePath = (null != Data) ? Data.ReportTemplatePath : string.Empty;
            // The Excel setter also keeps the PDF flag opposite and writes ReportFormat.EXCEL into
            // Data.
            this.OutputFormatExcelChecked = true;
            this.Data.IsUserSelected = true;

            ConvertCountryMapToList();
            UpdateMultiCurrency();
            ButtonBrowse = new CommandEvent(EventButtonBrowse);
            if (Data.IsXmlDataRequire)
            {
                LoadXmlData();
                UpdateMultiCurrency();
            }

            // Captured before UpdateSummaryStatus, which can blank SummarySelected, and through
            // its setter Data.SummarySelected, when the template has no summary tab.
            m_summaryDefault = this.Data.SummarySelected;
            UpdateSummaryStatus();
            return true;
        }
        #region Xml Wrapper
        internal string XmlFilePath
        {
            get
            {
                // Built by plain concatenation under the roaming application data folder; the file
                // name comes from Resource.
                return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\Solbetia\DesignXpert\Reports\" + Resource.IDS_SCOPE_DIALOG_XML_FILE;
            }
        }
        /// <summary>
        /// Each attribute is read in its own try block, so a missing one is logged and skipped
        /// while the others still load. If the root node is not found, every attribute read fails
        /// in turn and is logged, yet the method still returns true.
        /// </summary>
        public bool LoadXmlData()
        {
            string filePath = XmlFilePath;
            XmlDocument doc = new XmlDocument();
            if (!LoadXmlFile(filePath, ref doc))
                return false;

            // Get root node
            XmlNode root;
            try
            {
                // The tag name is used as an XPath relative to the document node; an
                // XPathException arises only from a malformed expression.
                root = doc.SelectSingleNode(Resource.IDS_XML_SCOPE_PARAM_TAG_NAME);
            }
            catch (System.Xml.XPath.XPathException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_XML_FAILED_TO_READ_DATA, ex.Message));
                return false;
            }

            // Read xml data
            string stCurrentAttribute;

            stCurrentAttribute = Resource.IDS_XML_REPORT_TEMPLATE_ATTR_NAME;
            try
            {
                string valueChild = root.Attributes[stCurrentAttribute].Value;
                if (!string.IsNullOrEmpty(valueChild))
                    ReportTemplatePath = valueChild;
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_XML_FAILED_TO_READ_ATTRIBUTE, stCurrentAttribute));
            }

            stCurrentAttribute = Resource.IDS_XML_REPORT_FORMAT_ATTR_NAME;
            try
            {
                string valueChild = root.Attributes[stCurrentAttribute].Value;
                if (!string.IsNullOrEmpty(valueChild))
                {
                    // Any non-empty value other than "EXCEL" selects PDF, ignoring case: "excel"
                    // gives Excel, while "Pdf" or "xyz" both give PDF.
                    OutputFormatExcelChecked = (valueChild.ToString().Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase)) ? true : false;
                    OutputFormatPdfChecked = !OutputFormatExcelChecked;
                }
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_XML_FAILED_TO_READ_ATTRIBUTE, stCurrentAttribute));
            }

            stCurrentAttribute = Resource.IDS_XML_FOLDER_DEFAULT_ATTR_NAME;
            try
            {
                string valueChild = root.Attributes[stCurrentAttribute].Value;
                if (!string.IsNullOrEmpty(valueChild))
                {
                    FolderDefaultPath = valueChild;
                }
            }
            catch
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_XML_FAILED_TO_READ_ATTRIBUTE, stCurrentAttribute));
            }
            // Pushes the possibly overridden path into Data, because UpdateReportTemplate reads
            // Data.ReportTemplatePath and not the property.
            Data.ReportTemplatePath = ReportTemplatePath;
            return true;
        }
        /// <summary>
        /// Succeeds without touching disk when XML persistence is not required. Otherwise it loads
        /// the file or creates it, overwrites the three attributes, and saves. Errors while setting
        /// attributes are swallowed and the document is saved anyway.
        /// </summary>
        public bool SaveXmlData()
        {
            if (!Data.IsXmlDataRequire)
                return true;

            string filePath = XmlFilePath;
            XmlDocument doc = new XmlDocument();
            if (!LoadXmlFile(filePath, ref doc))
                return false;

            // Get root node
            XmlNode root;
            try
            {
                root = doc.SelectSingleNode(Resource.IDS_XML_SCOPE_PARAM_TAG_NAME);
            }
            catch (System.Xml.XPath.XPathException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_XML_FAILED_TO_READ_DATA, ex.Message));
                return false;
            }

            try
            {
                root.Attributes[Resource.IDS_XML_REPORT_TEMPLATE_ATTR_NAME].Value = this.ReportTemplatePath;
                // Writes the same literal that LoadXmlData compares against.
                root.Attributes[Resource.IDS_XML_REPORT_FORMAT_ATTR_NAME].Value = (OutputFormatExcelChecked == true) ? "EXCEL" : "PDF";
                root.Attributes[Resource.IDS_XML_FOLDER_DEFAULT_ATTR_NAME].Value = FolderDefaultPath;
            }
            catch
            {
            }

            return SaveXmlFile(filePath, doc);
        }
        /// <summary>
        /// Builds a declaration plus a root element holding three attributes: the current template
        /// path, format "EXCEL" and an empty default folder. It then saves the result. Because doc
        /// is filled in place, the caller can use it at once without reading the file again.
        /// </summary>
        private bool CreateXmlFileParams(string filePath, ref XmlDocument doc)
        {
            XmlNode rootNode = null;
            try
            {
                rootNode = doc.CreateXmlDeclaration("1.0", null, null);
            }
            catch (ArgumentException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_FAILED_TO_CREATE_FILE, ex.Message));
                return false;
            }
            doc.AppendChild(rootNode);

            XmlElement node = doc.CreateElement(Resource.IDS_XML_SCOPE_PARAM_TAG_NAME);
            if (null == node)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(Resource.IDS_XML_FILE_FAILED_TO_CREATE_NODE);
                return false;
            }
            doc.AppendChild(node);

            XmlAttribute attrReportTemplate, attrReportFormat, attrFolderDefault;

            attrReportTemplate = doc.CreateAttribute(Resource.IDS_XML_REPORT_TEMPLATE_ATTR_NAME);
            if (null == attrReportTemplate)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(Resource.IDS_XML_FILE_FAILED_TO_CREATE_ATTRIBUTE);
                return false;
            }
            attrReportTemplate.Value = ReportTemplatePath;

            attrReportFormat = doc.CreateAttribute(Resource.IDS_XML_REPORT_FORMAT_ATTR_NAME);
            if (null == attrReportFormat)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(Resource.IDS_XML_FILE_FAILED_TO_CREATE_ATTRIBUTE);
                return false;
            }

            attrFolderDefault = doc.CreateAttribute(Resource.IDS_XML_FOLDER_DEFAULT_ATTR_NAME);
            if (null == attrFolderDefault)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(Resource.IDS_XML_FILE_FAILED_TO_CREATE_ATTRIBUTE);
                return false;
            }

            // The default-folder attribute keeps an empty value in a new file.
            attrReportFormat.Value = "EXCEL";
            try
            {
                node.Attributes.Append(attrReportTemplate);
                node.Attributes.Append(attrReportFormat);
                node.Attributes.Append(attrFolderDefault);
            }
            catch (ArgumentException ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_XML_FILE_FAILED_TO_ADD_ATTRIBUTE, ex.Message));
                return false;
            }

            // Make sure req. dir. exists
            string dir = Path.GetDirectoryName(filePath);
            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            // Save to file
            return SaveXmlFile(filePath, doc);
        }
        /// <summary>
        /// A missing file is created and saved with default values; an existing one is loaded. Any
        /// load exception is logged and yields false, so callers stop before touching the root
        /// node.
        /// </summary>
        private bool LoadXmlFile(string filePath, ref XmlDocument doc)
        {
            // Load xml document with no validation
            if (!File.Exists(filePath))
            {
                if (!CreateXmlFileParams(filePath, ref doc))
                    return false;
            }
            else
            {
                try
                {
                    doc.Load(filePath);
                }
                catch (Exception ex)
                {
                    ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_XML_FILE_FAILED_TO_LOAD, ex.Message));
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Any exception from Save, such as a locked file or missing permission, is logged and
        /// reported as false.
        /// </summary>
        private bool SaveXmlFile(string filePath, XmlDocument doc)
        {
            try
            {
                doc.Save(filePath);
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(String.Format(Resource.IDS_XML_FILE_FAILED_TO_SAVE_DATA, ex.Message));
                return false;
            }
            return true;
        }
        #endregion
        #region Scope properties specific to Excel dialog
        /// <summary>
        /// A cancelled dialog leaves all state unchanged and raises no event.
        /// </summary>
        protected void EventButtonBrowse(object obj)
        {
            if (!BrowseSelectFile())
                return;

            UpdateMultiCurrency();
            UpdateSummaryStatus();

            if (null != RequestEventBrowse)
            {
                // Raise it
                RequestEventBrowse(this, EventArgs.Empty);
            }
        }

        public ICommand ButtonBrowse { get; protected set; }
        /// <summary>
        /// On a real change the template is swapped through UpdateReportTemplate before listeners
        /// are notified, so bindings see the new path first.
        /// </summary>
        public bool MultiCurrencyChecked
        {
            get
            {
                return m_MultiCurrencyChecked;
            }
            set
            {
                if (!m_MultiCurrencyChecked.Equals(value))
                {
                    m_MultiCurrencyChecked = value;
                    UpdateReportTemplate(m_MultiCurrencyChecked);
                    this.NotifyPropertyChanged("MultiCurrencyChecked");
                }
            }
        }
        /// <summary>
        /// Turning support off forces MultiCurrencyChecked to false. Through
        /// UpdateReportTemplate(false), that maps a template on the value side of the map back to
        /// its key.
        /// </summary>
        public bool IsSupportMultiCurrency
        {
            get
            {
                return m_IsSupportMultiCurrency;
            }
            set
            {
                if (!m_IsSupportMultiCurrency.Equals(value))
                {
                    m_IsSupportMultiCurrency = value;
                    if (!m_IsSupportMultiCurrency)
                        MultiCurrencyChecked = false;
                    this.Data.IsSupportMultiCurrency = m_IsSupportMultiCurrency;
                    this.NotifyPropertyChanged("IsSupportMultiCurrency");
                }
            }
        }
        public string SummarySelected
        {
            get
            {
                return m_SummarySelected;
            }
            set
            {
                m_SummarySelected = value;
                this.Data.SummarySelected = m_SummarySelected;
                this.NotifyPropertyChanged("SummarySelected");
            }
        }
        public bool IsSupportSummary
        {
            get
            {
                return m_IsSupportSummary;
            }
            set
            {
                m_IsSupportSummary = value;
                this.Data.IsSupportSummary = m_IsSupportSummary;
                this.NotifyPropertyChanged("IsSupportSummary");
            }
        }
        /// <summary>
        /// The Excel and PDF setters call each other, and the change guard ends the loop. Setting
        /// Excel true while PDF is true sets PDF false; PDF then sets Excel true, which already
        /// matches, so both flags end opposite and Data holds EXCEL.
        /// </summary>
        public bool OutputFormatExcelChecked
        {
            get
            {
                return m_OutputFormatExcelChecked;
            }
            set
            {
                if (!m_OutputFormatExcelChecked.Equals(value))
                {
                    m_OutputFormatExcelChecked = value;
                    OutputFormatPdfChecked = !m_OutputFormatExcelChecked;
                    this.Data.OutputFormat = m_OutputFormatExcelChecked ? ReportFormat.EXCEL : ReportFormat.PDF;
                    this.NotifyPropertyChanged("OutputFormatExcelChecked");
                }
            }
        }
        public bool OutputFormatPdfChecked
        {
            get
            {
                return m_OutputFormatPdfChecked;
            }
            set
            {
                if (!m_OutputFormatPdfChecked.Equals(value))
                {
                    m_OutputFormatPdfChecked = value;
                    OutputFormatExcelChecked = !m_OutputFormatPdfChecked;
                    this.Data.OutputFormat = m_OutputFormatPdfChecked ? ReportFormat.PDF : ReportFormat.EXCEL;
                    this.NotifyPropertyChanged("OutputFormatPdfChecked");
                }
            }
        }
        /// <summary>
        /// The getter turns null into an empty string. The setter does not write Data, so callers
        /// set Data.ReportTemplatePath themselves.
        /// </summary>
        public string ReportTemplatePath
        {
            get
            {
                return (string.IsNullOrEmpty(m_ReportTemplatePath)) ? string.Empty : m_ReportTemplatePath;
            }
            set
            {
                if (m_ReportTemplatePath != value)
                {
                    m_ReportTemplatePath = value;
                    this.NotifyPropertyChanged("ReportTemplatePath");
                }
            }
        }
        public Dictionary<string, string> ReportsMap { get; protected set; }
        /// <summary>
        /// Rebuilds Data.CountryList as a new collection of the map keys sorted with the default
        /// string comparer: keys {"Spain","Austria"} become ["Austria","Spain"]. It returns false
        /// when Data or its map is null.
        /// </summary>
        public bool ConvertCountryMapToList()
        {
            if (null == Data || null == Data.CountryMap)
                return false;

            // Sort country alphabetically
            List<string> list = Data.CountryMap.Keys.ToList();
            list.Sort();
            Data.CountryList = new System.Collections.ObjectModel.ObservableCollection<string>();
            foreach (var key in list)
                Data.CountryList.Add(key);

            return true;
        }
        /// <summary>
        /// Compares the current path, trimmed and lower-cased, with every key and value of
        /// ReportTemplateMap. A key match returns true with the flag false; a value match returns
        /// true with the flag true. For example, with {"a.xltx":"a_mc.xltx"}, " A_MC.xltx" gives
        /// true and multi-currency true. No match, or no map, gives false.
        /// </summary>
        public bool IsBOMTempalte(ref bool bIsMultiCurrency)
        {
            bIsMultiCurrency = false;
            if (null == Data || null == Data.ReportTemplateMap)
                return false;
            string stTemplate = this.ReportTemplatePath;
            foreach (string stKey in Data.ReportTemplateMap.Keys)
            {
                if (stKey.ToLower().Trim().Equals(stTemplate.ToLower().Trim()))
                    return true;
                if (null != Data.ReportTemplateMap[stKey] && Data.ReportTemplateMap[stKey].ToLower().Trim().Equals(stTemplate.ToLower().Trim()))
                {
                    bIsMultiCurrency = true;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Works from Data.ReportTemplatePath. With true, a path equal to a key is replaced by that
        /// key's value; with false, a path equal to a value is replaced by its key. For example,
        /// "A.xltx" with true becomes "a_mc.xltx". Both the property and Data are updated. It
        /// returns true even when nothing matched, and false only when Data or the map is missing.
        /// </summary>
        public bool UpdateReportTemplate(bool bMultiCurrency)
        {
            if (null == Data || null == Data.ReportTemplateMap)
                return false;
            string stTemplate = this.Data.ReportTemplatePath.ToLower();
            foreach (string stKey in Data.ReportTemplateMap.Keys)
            {
                if (bMultiCurrency && stKey.ToLower().Trim().Equals(stTemplate.ToLower().Trim()))
                {
                    ReportTemplatePath = Data.ReportTemplateMap[stKey];
                    Data.ReportTemplatePath = ReportTemplatePath;
                    return true;
                }

                if (!bMultiCurrency && null != Data.ReportTemplateMap[stKey] && Data.ReportTemplateMap[stKey].ToLower().Trim().Equals(stTemplate.ToLower().Trim()))
                {
                    ReportTemplatePath = stKey;
                    Data.ReportTemplatePath = stKey;
                    return true;
                }
            }
            return true;

        }
        /// <summary>
        /// Support is set first, so losing support has already cleared MultiCurrencyChecked. The
        /// checkbox then reflects whether the template sits on the value side of the map.
        /// </summary>
        protected void UpdateMultiCurrency()
        {
            bool bMulti = false;
            IsSupportMultiCurrency = IsBOMTempalte(ref bMulti);
            this.MultiCurrencyChecked = bMulti;
        }
        /// <summary>
        /// Asks the Aspose wrapper for a summary indicator for the template. Zero clears the
        /// selection and disables the summary; any other value restores the default captured at
        /// initialization. Both branches reach Data through the property setters.
        /// </summary>
        protected void UpdateSummaryStatus()
        {
            int outSummary = 0;
            string templatePath = this.ReportTemplatePath;
            ZenraFen.AsposeWrapper.IsTemplateSupportsSummaryTab(templatePath, ref outSummary);
            if (outSummary == 0)
            {
                this.SummarySelected = string.Empty;
                this.IsSupportSummary = false;
            }
            else
            {
                this.SummarySelected = m_summaryDefault;
                this.IsSupportSummary = true;
            }
        }

        #region Open File Dialog
        protected bool BrowseSelectFile()
        {
            string startupPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            string selectedFilePath = Path.GetDirectoryName(startupPath);
            // Without a remembered folder, the dialog opens in db\Files\SYSTEM\BOMTemplates beside
            // the executing assembly.
            String filename = string.IsNullOrEmpty(FolderDefaultPath) ? selectedFilePath + @"\db\Files\SYSTEM\BOMTemplates" : FolderDefaultPath;

            var openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Template files (*.xltx)|*.xltx|Template files - old format (*.xlt)|*.xlt";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.SupportMultiDottedExtensions = false;
            openFileDialog.Title = "Report template file";
            openFileDialog.InitialDirectory = filename;
            openFileDialog.AddExtension = true;

            // On OK, both Data and the property take the chosen file, and its folder becomes the
            // next starting folder; Cancel returns false and changes nothing.
            if (openFileDialog.ShowDialog().Equals(DialogResult.OK))
            {
                Data.ReportTemplatePath = openFileDialog.FileName;
                ReportTemplatePath = openFileDialog.FileName;
                FolderDefaultPath = Path.GetDirectoryName(ReportTemplatePath);
                return true;
            }

            return false;
        }
        #endregion
        #endregion

    }
}
