/*
 * Backs the product and problem part of the support form. It supplies fixed option lists wrapped
 * in CollectionViews, together with the chosen values, a description, an attachment path, a
 * collect-file flag and a read-only list of installation details. The constructor builds all
 * option lists and then queries the active application and the log helper for the details list.
 * IsValid is recomputed in the setters of the six required fields: Subject, Product, ModuleArea,
 * Severity, Description and ManuFacturer. MainWindowVm reads these values when it builds the
 * product XML and the mail.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using DxAPI;

namespace MireVo.ViewModel
{
    public class ProductVm:ViewModelBase
    {
        private string _subject;
        private string _manuFacturer;
        /// <summary>
        /// These option views are built once in the constructor and have no setters, so they never
        /// raise change notices.
        /// </summary>
        private CollectionView _products;
        private CollectionView _moduleAreas;
        private CollectionView _severities;
        private CollectionView _workstations;
        private CollectionView _operations;
        private CollectionView _applications;
        /// <summary>
        /// Derived flag, recomputed by CheckValidation in each required field's setter.
        /// </summary>
        private bool _isValid;
        private string _moduleArea;
        private string _product;
        private string _severity;
        private string _workstation;
        private string _operationSys;
        private string _appSys;
        private string _descrition;
        /// <summary>
        /// Path handed as is to the log helper when the compressed file is built; it is not checked
        /// here.
        /// </summary>
        private string _fileAttach;
        /// <summary>
        /// Passed as the first argument of CreateZipWithLogData.
        /// </summary>
        private bool _isCollectFile;
        /// <summary>
        /// Key/value rows describing the installation, filled once in the constructor.
        /// </summary>
        private ObservableCollection<InfoCollection> _infoCollectionList;

        

        /// <summary>
        /// The option lists are independent of each other. CollectInfoList comes last and reads the
        /// active application without a null check, so construction depends on one being available.
        /// </summary>
        public ProductVm()
        {
            LoadProduct();
            LoadModuleAreas();
            LoadSeverity();
            LoadOperations();
            LoadAppSys();
            LoadWorkstations();

            CollectInfoList();
        }

        /// <summary>
        /// Collects the same machine values that MainWindowVm writes into MachineInfo, as six
        /// display rows: software version, serial number, file version, lib version, OS and updater
        /// version.
        /// </summary>
        private void CollectInfoList()
        {
            DXLogHelper helper = new DXLogHelper();
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            string oSVersion = System.Environment.OSVersion.VersionString;
            string updaterVersion = helper.GetUpdaterVersion();
            string fileVersion = helper.GetDxFileVersion(app.AppPath);

            // Assigned through the field rather than the setter, so no change event is raised;
            // during construction no handler can be attached yet.
            _infoCollectionList = new ObservableCollection<InfoCollection>();
            InfoCollectionList.Add(new InfoCollection() {Key = "Software Versions",Value = app.ProductVersion } );
            InfoCollectionList.Add(new InfoCollection() { Key = "Serial Number", Value = app.SerialNumber } );
            InfoCollectionList.Add(new InfoCollection() { Key = "File Version", Value = fileVersion} );
            InfoCollectionList.Add(new InfoCollection() { Key = "Lib Version", Value = app.LibVersion } );
            InfoCollectionList.Add(new InfoCollection() { Key = "OS", Value = oSVersion } );
            InfoCollectionList.Add(new InfoCollection() { Key = "Updater Version", Value = updaterVersion} );
        }


        private void LoadWorkstations()
        {
            // The array order is the order in which the options appear in the view.
            string[] environments = {"PC", "Virtual Machine","Laptop", "Tablet" };

            _workstations = new CollectionView(environments);
        }

        private void LoadAppSys()
        {
            // "N/A" is an ordinary entry and counts as a chosen value.
            string[] appSys = {"N/A","2003", "2007", "2010 - 32bit", "2010 - 64bit", "2013 - 32bit", "2013 - 64bit" };
            _applications = new CollectionView(appSys);

        }

        private void LoadOperations()
        {
            // Fixed option list; the chosen entry ends up in OperationSys, which is optional.
            String[] os = { "N/A", "Unknown", "MAC Fusion", "MAC OS and Windows 7", "MAC/Fusion/Windows7", "MS Windows XP Version 2002 SP3",
                            "Vista", "Vista 32bit SP1", "Vista 32bit SP2", "Vista 64 bit SP1", "Vista 64 bit SP2", "Vista Home", "Win 7 32bit",
                            "Win 7 - 64 bit", "Windows 8 - 32 bit", "Windows 8 - 64 bit", "Win XP SP1", "Win XP SP2", "Win XP SP3", "WIN XP Pro",
                            "Windows XP Japanese version", "Windows XP SP3 (Parallels on Mac)", "Windows XP SP3 (VM Fusion)",
                            "Windows XP SP3 (VMWare Fusion)" };
            _operations = new CollectionView(os);
        }

        private void LoadSeverity()
        {
            // The chosen string is copied verbatim into the Severity attribute of the product XML.
            string[] severity = {"Sev1-Critical","Sev2-Severe","Sev3-Moderate", "Sev4-Minor" };
            _severities = new CollectionView(severity);

        }

        private void LoadModuleAreas()
        {
            // The chosen entry becomes ModuleArea, a required field.
            String[] modulares = { "DesignExpert", "DesignExpertEssential", "SalesExpertPlus", "UCS - Edition", "VARCompliance", "Other", "DesignDoc", "Diagnostics",
                                    "Discovery (NND)", "Download Failed", "Editing Tools", "Error - Netedit MFC", "Failed to Connect To Server", "Favorites", "Find", 
                                    "Graphics", "GUI", "Help/Docs", "Import", "Import Error", "Installation", "Licensing", "Linking Issues", "Merge", "MS Office",
                                    "Network Assessment", "Ordering - configsets", "OS", "Password", "Performance", "Preferences", "Price Lists", "Proxy/Firewall",
                                    "Registration", "Reports - Custom", "Reports - Pivot Tables", "Reports - Private Content", "Reports - Public and Templates",
                                    "Ribbon", "Salesforce.com Adapter", "Serial Number Issue", "Server SW", "SharePoint Adapter", "UCS", "Unable to Generate Report",
                                    "Unknown", "itch-c", "User Query", "Validation", "Visio", "Web Site", "XML Export"};
            _moduleAreas = new CollectionView(modulares);

        }

        private void LoadProduct()
        {
            // The chosen entry becomes Product, a required field.
            String[] productTypes = { "DesignXpert", "Network Discovery", "Data Center Designer", "Updater" };
            _products = new CollectionView(productTypes);
        }

        /// <summary>
        /// Not part of validation; null or empty means that no extra file is given.
        /// </summary>
        public string FileAttach
        {
            get
            {
                return _fileAttach;
            }
            set
            {
                _fileAttach = value;
                RaisePropertyChanged(() => FileAttach);
            }
        }

        /// <summary>
        /// Required field; MainWindowVm also uses it as the mail subject.
        /// </summary>
        public string Subject
        {
            get
            {
                return _subject;
            }
            set
            {
                _subject = value;
                CheckValidation();
                RaisePropertyChanged(() => Subject);
            }
        }

        /// <summary>
        /// Required, even though it is written in the Environment group of the XML alongside the
        /// optional Workstation.
        /// </summary>
        public string ManuFacturer
        {
            get
            {
                return _manuFacturer;
            }
            set
            {
                _manuFacturer = value;
                CheckValidation();
                RaisePropertyChanged(() => ManuFacturer);
            }
        }

        public CollectionView Products
        {
            get
            {
                return _products;
            }
        }

        

        /// <summary>
        /// Required; changing it re-evaluates IsValid before the change notice is raised.
        /// </summary>
        public string Product
        {
            get
            {
                return _product;
            }
            set
            {
                _product = value;
                CheckValidation();
                RaisePropertyChanged(() => Product);
            }
        }

        public CollectionView ModuleAreas
        {
            get
            {
                return _moduleAreas;
            }
            
        }

        /// <summary>
        /// Required; changing it re-evaluates IsValid before the change notice is raised.
        /// </summary>
        public string ModuleArea
        {
            get
            {
                return _moduleArea;
            }
            set
            {
                _moduleArea = value;
                CheckValidation();
                RaisePropertyChanged(() => ModuleArea);
            }
        }
        public CollectionView Severities
        {
            get
            {
                return _severities;
            }
        }
        /// <summary>
        /// Required; changing it re-evaluates IsValid before the change notice is raised.
        /// </summary>
        public string Severity
        {
            get
            {
                return _severity;
            }
            set
            {
                _severity = value;
                CheckValidation();
                RaisePropertyChanged(() => Severity);
            }
        }
        /// <summary>
        /// Required; MainWindowVm also uses it as the mail body.
        /// </summary>
        public string Description
        {
            get
            {
                return _descrition;
            }
            set
            {
                _descrition = value;
                CheckValidation();
                RaisePropertyChanged(() => Description);
            }
        }
        public CollectionView Operations
        {
            get
            {
                return _operations;
            }
        }

        public CollectionView Applications
        {
            get
            {
                return _applications;
            }
        }

        public CollectionView Workstations
        {
            get
            {
                return _workstations;
            }
        }
        /// <summary>
        /// Optional, so no validation runs; null is written as an empty string in the XML.
        /// </summary>
        public string Workstation
        {
            get
            {
                return _workstation;
            }
            set
            {
                _workstation = value;

                RaisePropertyChanged(() => Workstation);
            }
        }
        /// <summary>
        /// Optional, so no validation runs; null is written as an empty string in the XML.
        /// </summary>
        public string OperationSys
        {
            get
            {
                return _operationSys;
            }
            set
            {
                _operationSys = value;
                RaisePropertyChanged(() => OperationSys);
            }
        }
        /// <summary>
        /// Optional, so no validation runs; null is written as an empty string in the XML.
        /// </summary>
        public string AppSys
        {
            get
            {
                return _appSys;
            }
            set
            {
                _appSys = value;
                RaisePropertyChanged(() => AppSys);
            }
        }

        /// <summary>
        /// Replacing the whole list through this setter raises a change notice; the constructor
        /// bypasses it.
        /// </summary>
        public ObservableCollection<InfoCollection> InfoCollectionList
        {
            get
            {
                return _infoCollectionList;
            }
            set
            {
                _infoCollectionList = value;
                RaisePropertyChanged(() => InfoCollectionList);
            }
        }

        /// <summary>
        /// Only stored and passed on to the log helper; it does not affect validation.
        /// </summary>
        public bool IsCollectFile
        {
            get
            {
                return _isCollectFile;
            }
            set
            {
                _isCollectFile = value;
                RaisePropertyChanged(() => IsCollectFile);
            }
        }

        /// <summary>
        /// The public setter allows any value, but the next change to a required field overwrites
        /// it.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return _isValid;
            }
            set
            {
                _isValid = value;
                RaisePropertyChanged(() => IsValid);
            }
        }

        /// <summary>
        /// Only presence is checked, so whitespace counts as filled. For example, with five fields
        /// set but ManuFacturer null, IsValid becomes false until a manufacturer is entered.
        /// </summary>
        private void CheckValidation()
        {
            IsValid = (!string.IsNullOrEmpty(Subject) && !string.IsNullOrEmpty(Product) && !string.IsNullOrEmpty(ModuleArea) &&
                        !string.IsNullOrEmpty(Severity) && !string.IsNullOrEmpty(Description) && !string.IsNullOrEmpty(ManuFacturer));
        }
    }
}
