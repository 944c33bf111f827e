using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows;

using System.Linq;

using ZenraFen;
using JalreTix;
using DxAPI;

using System.Globalization;
using System.Windows.Controls;
using Microsoft.Win32;
using Solbetia.ReportScopeDialog.Controls;
using System.Diagnostics;
using System.Windows.Interop;
using System.CodeDom.Compiler;

namespace Solbetia.ReportScopeDialog
{
    #region CommandEvent
    public class CommandEvent : ICommand
    {
        public CommandEvent(Action<object> action)
        {
            _action = action;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object parameter)
        {
            if (parameter != null)
            {
                _action(parameter);
            }
        }

        private Action<object> _action;
    }
    #endregion
}
namespace Solbetia.ReportScopeDialog
{
    #region DrawingEntity
    public class DrawingEntity : EntityBase
    {
        public DrawingEntity(string drawingName, string drawingID, Drawing pDrawing)
        {
            FullName = drawingName;
            Name = drawingName;
            ID = drawingID;
            if (pDrawing != null)
                DrawingObject = pDrawing;
            Children = new ObservableCollection<DrawingEntity>();
            IsActive = false;
        }
        private bool CreateImage()
        {
            string path = ImagePath;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            try
            {
                Drawing.CreateDrawingJpegWithoutValidation(path, ID);
            }
            catch
            {
                return false;
            }

            if (!File.Exists(path))
            {
                return false;

            }
            Uri drawingUri = new Uri(path);

            DrawingImage = new BitmapImage();
            DrawingImage.BeginInit();
            DrawingImage.CreateOptions = BitmapCreateOptions.IgnoreImageCache;
            DrawingImage.UriSource = drawingUri;
            DrawingImage.CacheOption = BitmapCacheOption.OnLoad;
            DrawingImage.EndInit();
            return true;
        }

        public string ImagePath
        {
            get
            {
                string imageFileName = ID.Replace(':', '.') + ".jpg";
                return Path.Combine(AsposeWrapper.GetDrawingImagesTempFolder(), imageFileName);
            }
        }

        public Drawing Drawing { get; set; }

        public string ID { get; private set; }

        public string Name { get; set; }

        public string FullName { get; private set; }

        public ObservableCollection<DrawingEntity> Children { get; private set; }

        public BitmapImage DrawingImage
        {
            get
            {
                if (m_DrawingImage == null)
                    CreateImage();

                return m_DrawingImage;
            }
            set
            {
                m_DrawingImage = value;

                NotifyPropertyChanged("DrawingImage");
            }
        }

        public Drawing DrawingObject { get; private set; }

        public bool IsActive { get; set; }

        public bool IsChecked
        {
            get
            {
                return m_IsChecked;
            }
            set
            {
                m_IsChecked = value;

                NotifyPropertyChanged("IsChecked");
                m_IsChecked = value;
            }
        }
        public bool IsEnabled
        {
            get
            {
                return m_IsEnabled;
            }
            set
            {
                m_IsEnabled = value;

                NotifyPropertyChanged("IsEnabled");
            }
        }

        public bool IsExpanded
        {
            get
            {
                return m_IsExpanded;
            }
            set
            {
                m_IsExpanded = value;

                NotifyPropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                m_IsSelected = value;

                NotifyPropertyChanged("IsSelected");
            }
        }

        private void CheckChildNodes(ObservableCollection<DrawingEntity> itemsChild, bool isChecked)
        {
            if (itemsChild == null)
                return;

            foreach (DrawingEntity childItem in itemsChild)
            {
                childItem.IsChecked = isChecked;
                if (childItem.Children.Count > 0)
                    CheckChildNodes(childItem.Children, isChecked);
            }
        }
        private void EnableChildNodes(ObservableCollection<DrawingEntity> itemsChild, bool isEnabled)
        {
            if (itemsChild == null)
                return;

            foreach (DrawingEntity childItem in itemsChild)
            {
                childItem.IsEnabled = isEnabled;
                if (childItem.Children.Count > 0)
                    EnableChildNodes(childItem.Children, isEnabled);
            }
        }

        public override string ToString()
        {
            return FullName;
        }

        private bool m_IsChecked;
        private bool m_IsEnabled;
        private bool m_IsExpanded;
        private bool m_IsSelected;
        private BitmapImage m_DrawingImage;
    }
    #endregion
}
namespace Solbetia.ReportScopeDialog
{
    #region EntityBase

    public class EntityBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    #endregion
}
namespace Solbetia.ReportScopeDialog
{
    #region BooleanToStringValueConverter
    public class BooleanToStringValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string enumValue = parameter as string;
            if (string.IsNullOrEmpty(enumValue))
                return false;

            var enumCheck = Enum.Parse(value.GetType(), enumValue);

            return enumCheck.Equals(value);
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string enumValue = parameter as string;
            if (string.IsNullOrEmpty(enumValue))
                return false;

            if (value is bool && !(bool)value)
                return Binding.DoNothing;

            return Enum.Parse(targetType, enumValue);
        }
    }
    #endregion
}
namespace Solbetia.ReportScopeDialog
{
    #region ScopeData
    public class ScopeData
    {
        //input/out:
        public ScopeOption ScopeRange { get; set; }
        public string ScopeTitle { get; set; }
        public ObservableCollection<DrawingEntity> DrawingList { get; set; }

        public bool IncludeSubDrawing { get; set; }
        public ObservableCollection<string> DrawingsSelected { get; set; } //drawing name list
        public ObservableCollection<string> DrawingsSelectedIDs { get; set; }   //drawing id list
        public string DrawingSelectedIDsAsString { get; set; }   //drawing id list
        public ObservableCollection<Drawing> DrawingObjectsSelected { get; set; }
        public Dictionary<long, string> DrawingSelectedIdToNameMap { get; set; }
        
        public string ActiveDrawingName { get; set; }
        public DrawingEntity ActiveDrawing { get; set; }

        public bool IsSupportSelections { get; set; }

        public ObservableCollection<string> FilterList { get; set; }
        public string FilterSelected { get; set; }
        public bool IsSupportFilter { get; set; }

        public ObservableCollection<SiteEntity> SitesList { get; set; }
        public ObservableCollection<SiteEntity> SiteSelected { get; set; }
        public bool IsSupportSites { get; set; }

        public ObservableCollection<string> SummaryList { get; set; }
        public string SummarySelected { get; set; }
        public bool IsSupportSummary { get; set; }

        public Dictionary<string, string> CountryMap { get; set; }
        public ObservableCollection<string> CountryList { get; set; }
        public bool IsSupportCountry { get; set; }
        public string CountrySelected { get; set; }

        public bool IsSupportMultiCurrency { get; set; }
        public bool MultiCurrencyDefault { get; set; }

        public string ReportTemplatePath { get; set; }// selected report template path
        public bool IsSupportTemplatePathEdit { get; set; }

        public ReportFormat OutputFormat { get; set; }
        public bool IsSupportOutputFormat {get; set; }

        public bool IsSupportBrowse { get; set; }

        public bool IsUserSelected { get; set; }

        public Dictionary<string, string> ReportTemplateMap { get; set; }

        public bool IsXmlDataRequire { get; set; }
    }
    #endregion
}
namespace Solbetia.ReportScopeDialog
{
    public class ScopeDialogViewModelBase : EntityBase
    {
        //request close event
        public event EventHandler RequestEventOk;
        public event EventHandler RequestEventCancel;

        protected ScopeDialogViewModelBase(ScopeData data)
        {
            Initalize(data);
        }
        public bool Initalize(ScopeData data)
        {
            if (data == null)
                return false;//nothing is initalized, indicate failed

            //set model
            Data = data;

            //set all control view-models
            ScopeControlViewModel = new ScopeControlViewModel(data);

            //init other inner data
            ScopeTitle = (data != null && !string.IsNullOrEmpty(data.ScopeTitle)) ? ScopeTitle : string.Empty;
            ButtonOk = new CommandEvent(EventButtonOk);
            ButtonCancel = new CommandEvent(EventButtonCancel);
            Cancelled = false;

            return true;
        }

        public ScopeData Data { get; protected set; }
        public ScopeControlViewModel ScopeControlViewModel { get; set; }

        private string ScopeTitle { get; set; }

        public bool Cancelled { get; set; }

        private void EventButtonOk(object obj)
        {
            if (DrawingsSelected.Count == 0
                && !ScopeSelected.Equals(ScopeOption.USER_SELECTIONS)
                && !ScopeSelected.Equals(ScopeOption.SITES_SELECTIONS))
            {
                System.Windows.MessageBox.Show(Resource.IDS_ERROR_MSG_NO_DRAWING_SELECTED,
                                               Data.ScopeTitle,
                                               MessageBoxButton.OK,
                                               MessageBoxImage.Asterisk);
                return;
            }

            RequestEventOk?.Invoke(this, EventArgs.Empty);
            Cancelled = false;
        }

        private void EventButtonCancel(object obj)
        {
            RequestEventCancel?.Invoke(this, EventArgs.Empty);
            Cancelled = true;
        }

        public ICommand ButtonOk { get; protected set; }
        public ICommand ButtonCancel { get; protected set; }

        //pubilc
        public ScopeOption ScopeSelected
        {
            get
            {
                if (ScopeControlViewModel == null)
                    return ScopeOption.PROJECT;
                return ScopeControlViewModel.ScopeSelected;
            }
        }
        public Dictionary<string, string> DrawingsSelected
        {
            get
            {
                if (ScopeControlViewModel == null)
                    return EmptyCollection;

                return ScopeControlViewModel.DrawingsSelected;
            }
        }
        public ObservableCollection<Drawing> DrawingObjectsSelected
        {
            get
            {
                if (ScopeControlViewModel == null)
                    return EmptyObjectsCollection;

                return ScopeControlViewModel.DrawingObjectsSelected;
            }
        }
        public Dictionary<long, string> DrawingSelectedIdToNameMap
        {
            get
            {
                if (ScopeControlViewModel == null)
                    return EmptyObjectMapCollection;

                return ScopeControlViewModel.DrawingSelectedIdToNameMap;
            }
        }
        public ObservableCollection<SiteEntity> SitesSelected
        {
            get
            {
                if (ScopeControlViewModel == null)
                    return EmptySiteCollection;

                return ScopeControlViewModel.SitesSelected;
            }
        }
        public bool IncludeSubDrawingsSelected
        {
            get
            {
                if (ScopeControlViewModel == null)
                {
                    return true;
                }
                return ScopeControlViewModel.CheckboxSubDrawingChecked;
            }
        }

        private Dictionary<string, string> EmptyCollection { get; set; }
        private ObservableCollection<Drawing> EmptyObjectsCollection { get; set; }
        private Dictionary<long, string> EmptyObjectMapCollection { get; set; }
        private static ObservableCollection<SiteEntity> EmptySiteCollection { get; set; }
    }
}
namespace Solbetia.ReportScopeDialog
{
    public class DocumetScopeDialogWindow : Window, System.Windows.Markup.IComponentConnector
    {
        public ScopeDialogViewModelBase ViewModel { get; private set; }
        public DocumetScopeDialogWindow(ScopeDialogViewModelBase viewModel)
        {
            ViewModel = viewModel;
            this.InitializeComponent();
            viewModel.RequestEventOk += new EventHandler(EventOk);
            viewModel.RequestEventCancel += new EventHandler(EventCancel);

            DataContext = ViewModel;
            ScopeControlData.DataContext = ((DocumentScopeDialogViewModel)ViewModel).ScopeControlViewModel;
            OK.Focus();
        }
        private void EventOk(object src, EventArgs args)
        {
            Close();
        }
        private void EventCancel(object src, EventArgs args)
        {
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ViewModel.Cancelled = true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Solbetia.ReportScopeDialog;component/documentscopedialog.xaml", System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((DocumetScopeDialogWindow)target).Closed += new System.EventHandler(this.Window_Closed);
                    return;
                case 2:
                    this.ScopeControlData = ((Solbetia.ReportScopeDialog.Controls.ScopeControl)(target));
                    return;
                case 3:
                    this.LabelInclude = ((System.Windows.Controls.Label)(target));
                    return;
                case 4:
                    this.OK = ((System.Windows.Controls.Button)(target));
                    return;
                case 5:
                    this.Cancel = ((System.Windows.Controls.Button)(target));
                    return;
            }
            this._contentLoaded = true;
        }
        internal Solbetia.ReportScopeDialog.Controls.ScopeControl ScopeControlData;
        internal System.Windows.Controls.Label LabelInclude;
        internal System.Windows.Controls.Button OK;
        internal System.Windows.Controls.Button Cancel;
        private bool _contentLoaded;
    }
}
namespace Solbetia.ReportScopeDialog
{
    #region SiteEntity

    public class SiteEntity : EntityBase
    {
        public SiteEntity(string siteName, string pID)
        {
            SiteName = siteName;
            ID = pID;
        }

        public string ID { get; private set; }

        public string SiteName { get; private set; }

        public bool IsSiteChecked
        {
            get
            {
                return m_IsSiteChecked;
            }
            set
            {
                m_IsSiteChecked = value;

                NotifyPropertyChanged("IsSiteChecked");
            }
        }

        private bool m_IsSiteChecked;
    }
    #endregion
}
namespace Solbetia.ReportScopeDialog
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode()]
    internal class Resource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Solbetia.ReportScopeDialog.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string IDS_ERROR_MSG_NO_DRAWING_SELECTED
        {
            get
            {
                return ResourceManager.GetString("IDS_ERROR_MSG_NO_DRAWING_SELECTED", resourceCulture);
            }
        }

        internal static string IDS_FAILED_TO_CREATE_FILE
        {
            get
            {
                return ResourceManager.GetString("IDS_FAILED_TO_CREATE_FILE", resourceCulture);
            }
        }

        internal static string IDS_SCOPE_DIALOG_CONVERT_PARAMETERS
        {
            get
            {
                return ResourceManager.GetString("IDS_SCOPE_DIALOG_CONVERT_PARAMETERS", resourceCulture);
            }
        }

        internal static string IDS_SCOPE_DIALOG_DOCUMENT_INVOKE
        {
            get
            {
                return ResourceManager.GetString("IDS_SCOPE_DIALOG_DOCUMENT_INVOKE", resourceCulture);
            }
        }

        internal static string IDS_SCOPE_DIALOG_EXCEL_INVOKE
        {
            get
            {
                return ResourceManager.GetString("IDS_SCOPE_DIALOG_EXCEL_INVOKE", resourceCulture);
            }
        }

        internal static string IDS_SCOPE_DIALOG_NO_DATA
        {
            get
            {
                return ResourceManager.GetString("IDS_SCOPE_DIALOG_NO_DATA", resourceCulture);
            }
        }

        internal static string IDS_SCOPE_DIALOG_XML_FILE
        {
            get
            {
                return ResourceManager.GetString("IDS_SCOPE_DIALOG_XML_FILE", resourceCulture);
            }
        }

        internal static string IDS_XML_FAILED_TO_READ_ATTRIBUTE
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_FAILED_TO_READ_ATTRIBUTE", resourceCulture);
            }
        }

        internal static string IDS_XML_FAILED_TO_READ_DATA
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_FAILED_TO_READ_DATA", resourceCulture);
            }
        }

        internal static string IDS_XML_FILE_FAILED_TO_ADD_ATTRIBUTE
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_FILE_FAILED_TO_ADD_ATTRIBUTE", resourceCulture);
            }
        }

        internal static string IDS_XML_FILE_FAILED_TO_CREATE_ATTRIBUTE
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_FILE_FAILED_TO_CREATE_ATTRIBUTE", resourceCulture);
            }
        }

        internal static string IDS_XML_FILE_FAILED_TO_CREATE_NODE
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_FILE_FAILED_TO_CREATE_NODE", resourceCulture);
            }
        }

        internal static string IDS_XML_FILE_FAILED_TO_LOAD
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_FILE_FAILED_TO_LOAD", resourceCulture);
            }
        }

        internal static string IDS_XML_FILE_FAILED_TO_SAVE_DATA
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_FILE_FAILED_TO_SAVE_DATA", resourceCulture);
            }
        }

        internal static string IDS_XML_FOLDER_DEFAULT_ATTR_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_FOLDER_DEFAULT_ATTR_NAME", resourceCulture);
            }
        }

        internal static string IDS_XML_REPORT_FORMAT_ATTR_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_REPORT_FORMAT_ATTR_NAME", resourceCulture);
            }
        }

        internal static string IDS_XML_REPORT_TEMPLATE_ATTR_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_REPORT_TEMPLATE_ATTR_NAME", resourceCulture);
            }
        }

        internal static string IDS_XML_SCOPE_PARAM_TAG_NAME
        {
            get
            {
                return ResourceManager.GetString("IDS_XML_SCOPE_PARAM_TAG_NAME", resourceCulture);
            }
        }
    }
}
namespace Solbetia.ReportScopeDialog
{
    #region DocumentScopeDialogViewModel
    public class DocumentScopeDialogViewModel : ScopeDialogViewModelBase
    {
        public DocumentScopeDialogViewModel(ScopeData data) : base(data)
        {
            DocumentScopeInitalize();
        }
        public bool DocumentScopeInitalize()
        {
            if (Data == null)
                return false;//nothing is initalized, indicate failed
             
            ScopeControlViewModel.UserSelectionVisibility = Data.IsSupportSelections ? Visibility.Visible : Visibility.Hidden;
            FilterVisibility = Data.IsSupportFilter ? Visibility.Visible : Visibility.Hidden;

            return true;
        }

        public Visibility FilterVisibility
        {
            get
            {
                return m_FilterVisibility;
            }
            set
            {
                if (m_FilterVisibility != value)
                {
                    m_FilterVisibility = value;
                }

                NotifyPropertyChanged("FilterVisibility");
            }
        }

        private Visibility m_FilterVisibility;
    }
    #endregion
}
namespace Solbetia.ReportScopeDialog
{
    #region ExcelScopeDialog
    public class ExcelScopeDialog : Window, System.Windows.Markup.IComponentConnector
    {
        public ExcelScopeDialogViewModel ViewModel { get; private set; }

        public ExcelScopeDialog(ExcelScopeDialogViewModel viewModel)
        {
            Title = viewModel.Data.ScopeTitle;

            IntPtr hWnd = Process.GetCurrentProcess().MainWindowHandle;
            var wih = new WindowInteropHelper(this);
            wih.Owner = hWnd;

            ViewModel = viewModel;
            this.InitializeComponent();
            viewModel.RequestEventOk += new EventHandler(EventOk);
            viewModel.RequestEventCancel += new EventHandler(EventCancel);

            DataContext = ViewModel;
            ScopeControlData.DataContext = ViewModel.ScopeControlViewModel;
            Ok.Focus();
        }
        private void EventOk(object src, EventArgs args)
        {
            Close();
        }
        private void EventCancel(object src, EventArgs args)
        {
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ViewModel.Cancelled = true;
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Solbetia.ReportScopeDialog;component/excelscopedialog.xaml", System.UriKind.Relative);

            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    ((ExcelScopeDialog)(target)).Closed += new System.EventHandler(this.Window_Closed);
                    return;
                case 2:
                    this.ScopeControlData = ((Solbetia.ReportScopeDialog.Controls.ScopeControl)(target));
                    return;
                case 3:
                    this.CheckBoxCurrency = ((System.Windows.Controls.CheckBox)(target));
                    return;
                case 4:
                    this.LabelInclude = ((System.Windows.Controls.Label)(target));
                    return;
                case 5:
                    this.ComboFilter = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 6:
                    this.LabelIncludeSummary = ((System.Windows.Controls.Label)(target));
                    return;
                case 7:
                    this.ComboSummary = ((System.Windows.Controls.ComboBox)(target));
                    return;
                case 8:
                    this.LabelOutputFormat = ((System.Windows.Controls.Label)(target));
                    return;
                case 9:
                    this.RbExcel = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 10:
                    this.RbPdf = ((System.Windows.Controls.RadioButton)(target));
                    return;
                case 11:
                    this.LabelTemplateFile = ((System.Windows.Controls.Label)(target));
                    return;
                case 12:
                    this.TextTemplateFile = ((System.Windows.Controls.TextBox)(target));
                    return;
                case 13:
                    this.ButtonBrowse = ((System.Windows.Controls.Button)(target));
                    return;
                case 14:
                    this.Ok = ((System.Windows.Controls.Button)(target));
                    return;
                case 15:
                    this.Cancel = ((System.Windows.Controls.Button)(target));
                    return;
            }
            this._contentLoaded = true;
        }

        internal Solbetia.ReportScopeDialog.Controls.ScopeControl ScopeControlData;
        internal System.Windows.Controls.CheckBox CheckBoxCurrency;
        internal System.Windows.Controls.Label LabelInclude;
        internal System.Windows.Controls.ComboBox ComboFilter;
        internal System.Windows.Controls.Label LabelIncludeSummary;
        internal System.Windows.Controls.ComboBox ComboSummary;
        internal System.Windows.Controls.Label LabelOutputFormat;
        internal System.Windows.Controls.RadioButton RbExcel;
        internal System.Windows.Controls.RadioButton RbPdf;
        internal System.Windows.Controls.Label LabelTemplateFile;
        internal System.Windows.Controls.TextBox TextTemplateFile;
        internal System.Windows.Controls.Button ButtonBrowse;
        internal System.Windows.Controls.Button Ok;
        internal System.Windows.Controls.Button Cancel;
        private bool _contentLoaded;
    }
    #endregion
}
namespace Solbetia.ReportScopeDialog
{
    #region ScopeDialogBridge
    public class ScopeDialogBridge
    {
        #region Public Function

        
        public static bool InvokeDocScopeDialog(ScopeData data)
        {
            if (data == null)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(Resource.IDS_SCOPE_DIALOG_NO_DATA);
                return false;
            }
             
            Solbetia.ReportScopeDialog.DocumentScopeDialogViewModel documentScopeDialogViewModel = new Solbetia.ReportScopeDialog.DocumentScopeDialogViewModel(data);
            DocumetScopeDialogWindow docScopeDialog = new DocumetScopeDialogWindow(documentScopeDialogViewModel);
            
            if (documentScopeDialogViewModel.Data == null)
                return false;

            IntPtr hWnd = Process.GetCurrentProcess().MainWindowHandle;
            var wih = new WindowInteropHelper(docScopeDialog);
            wih.Owner = hWnd;

            ElterixLogger.Instance.DefaultLogger.WriteInfo(Resource.IDS_SCOPE_DIALOG_DOCUMENT_INVOKE);
            docScopeDialog.ShowDialog();

            if (documentScopeDialogViewModel.Cancelled)
                return false;

            ElterixLogger.Instance.DefaultLogger.WriteInfo(Resource.IDS_SCOPE_DIALOG_CONVERT_PARAMETERS);

            data.ScopeRange = documentScopeDialogViewModel.ScopeSelected;

            data.DrawingsSelected = new System.Collections.ObjectModel.ObservableCollection<string>(documentScopeDialogViewModel.DrawingsSelected.Keys);
            data.DrawingsSelectedIDs = new System.Collections.ObjectModel.ObservableCollection<string>(documentScopeDialogViewModel.DrawingsSelected.Values);
            data.DrawingSelectedIDsAsString = string.Join(",", documentScopeDialogViewModel.DrawingsSelected.Select(pair => pair.Value));
            data.DrawingObjectsSelected = documentScopeDialogViewModel.DrawingObjectsSelected;
            data.DrawingSelectedIdToNameMap = documentScopeDialogViewModel.DrawingSelectedIdToNameMap;

            data.SiteSelected = documentScopeDialogViewModel.SitesSelected;

            data.IncludeSubDrawing = documentScopeDialogViewModel.IncludeSubDrawingsSelected;

            data.FilterSelected = documentScopeDialogViewModel.Data.FilterSelected;
            return true;
        }

        public static bool InvokeExcelScopeDialog(ScopeData data)
        {
            if (data == null)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(Resource.IDS_SCOPE_DIALOG_NO_DATA);
                return false;
            }


            Solbetia.ReportScopeDialog.ExcelScopeDialogViewModel excelScopeDialogViewModel = new Solbetia.ReportScopeDialog.ExcelScopeDialogViewModel(data);
            ExcelScopeDialog excelScopeDialog = new ExcelScopeDialog(excelScopeDialogViewModel);

            if (excelScopeDialogViewModel.Data == null)
                return false;

            IntPtr hWnd = Process.GetCurrentProcess().MainWindowHandle;
            var wih = new WindowInteropHelper(excelScopeDialog);
            wih.Owner = hWnd;

            ElterixLogger.Instance.DefaultLogger.WriteInfo(Resource.IDS_SCOPE_DIALOG_EXCEL_INVOKE);
            excelScopeDialog.ShowDialog();

            if (excelScopeDialogViewModel.Cancelled)
                return false;

            excelScopeDialogViewModel.SaveXmlData();

            ElterixLogger.Instance.DefaultLogger.WriteInfo(Resource.IDS_SCOPE_DIALOG_CONVERT_PARAMETERS);

            data.ScopeRange = excelScopeDialogViewModel.ScopeSelected;
            data.DrawingsSelected = new System.Collections.ObjectModel.ObservableCollection<string>(excelScopeDialogViewModel.DrawingsSelected.Keys);
            data.DrawingsSelectedIDs = new System.Collections.ObjectModel.ObservableCollection<string>(excelScopeDialogViewModel.DrawingsSelected.Values);
            data.DrawingSelectedIDsAsString = string.Join(",", excelScopeDialogViewModel.DrawingsSelected.Select(pair => pair.Value));
            data.DrawingObjectsSelected = excelScopeDialogViewModel.DrawingObjectsSelected;

            data.SiteSelected = excelScopeDialogViewModel.SitesSelected;

            data.IncludeSubDrawing = excelScopeDialogViewModel.IncludeSubDrawingsSelected;

            data.MultiCurrencyDefault = excelScopeDialogViewModel.Data.MultiCurrencyDefault;
            data.FilterSelected = excelScopeDialogViewModel.Data.FilterSelected;
            data.SummarySelected = excelScopeDialogViewModel.Data.SummarySelected;
            data.CountrySelected = excelScopeDialogViewModel.Data.CountrySelected;
            data.OutputFormat = excelScopeDialogViewModel.Data.OutputFormat;
            data.ReportTemplatePath = excelScopeDialogViewModel.Data.ReportTemplatePath;
            return true;
        }

        #endregion Public Function
    }
    #endregion
}
